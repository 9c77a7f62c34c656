using System;
using System.Drawing;
using System.Linq;

namespace Brinofen
{
	//	project type: a MatrixFrame project or a MatrixTools document
	public enum EProjectType { EPT_MXFRAME, EPT_MXTOOLS };

////////////////////////////////////////////////////////////////////////
/// <summary> project for project manager </summary>
////////////////////////////////////////////////////////////////////////
	public class Project
	{
		//	thumbnail
		public Image Preview { get; set; } = null;

		//	project type to differentiate the special project
		public EProjectType ProjectType { get; set; } = EProjectType.EPT_MXFRAME;

		//	project document type
		public int Type { get; set; }

		//	name of project
		public string Name { get; set; }

		//	structure engineer
		public string Engineer { get; set; }

		//	hour will be spent on the work estimated
		public int EstimatedHours { get; set; }

		//	hour have already been spent on the work
		public int SpendHours { get; set; }

		//	double between 0 - 1, indicates how far the work already been done
		//  -1, if this is not set
		public double Status { get; set; } = -1;

		/// <summary>
		/// Status 0.5 shows "50%". The value is truncated, so 0.999 shows "99%". Without Status,
		/// hours give the spent share capped at 100: 30 of 40 shows "75%", 50 of 40 shows "100%".
		/// Either hour count at 0 gives "0%".
		/// </summary>
		public string StatusEx
		{
			get
			{
				//	try Status
				if (-1 != Status)
					return string.Format("{0:N0}%", (int)(Status * 100));

				//	try estimated hour/spend hour
				if (SpendHours.Equals(0) == false)
					if (EstimatedHours.Equals(0) == false)
						return string.Format("{0:N0}%", Math.Min(100, (double)SpendHours / (double)EstimatedHours * 100));

				//	so its 0% instead of -1%
				return "0%";
			}
			// The empty setter lets bindings write without effect, since the value is always
			// derived.
			private set { }
		}

		//	user can mark a project as main structure to identify it as important
		public bool MainStruct { get; set; } = false;

		//	high unity check for this project
		public double MaxUC { get; set; } = -1;

		public string MaxUCEx
		{
			get
			{
				// -1 marks no value and shows "N/A". Other values show two decimals, so 1.234
				// shows "1.23".
				if (-1 != MaxUC)
					return string.Format("{0:0.00}", MaxUC);
				return Brinofen.Language.GetString("IDL_NA");
			}
			private set { }
		}

		public ECCResult MaxUCType { get; set; } = ECCResult.ECCR_NONE;

		//	project data (format depends on projecttype)
		public string Data { get; set; } = string.Empty;

		//	for mxframe type only
		public string mxmlData { get; set; } = string.Empty;

		//	engineer value to certify this project
		public ECheckedValue Checked { get; set; }

		//	This is for mxtools type only
		public int DocID
		{
			// Only valid for EPT_MXTOOLS projects, where Data holds the id as text. Non-numeric
			// Data makes Convert.ToInt32 throw.
			get { return Convert.ToInt32(Data); }
			private set { Data = value.ToString(); }
		}

		//	linked model member
		public System.Collections.Generic.List<(long, int)> membersLink = new System.Collections.Generic.List<(long, int)>();

		/// <summary>
		/// The text form is "member:index" pairs joined by commas, e.g. "12:0,15:2". A null or
		/// empty value leaves the list unchanged. A pair without a colon, or with non-numbers,
		/// throws.
		/// </summary>
		public string MembersLink
		{
			get { return string.Join(",", membersLink.Select(x => $"{x.Item1}:{x.Item2}")); }
			set
			{
				if (string.IsNullOrEmpty(value)) return;
				this.membersLink = value
												.Split(',')
												.Select(x =>
													{
														var y = x.Split(':').ToArray();
														return (long.Parse(y[0]), int.Parse(y[1]));
													}
												).ToList();
			}
		}

		public Project(int nType, string strName, string xmlData)
		{
			ProjectType = EProjectType.EPT_MXFRAME;

			this.Type = nType;
			this.Name = strName;
			this.Data = xmlData;
		}

		public Project(int nDocID, int nType)
		{
			ProjectType = EProjectType.EPT_MXTOOLS;

			DocID = nDocID;
			this.Type = nType;
		}

		//	this function will change the project checked status automatically, called when changes
		public void UpdateChecked()
		{
			// Checked is cleared unless the hours match and are non-zero, or Status is exactly 1.
			if ((EstimatedHours != SpendHours) || (EstimatedHours == 0))
			{
				//	this will make sure that everything is verified to get OK checked value back
				if (Status != 1)
					Checked = ECheckedValue.EC_NONE;
			}
		}

		//	parse the mxmldata to get max UC and UC type info
		public void UpdateMaxUC()
		{
			//	reset
			MaxUC = -1;
			MaxUCType = ECCResult.ECCR_NONE;

			//	load mxml data
			System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
			// Throws XmlException when mxmlData is empty or not XML, after MaxUC has already been
			// reset.
			xml.LoadXml(this.mxmlData);
			foreach (System.Xml.XmlNode uc in xml.DocumentElement.SelectNodes("/mxf/unitychecks/uc"))
			{
				//	if no val found, return 0
				double val = (uc.Attributes["val"] != null) ? double.Parse(uc.Attributes["val"].Value, System.Globalization.CultureInfo.InvariantCulture) : 0;
				// MaxUC starts at -1, so any val of 0 or more wins. On equal values the first uc
				// keeps its type. A uc without val counts as 0, and one without type gives
				// ECCR_NONE.
				if (val > MaxUC)
				{
					MaxUC = val;
					MaxUCType = (ECCResult)((uc.Attributes["type"] != null)? System.Convert.ToInt64(uc.Attributes["type"].Value) : 0);
				}
			}
		}
	}
}
