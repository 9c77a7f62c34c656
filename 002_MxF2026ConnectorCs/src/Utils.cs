/*
 * Static helpers used across the connector. They cover dictionary extensions, tolerance-based
 * double comparisons and unit conversions, invariant-culture parsing and formatting, XML
 * conversion and serialization, and regex extraction of the first number or label from a string.
 * They also build preview metafiles from base64 header attributes (ProjectManager.LoadXML uses
 * this for Project.Preview), detect and launch MxFrame through its registry install path, provide
 * a wait-cursor scope, and build temp file paths. Two static fields keep process-wide state that
 * is never reset: the asserted flag and the cached install check.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Brinofen
{
	public static class Utils
	{
		public static void AddIfKeyUnique<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
		{
			// A duplicate key is ignored silently, so the first value stored wins.
			if (!dict.ContainsKey(key))
			{
				dict.Add(key, value);
			}
		}

		public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
			where TValue : new()
		{
			if (!dict.TryGetValue(key, out var value))
			{
				// The new instance is stored before it is returned, so later calls with the same
				// key get the same object.
				value = new TValue();
				dict.Add(key, value);
			}

			return value;
		}

		/// <summary>
		/// Return true, if d1 - d2 rounded to 8 decimals is 0.
		/// </summary>
		public static bool AlmostEquals(this double d1, double d2)
		{
			// The difference is rounded to 8 decimals; for example, 1.000000004 against 1 gives
			// 4e-9, which rounds to 0 (true), while 1.00000002 against 1 gives 2e-8 (false).
			return Math.Round(d1 - d2, 8) == 0;
		}

		/// <summary>
		/// Return true, if d1 > d2.
		/// </summary>
		public static bool MoreThan(this double d1, double d2)
		{
			// d1 must exceed d2 by more than 1e-8; for example, 1.000000005 MoreThan 1 is false.
			return d1 > d2 + 1.0e-8;
		}

		/// <summary>
		/// Return true, if d1 < d2.
		/// </summary>
		public static bool LessThan(this double d1, double d2)
		{
			return d1 + 1.0e-8 < d2;
		}

		public static double MMToM(this double d1)
		{
			return d1 * 0.001;
		}

		public static double MToMM(this double d1)
		{
			return d1 * 1000.0;
		}

		public static double RadianToDegree(double angle)
		{
			return angle * (180.0 / Math.PI);
		}

		public static bool TryParseIc(this string text, out double value)
		{
			// NumberStyles.Any with the invariant culture treats comma as a group separator, so
			// "1,234.5" gives 1234.5 and "1,5" gives 15.
			return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
		}

		/// <summary>
		/// Helper value for AssertOnce method.
		/// </summary>
		private static bool asserted;

		/// <summary>
		/// Assert condition once. This can be used in loops in order to prevent assert fire
		/// for each loop iteration.
		/// </summary>
		/// <param name="condition">Condition for assert.</param>
		public static void AssertOnce(bool condition)
		{
			// Once one failure has fired, the flag stays set for the whole process, so every later
			// call returns here, even from other call sites.
			if (asserted)
			{
				return;
			}

			if (!condition)
			{
				asserted = true;
				// The flag is set even in builds where the Debug.Assert call is compiled out.
				System.Diagnostics.Debug.Assert(condition);
			}
		}

		/// <summary>
		/// Convert input string to string with invariant culture (independent of system locale settings).
		/// </summary>
		public static string ToStringIc(this object value)
		{
			// A null value yields an empty string.
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public static string ExportXmlDocToXml(XmlDocument xmlDocument)
		{
			try
			{
				// Utf8StringWriter reports UTF-8, so the XML declaration says utf-8 even though
				// the result is a .NET string. Any exception yields "", which looks the same as an
				// empty result.
				using (Utf8StringWriter stringWriter = new Utf8StringWriter())
				{
					using (XmlWriter writer = XmlWriter.Create(stringWriter))
					{
						xmlDocument.WriteTo(writer);
						// Flushing before reading the builder makes sure all buffered output is in
						// the string.
						writer.Flush();
						return stringWriter.GetStringBuilder().ToString();
					}
				}
			}
			catch (Exception)
			{
				return "";
			}
		}

		public static XmlDocument XmlToXmlDocument(string xmlString)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// Parse errors are not caught here and propagate to the caller.
			using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
			{
				using (var xmlReader = XmlReader.Create(memoryStream))
				{
					xmlDocument.Load(xmlReader);
					return xmlDocument;
				}
			}
		}

		public static XmlDocument ModelToXmlDocument(Brinofen.Xml.Model model)
		{
			XmlDocument doc = new XmlDocument();

			// GetType is called on model, so model must be non-null.
			XmlSerializer serializer = new XmlSerializer(model.GetType());
			StringWriter modelStringWriter = new Utf8StringWriter();
			serializer.Serialize(modelStringWriter, model);
			doc.LoadXml(modelStringWriter.ToString());
			return doc;
		}

		/// <summary>
		/// Serialize object to Xml string
		/// </summary>
		/// <param name="obj">object to be serialized</param>
		/// <returns>string</returns>
		public static string SerializeToXML(object obj)
		{
			// serialize object to Xml string
			XmlSerializer XmlSer = new XmlSerializer(obj.GetType());
			StringWriter XmlStr = new StringWriter();

			// namespace empty string
			XmlSerializerNamespaces XmlSerializerNameSpaces = new XmlSerializerNamespaces();
			// Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
			// xmlns:xsi and xmlns:xsd attributes to the root.
			XmlSerializerNameSpaces.Add("", "");

			// avoids the <?xml version="1.0" encoding="utf-16"?>
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.Indent = true;
			XmlWriter Writer = XmlWriter.Create(XmlStr, settings);

			// write xml file
			XmlSer.Serialize(Writer, obj, XmlSerializerNameSpaces);
			return XmlStr.ToString();
		}

		/// <summary>
		/// Deserialize object from Xml string
		/// </summary>
		/// <param name="strXML">XML string to deserialize</param>
		/// <param name="type">deserialize target type</param>
		/// <param name="obj">deserialized result</param>
		/// <returns>bool</returns>
		public static bool Deserialize(string strXML, Type type, out object obj)
		{
			// serialize object from xml string
			XmlSerializer XmlSer = new XmlSerializer(type);
			StringReader XmlStr = new StringReader(strXML);
			// XmlSerializer throws InvalidOperationException on malformed input, so false is
			// returned only when deserialization yields null.
			obj = XmlSer.Deserialize(XmlStr);

			return (obj != null);
		}

		public static class Parse
		{
			/// <summary>
			/// Matches the first run of digits anywhere in the string, with no sign; for example,
			/// "B12-3" gives 12 and "-5" gives 5.
			/// </summary>
			private static readonly Regex RgxGetNr = new Regex(@"\d+");
			/// <summary>
			/// Lazily matches up to the character before the first digit: "HEA200" gives "HEA". At
			/// least one character is needed, so "12AB" gives "1", and a string with no digit
			/// fails.
			/// </summary>
			private static readonly Regex RgxGetLabel = new Regex(@".+?(?=[0-9])");

			public static bool Number(string str, out int nNr, int nDefault = 0)
			{
				return Number<int>(str, out nNr, nDefault);
			}

			public static bool Number(string str, out long nNr, long nDefault = 0)
			{
				return Number<long>(str, out nNr, nDefault);
			}

			public static bool Label(string str, out string label, string strDefault = "")
			{
				if (null != str)
				{
					Match m = RgxGetLabel.Match(str);
					if (m.Success)
					{
						label = m.Value;
						return true;
					}
				}

				label = strDefault;
				return false;
			}

			private static bool Number<T>(string str, out T nNr, T nDefault = default(T))
			{
				if (null == str)
				{
					nNr = nDefault;
					return false;
				}

				var m = RgxGetNr.Match(str);
				if (m.Success)
				{
					// Digits beyond the target's range, such as "99999999999" for int, make
					// ChangeType throw OverflowException instead of returning false.
					nNr = (T)Convert.ChangeType(m.Value, typeof(T));
					return true;
				}

				nNr = nDefault;
				return false;
			}
		}

		public static Image MakePreview(string xml)
		{
			XmlDocument doc = new XmlDocument();

			doc.LoadXml(xml);
			// LoadXml throws on malformed text; a document without /mxf/project/header yields null
			// from the node overload.
			return MakePreview(doc.SelectSingleNode("/mxf/project/header"));
		}

		public static Image MakePreview(XmlNode node)
		{
			// A missing node, a missing preview attribute and an empty value all yield null.
			if (node == null || node.Attributes["preview"] == null)
				return null;

			string strPreviewBuffer = node.Attributes["preview"].Value;

			if (string.IsNullOrEmpty(strPreviewBuffer))
				return null;
			return new Metafile(new MemoryStream(System.Convert.FromBase64String(strPreviewBuffer)));
		}

		private static bool? _isMxFrameInstalled;

		public static bool IsMxFrameInstalled()
		{
			// The first result is cached, so an install or uninstall after that is not seen until
			// the process restarts.
			if (_isMxFrameInstalled != null)
			{
				return (bool)_isMxFrameInstalled;
			}

			// Opening the 64-bit view finds the key under the 64-bit hive even when called from a
			// 32-bit process.
			var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			var registryKey = baseKey.OpenSubKey(MxFrameInfo.RegistryKey);
			if (registryKey == null)
			{
				_isMxFrameInstalled = false;
				return (bool)_isMxFrameInstalled;
			}

			// If RootBin is absent, ToStringIc gives "" and the path becomes "MxFrame.exe", which
			// File.Exists resolves against the current directory.
			string path = Path.Combine(Utils.ToStringIc(registryKey.GetValue("RootBin")), "MxFrame.exe");
			_isMxFrameInstalled = File.Exists(path);
			return (bool)_isMxFrameInstalled;
		}

		public class CursorWait : IDisposable
		{
			private Cursor cursorLast;
			private bool bWaitCursorLast;

			/// <summary>
			/// Saves the current cursor and UseWaitCursor before switching both to waiting, so that
			/// a using block restores them on Dispose; nested scopes unwind in reverse order.
			/// </summary>
			public CursorWait()
			{
				cursorLast = Cursor.Current;
				bWaitCursorLast = Application.UseWaitCursor;

				Cursor.Current = Cursors.WaitCursor;
				Application.UseWaitCursor = true;
			}

			public void Dispose()
			{
				Cursor.Current = cursorLast;
				Application.UseWaitCursor = bWaitCursorLast;
			}
		}

		public sealed class Utf8StringWriter : StringWriter
		{
			public override Encoding Encoding
			{
				get
				{
					// Only the reported encoding changes, for example in XML declarations; the
					// text held stays a .NET string.
					return Encoding.UTF8;
				}
			}
		}

		public static bool OpenWithMxFrame(string strFile, bool bSPEM, bool bSyncProc, string sOpenOnLaunch = "")
		{
			using var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine
				, Microsoft.Win32.RegistryView.Registry64);
			using var setupModel = baseKey.OpenSubKey(MxFrameInfo.RegistryKey);
			object objPath = setupModel?.GetValue("RootBin");

			string strPath = null != objPath ? objPath as string : string.Empty;
			// A missing key or RootBin value returns false without starting anything.
			if (string.Empty == strPath)
				return false;

			// For example, model.mxf with bSPEM true and sOpenOnLaunch X gives "\"model.mxf\"
			// /SPEM /GOTO:X"; the GOTO value is not quoted.
			string strArg = "\"" + strFile + "\"" + (bSPEM ? " /SPEM" : "") + (string.IsNullOrEmpty(sOpenOnLaunch) ? "" : " /GOTO:" + sOpenOnLaunch);
			System.Diagnostics.Process process = Process.Start(strPath + "\\MxFrame.exe", strArg);
			// This blocks the caller until MxFrame exits; Process.Start may return null, and that
			// skips the wait.
			if (bSyncProc)
				process?.WaitForExit();
			// True only means a launch was attempted, not that MxFrame ran successfully.
			return true;
		}

		public static string GetTempDirectory()
		{
			// The user-scope TMP variable is read from the user environment settings, with the
			// system temp path as the fallback; CreateDirectory does nothing if the folder already
			// exists.
			string tempPath = Environment.GetEnvironmentVariable("TMP", System.EnvironmentVariableTarget.User) ?? Path.GetTempPath();
			string tempDir = Path.Combine(tempPath, "MxTemp");
			Directory.CreateDirectory(tempDir);
			return tempDir;
		}

		public static string GetTempFilePath(string fileName, string extension)
		{
			string tempDir = GetTempDirectory();
			// Ticks divided by 10000 gives milliseconds, and the modulo keeps the last 10 digits,
			// so names repeat about every 115 days and two calls in the same millisecond get the
			// same path; leading zeros are dropped, so the digit count varies.
			long tmpTime = DateTime.Now.Ticks / 10000 % 10000000000;
			return Path.Combine(tempDir, string.Format("{0}{1}.{2}", fileName, tmpTime, extension));
		}
	}
}
