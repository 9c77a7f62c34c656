/*
 * Describes a cross-section by name, material ids, angle and bracing mode, and adds sections to
 * the structure while folding duplicates. The constructor that takes a Structure registers its
 * materials through AddMaterial, which returns an existing id when a material with the same
 * description is already stored. AddSection first maps material ids through _mergedMaterials. It
 * then reuses a stored section with an equal name, first material and angle, and records that
 * merge in _mergedSections for AddMember. The bracing mode is stored as an int and converted to
 * and from two flags.
 */
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Brinofen.Xml
{
    public class Section
	{
		public Section()
        {
        }

        /// <summary>
        /// The numbers run from 0 to 3, and bt stores these numbers.
        /// </summary>
        public enum EBracingType
        {
            EBR_TENSION_COMPRESSION = 0,
            EBR_TENSION_ONLY,
            EBR_COMPRESSION_ONLY,
            EBR_REMOVED
        };

        [XmlAttribute] public int id { get; set; }
        [XmlAttribute] public string descr { get; set; } = string.Empty;
        [XmlAttribute] public int mat { get; set; } = 0;
        [XmlAttribute] public int mat2 { get; set; } = 0;
        [XmlAttribute] public double alpha { get; set; } = 0.0;
        [XmlAttribute] public short bimat { get; set; } = 0;
        /// <summary>
        /// Holds the bracing mode as an EBracingType number; the default 0 means both tension and
        /// compression.
        /// </summary>
        [XmlAttribute] public int bt { get; set; } = 0;

        public Section(string strDescription, int materialID, double alpha)
        {
            descr = strDescription;
            mat = materialID;
            this.alpha = alpha;
        }

        public Section(Structure structure, string name, string material, bool biMaterial, string materialT, double angle, bool tension, bool compression)
        {
            descr = name;

            // With no material name, mat stays 0.
            if (string.IsNullOrEmpty(material))
            {
                mat = 0;
            }
            else
            {
                var m = new Material(material);
                // The id may belong to an earlier material with the same description rather than
                // this new object.
                mat = structure.AddMaterial(m);
            }

            // The second material is set only when the flag is on and a name is given; otherwise
            // bimat and mat2 stay 0.
            if (biMaterial && !string.IsNullOrEmpty(materialT))
            {
                bimat = 1;
                var m = new Material(materialT);
                mat2 = structure.AddMaterial(m);
            }

            alpha = angle;
            bt = EncodeBracingType(tension, compression);
        }

        public bool IsValid => !string.IsNullOrEmpty(descr);

        /// <summary>
        /// Both flags give 0, tension alone gives 1, compression alone gives 2, and neither gives
        /// 3.
        /// </summary>
        public static int EncodeBracingType(bool tension, bool compression)
        {
            if (tension && compression)
                return (int)EBracingType.EBR_TENSION_COMPRESSION;

            if (tension)
                return (int)EBracingType.EBR_TENSION_ONLY;

            return compression ? (int)EBracingType.EBR_COMPRESSION_ONLY : (int)EBracingType.EBR_REMOVED;
        }

        /// <summary>
        /// Reverses EncodeBracingType. Any number outside 0 to 2, such as 7, yields both flags
        /// false, the same as EBR_REMOVED.
        /// </summary>
        public static void ParseBracingType(int bracingType, out bool tension, out bool compression)
        {
            var t = (EBracingType)bracingType;
            switch (t)
            {
                case EBracingType.EBR_TENSION_COMPRESSION:
                    tension = true;
                    compression = true;
                    return;
                case EBracingType.EBR_TENSION_ONLY:
                    tension = true;
                    compression = false;
                    return;
                case EBracingType.EBR_COMPRESSION_ONLY:
                    tension = false;
                    compression = true;
                    return;
                case EBracingType.EBR_REMOVED:
                default:
                    tension = false;
                    compression = false;
                    return;
            }
        }
    }

    public partial class Structure
	{
		#region Sections
		/// <summary>
		/// Add the section to the structure
		/// </summary>
		/// <param name="nID">Global section number</param>
		/// <param name="section">Structure section</param>
		/// <returns>The ID ot the section (new or the existing same one)</returns>
		public int AddSection(Section section, int nID = 0)
        {
            // A section that cites a material id merged away is pointed at the kept material
            // before matching, so equal sections with different material numbering still fold
            // together.
            if (_mergedMaterials.TryGetValue(section.mat, out var newMat))
                section.mat = newMat;
            if (_mergedMaterials.TryGetValue(section.mat2, out var newMat2))
                section.mat2 = newMat2;

            // mat2 and bimat are not compared, so sections that differ only in their second
            // material fold together.
            var foundSection = ListSections.Find(a => a.descr.Equals(section.descr) && a.mat == section.mat && a.alpha.AlmostEquals(section.alpha));
            if (foundSection != null)
            {
                // A nonzero requested id is recorded so that member placement strings citing it
                // can be rewritten in AddMember.
                if (0 != nID)
                    _mergedSections.AddIfKeyUnique(nID, foundSection.id);

                return foundSection.id;
            }
            
            ListSections.Add(section);
            // Without a positive id, the section's id is the new list count.
            section.id = nID <= 0 ? ListSections.Count : nID;
            return section.id;
        }
        #endregion
    }
}
