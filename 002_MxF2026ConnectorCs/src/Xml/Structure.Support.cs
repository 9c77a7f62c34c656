/*
 * Models a support as two XML attribute strings backed by typed fields: placement packs style,
 * base id, position and a second base, and ffs packs six translation and rotation values. The
 * constructors and the private placement helpers fill these fields from a label or an id. A member
 * placement accepts a number or one of L, H, Q or 3Q. GetPosOnMember turns the stored placement
 * into a member id, a distance along that member and a start, interior or end tag. AddSupport
 * appends a support and numbers it by list position unless an id is given.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
	public class Support
	{
        /// <summary>
        /// Written as id; AddSupport assigns it.
        /// </summary>
        [XmlAttribute("id")]
        public long nID { get; set; }

        [XmlAttribute("placement")]
        public string sPlacement
		{
			get
			{
				// Built from the typed fields each time it is read; for example, nBase 12, sPos
				// 2.5 and nBase2 0 give "<style number>|12|2.5|0".
				return $"{(int)eStyle}|{nBase}|{sPos}|{nBase2}";
			}
			set
			{
				var s = value.Split('|');
				var c = s.Length;
				// With fewer than three parts, every field stays unchanged. A non-numeric style or
				// base is skipped while sPos is still taken, and nBase2 changes only if a fourth
				// part parses.
				if (c < 3)
					return;

				if (int.TryParse(s[0], out var val))
					eStyle = (Placement.EStyle)val;
				if (int.TryParse(s[1], out val))
					nBase = val;
				sPos = s[2];
				if (c > 3 && int.TryParse(s[3], out val))
					nBase2 = val;
			}
		}

        [XmlAttribute("ffs")]
        public string sFFS
        {
            get
            {
                // The order is X, Y and Z translation, then X, Y and Z rotation.
                return $"{XTranslation}|{YTranslation}|{ZTranslation}|{XRotation}|{YRotation}|{ZRotation}";
            }
            set
            {
                var ss = value.Split('|');
                // Any count other than six is ignored, and the previous values stay.
                if (ss.Length != 6)
                    return;

                XTranslation = ss[0];
                YTranslation = ss[1];
                // Only the text before the first colon is kept for Z translation, so "a:b" stores
                // "a".
                ZTranslation = ss[2].Split(':')[0];
                XRotation = ss[3];
                YRotation = ss[4];
                ZRotation = ss[5];
            }
        }

        [XmlAttribute("axr")]
        public double dAngleXr { get; set; }

        [XmlAttribute("ayr")]
        public double dAngleYr { get; set; }

        [XmlAttribute("azr")]
        public double dAngleZr { get; set; }

        [XmlAttribute("eccnty")]
        public double dEccentricity { get; set; }

        [XmlAttribute("ru")]
        public string sRu { get; set; } = "";

        [XmlAttribute("descr")]
        public string sDescr { get; set; } = string.Empty;

        /// <summary>
        /// These hold the parts of sFFS and are excluded from XML because sFFS writes them.
        /// </summary>
        [XmlIgnore] public string XTranslation = string.Empty;
        [XmlIgnore] public string YTranslation = string.Empty;
        [XmlIgnore] public string ZTranslation = string.Empty;
        [XmlIgnore] public string XRotation = string.Empty;
        [XmlIgnore] public string YRotation = string.Empty;
        [XmlIgnore] public string ZRotation = string.Empty;

        /// <summary>
        /// These hold the parts of sPlacement; IsOnNode, IsOnMember and GetPosOnMember test eStyle
        /// as flags.
        /// </summary>
        [XmlIgnore] public Placement.EStyle eStyle { get; set; }
        [XmlIgnore] public long nBase { get; set; }
        [XmlIgnore] public long nBase2 { get; set; }
        [XmlIgnore] public string sPos { get; set; } = "0";

        /// <summary>
        /// A support counts as placed only when its base node or member id is positive.
        /// </summary>
        [XmlIgnore]
        public bool IsValid => nBase > 0;

        public Support()
		{ }

        /// <summary>
        /// Places the support on a node. The ffs string is split as given through sFFS and does not
        /// pass through SpringValToInternal.
        /// </summary>
        public Support(long nodeID, string sFFS, double dAngleXr = 0.0, double dAngleYr = 0.0, double dAngleZr = 0.0, string sDescr = "")
        {
            this.sFFS = sFFS;
            this.dAngleXr = dAngleXr;
            this.dAngleYr = dAngleYr;
            this.dAngleZr = dAngleZr;
            this.sDescr = sDescr;
            nBase = nodeID;
            eStyle = Placement.EStyle.ES_NODE;
            sPos = "0";
        }
        /// <summary>
        /// Creates a support from the given parameters
        /// </summary>
        /// <param name="structure">Current structure</param>
        /// <param name="x">X displacement parameter</param>
        /// <param name="y">Y displacement parameter</param>
        /// <param name="z">Z displacement parameter</param>
        /// <param name="xr">X rotation parameter</param>
        /// <param name="yr">Y rotation parameter</param>
        /// <param name="zr">Z rotation parameter</param>
        /// <param name="angleXr">X rotation angle in degrees</param>
        /// <param name="angleYr">Y rotation angle in degrees</param>
        /// <param name="angleZr">Z rotation angle in degrees</param>
        /// <param name="placementObj">Member or node on which to place the support</param>
        /// <param name="distance">A number, or 3Q, Q, H, L, on member</param> 
        /// <param name="description">Support description/label. Can be empty.</param>
        public Support(Structure structure, string x, string y, string z,
            string xr, string yr, string zr, double angleXr, double angleYr, double angleZr,
            string placementObj, string distance, string description
            )
        {
            // Displacement parameters
            SetFfs(x, y, z, xr, yr, zr);

            // Rotation parameters
            dAngleXr = angleXr;
            dAngleYr = angleYr;
            dAngleZr = angleZr;

            // Parent
            SetPlacementByLabel(structure, placementObj, distance);

            // Description
            sDescr = description;
        }

        /// <summary>
        /// Builds a member-placed support from raw values. A non-positive memberId or an
        /// unrecognized distance leaves nBase at 0, so IsValid stays false.
        /// </summary>
        public static Support AsPlacedOnMember(string x, string y, string z, 
            string xr, string yr, string zr, int memberId, string distance)
		{
            var structureObject = new Support();
            structureObject.SetFfs(x, y, z, xr, yr, zr);
            structureObject.SetMemberPlacement(memberId, distance);
            return structureObject;
        }

        public void SetFfs(string sX, string sY, string sZ, string sXr, string sYr, string sZr)
        {
            // Each value is trimmed before conversion, so none of the six inputs may be null.
            string Val(string sVal) => StructureUtils.SpringValToInternal(sVal.Trim());

            XTranslation = Val(sX);
            YTranslation = Val(sY);
            ZTranslation = Val(sZ);
            XRotation = Val(sXr);
            YRotation = Val(sYr);
            ZRotation = Val(sZr);
        }

        /// <summary>
        /// Because HasFlag is used, a combined style such as ES_MEMBER | ES_HALF still counts as on
        /// a member.
        /// </summary>
        public bool IsOnNode() => eStyle.HasFlag(Placement.EStyle.ES_NODE);
        public bool IsOnMember() => eStyle.HasFlag(Placement.EStyle.ES_MEMBER);

        public enum ESupportPosition { Begin, OnDist, End }
        /// <summary>
        /// Returns the member id, the distance from the member's start, and whether that point is
        /// the start, an interior point or the end.
        /// </summary>
        public (long, double, ESupportPosition) GetPosOnMember(Structure structure)
        {
            var members = structure.ListMembers;
            double dSupDist;
            if (eStyle.HasFlag(Placement.EStyle.ES_MEMBER))
            { //On member
                // Length is tested before half, quarter and three quarters, and for these named
                // fractions the numeric sPos is ignored. On a member of length 8, H gives 4, Q
                // gives 2 and 3Q gives 6.
                if (eStyle.HasFlag(Placement.EStyle.ES_LENGTH))
                {
                    dSupDist = MemberLength(nBase);
                    return (nBase, dSupDist, ESupportPosition.End);
                }
                if (eStyle.HasFlag(Placement.EStyle.ES_HALF))
                {
                    dSupDist = 0.5 * MemberLength(nBase);
                    return (nBase, dSupDist, ESupportPosition.OnDist);
                }
                if (eStyle.HasFlag(Placement.EStyle.ES_QUARTER))
                {
                    dSupDist = 0.25 * MemberLength(nBase);
                    return (nBase, dSupDist, ESupportPosition.OnDist);
                }
                if (eStyle.HasFlag(Placement.EStyle.ES_3QUARTERS))
                {
                    dSupDist = 0.75 * MemberLength(nBase);
                    return (nBase, dSupDist, ESupportPosition.OnDist);
                }

                // A numeric position near 0 is tagged Begin, and one near the member length, such
                // as 8.0 on a member of length 8, is tagged End. An unparsable sPos falls back to
                // the start.
                if (sPos.TryParseIc(out dSupDist))
                {
                    if (dSupDist.AlmostEquals(0.0))
                        return (nBase, dSupDist, ESupportPosition.Begin);
                    if (dSupDist.AlmostEquals(MemberLength(nBase)))
                        return (nBase, dSupDist, ESupportPosition.End);
                    return (nBase, dSupDist, ESupportPosition.OnDist);
                }
                else
                    return (nBase, 0.0, ESupportPosition.Begin);
            }
            else
            { //On node
                // For a node support, the first member that starts or ends at the node is used.
                // The tag is Begin at distance 0 when the node is that member's start; otherwise
                // it is End at the member's full length.
                var memb = members.Find(m => m.nb == nBase || m.ne == nBase);
                return memb.nb == nBase ? (memb.id, 0.0, ESupportPosition.Begin) : (memb.id, memb.GetLength(structure), ESupportPosition.End);
            }

            // An unknown member id gives length 0, so every fraction of it also comes out as 0.
            double MemberLength(long id) => members.Find(m => m.id == id)?.GetLength(structure) ?? 0;
        }

        /// <summary>
        /// Sets the placement inside of <c>this</c> support (<see cref="Support"/>) object
        /// </summary>
        /// <param name="structure">Current structure</param>
        /// <param name="sLabel">Member or node label</param>
        /// <param name="sDistance">A number, or 3Q, Q, H or L</param>
        /// <returns>False when the label is not that of a node or member</returns>
        private bool SetPlacementByLabel(Structure structure, string sLabel, string sDistance)
        {
            // StructureUtils resolves the label. A label that is neither a node nor a member
            // leaves the placement unchanged and returns false.
            var (id, type) = StructureUtils.GetNodeMembID(structure, sLabel);

            if (type==StructureUtils.EObjType.Node)
                SetNodePlacement(id);
            else if (type == StructureUtils.EObjType.Member)
                SetMemberPlacement(id, sDistance);
            else
                return false;
            
            return true;
        }

        private bool SetNodePlacement(int nNodeId)
        {
            // Ids at or below zero are rejected without touching the placement.
            if (nNodeId <= 0) return false;
            SetPlacement(Placement.EStyle.ES_NODE, nNodeId, "0");
            return true;
        }

        private bool SetMemberPlacement(int nMembId, string sDistance)
        {
            if (nMembId <= 0) return false;
            // The checks run in order. Empty means the start, a number is stored through
            // ToStringIc, and only non-numeric text is compared, ignoring case, with L, H, Q and
            // 3Q; for example, "h" becomes half with position 0.
            if (string.IsNullOrEmpty(sDistance))
                SetPlacement(Placement.EStyle.ES_MEMBER, nMembId, "0");
            else if (sDistance.TryParseIc(out var dDist))
                SetPlacement(Placement.EStyle.ES_MEMBER, nMembId, dDist.ToStringIc());
            else if (string.Compare("L", sDistance, StringComparison.OrdinalIgnoreCase) == 0)
                SetPlacement(Placement.EStyle.ES_MEMBER_LENGTH, nMembId, "0");
            else if (string.Compare("H", sDistance, StringComparison.OrdinalIgnoreCase) == 0)
                SetPlacement(Placement.EStyle.ES_MEMBER | Placement.EStyle.ES_HALF, nMembId, "0");
            else if (string.Compare("Q", sDistance, StringComparison.OrdinalIgnoreCase) == 0)
                SetPlacement(Placement.EStyle.ES_MEMBER | Placement.EStyle.ES_QUARTER, nMembId, "0");
            else if (string.Compare("3Q", sDistance, StringComparison.OrdinalIgnoreCase) == 0)
                SetPlacement(Placement.EStyle.ES_MEMBER | Placement.EStyle.ES_3QUARTERS, nMembId, "0");
            else
                return false;
            return true;
        }
        /// <summary>
        /// Style, base and position are set together, and nBase2 keeps its previous value.
        /// </summary>
        private void SetPlacement(Placement.EStyle eStyle, int nBase, string sPos = "0")
        {
            this.eStyle = eStyle;
            this.nBase = nBase;
            this.sPos = sPos;
        }
    }

    public partial class Structure
    {
        #region Supports
        /// <summary>
        /// Add the support to the structure
        /// </summary>
        /// <param name="support">Structure support</param>
        /// <returns>The ID ot the support</returns>
        public long AddSupport(Support support, long nID = 0L)
        {
            // The support is numbered by list count unless a positive nID is given; for example,
            // the fourth support added with nID 0 gets 4.
            ListSupports.Add(support);
            support.nID = nID <= 0L ? ListSupports.Count : nID;

            return support.nID;
        }
        #endregion
    }
}
