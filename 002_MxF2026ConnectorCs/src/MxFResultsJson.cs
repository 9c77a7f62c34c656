/*
 * Gives the typed shape of a results reply, which is read through the base envelope with Result as
 * its payload. A Result holds per-combination results and separate steel and timber member lists.
 * Each combination carries member, node and support entries, and each member splits into fields
 * with values at their begin and end. Property names keep the exact casing of the JSON keys,
 * because System.Text.Json matches names case-sensitively by default, so renaming one silently
 * leaves it unfilled.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace Brinofen {
	#region // MxFResultsJson
	/// <summary>
	/// Inherits the static Deserialize, called as
	/// MxFResultsJson.Deserialize&lt;MxFResultsJson&gt;(text). Any section absent from the JSON
	/// stays null, so results, steel and timber each need a null check.
	/// </summary>
	public class MxFResultsJson : MxFJsonRoot<MxFResultsJson.Result> {
		public class Result {
			public Results results { get; set; }
			public Steel steel { get; set; }
			public Timber timber { get; set; }
		}

		public class Results {
			public List<Lc> combinations { get; set; }
		}

		/// <summary>
		/// One entry of the combinations list, identified by id and group, holding its member, node
		/// and support lists.
		/// </summary>
		public class Lc { // Results
			public int id { get; set; }
			public int group { get; set; }
			public string name { get; set; }
			public List<Member> members { get; set; }
			public List<Node> nodes { get; set; }
			public List<Support> supports { get; set; }
		}

		/// <summary>
		/// Member-level beg and end use the same BeginEndData shape as the ends of each field in
		/// fields.
		/// </summary>
		public class Member { // Results.Member
			public int id { get; set; }
			public BeginEndData beg { get; set; }
			public BeginEndData end { get; set; }
			public List<Field> fields { get; set; }
		}

		/// <summary>
		/// One stretch of a member from xb to xe. Vy, Vz and Mx carry begin, end and max, My adds
		/// maxx, x01 and x02, and Mz has only begin and end.
		/// </summary>
		public class Field {
			public double xb { get; set; }
			public double xe { get; set; }
			public double NxMax { get; set; }
			public VyVzMxData Vy { get; set; }
			public VyVzMxData Vz { get; set; }
			public VyVzMxData Mx { get; set; }
			public MyData My { get; set; }
			public MzData Mz { get; set; }
			public YZData Y { get; set; }
			public YZData Z { get; set; }
			public BeginEndData beg { get; set; }
			public BeginEndData end { get; set; }
		}

		/// <summary>
		/// Shared by member ends and field ends. A number missing from the JSON stays 0, so a zero
		/// cannot be told apart from an absent value.
		/// </summary>
		public class BeginEndData { // begin or end
			public double Nx { get; set; }
			public double Vy { get; set; } public double Vz { get; set; }
			public double Mx { get; set; } public double My { get; set; }
			public double Mz { get; set; }
			public double X { get; set; }
			public double Y { get; set; } public double Z { get; set; }
			public double Xr { get; set; } public double Yr { get; set; }
			public double Zr { get; set; }
		}

		/// <summary>
		/// Used for three properties of Field, Vy, Vz and Mx, so a change here alters all three.
		/// </summary>
		public class VyVzMxData {
			public double b { get; set; } public double e { get; set; }
			public double max { get; set; }
		}

		public class MyData {
			public double b { get; set; }
			public double e { get; set; }
			public double max { get; set; }
			public double maxx { get; set; }
			public double x01 { get; set; }
			public double x02 { get; set; }
		}

		public class MzData {
			public double b { get; set; }
			public double e { get; set; }
		}

		/// <summary>
		/// Used for both the Y and the Z entry of a field.
		/// </summary>
		public class YZData {
			public double Defl { get; set; }
			public double Deflx { get; set; }
			public double Displ { get; set; }
			public double Displx { get; set; }
		}

		public class Node { // Results.Node
			public int id { get; set; }
			public double X { get; set; }
			public double Y { get; set; }
			public double Z { get; set; }
			public double Xr { get; set; }
			public double Yr { get; set; }
			public double Zr { get; set; }
		}

		public class Support { // Results.Support
			public int id { get; set; }
			public double X { get; set; }
			public double Y { get; set; }
			public double Z { get; set; }
			public double Mx { get; set; }
			public double My { get; set; }
			public double Mz { get; set; }
		}

		/// <summary>
		/// Each entry is one member's record within the steel section of Result.
		/// </summary>
		public class Steel { // Result
			public List<SteelMember> members { get; set; }
		}

		public class SteelMember { // Result.Steel
			public int id { get; set; }
			public double uc { get; set; }
			public double cross { get; set; }
			public double fire { get; set; }
			public double latb { get; set; }
			public double buck { get; set; }
			public double stab { get; set; }
			public double deflWMax { get; set; }
			public double deflW23 { get; set; }
		}

		public class Timber { // Result
			public List<TimberMember> members { get; set; }
		}

		/// <summary>
		/// Same fields as SteelMember except that there is no fire value.
		/// </summary>
		public class TimberMember { // Result.Timber
			public int id { get; set; }
			public double uc { get; set; }
			public double cross { get; set; }
			public double latb { get; set; }
			public double buck { get; set; }
			public double stab { get; set; }
			public double deflWMax { get; set; }
			public double deflW23 { get; set; }
		}
	}
  #endregion
}
