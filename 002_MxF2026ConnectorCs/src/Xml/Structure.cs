using System.Collections.Generic;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public partial class Structure
    {
        #region Geometry
        /// <summary>
        /// List of all geometries in the structure
        /// </summary>
        [XmlArray("geometries")]
        [XmlArrayItem("gm")]
        public List<Geometry> ListGeometry { get; set; } = new List<Geometry>();
        #endregion

        #region Gridline
        /// <summary>
		/// List of all gridlines in the structure
		/// </summary>
		[XmlArray("grindlines")]
        [XmlArrayItem("gl")]
        public List<Gridline> ListGridlines { get; set; } = new List<Gridline>();
        #endregion

        #region Nodes
        /// <summary>
		/// List of all nodes in the structure
		/// </summary>
		[XmlArray("nodes")]
        [XmlArrayItem("n")]
        public List<Node> ListNodes { get; set; } = new List<Node>();

        #endregion

        #region Members
        /// <summary>
		/// List of all members in the structure
		/// </summary>
		[XmlArray("members")]
        [XmlArrayItem("m")]
        public List<Member> ListMembers { get; set; } = new List<Member>();

        #endregion

        #region Materials

        /// <summary>
        /// List of all materials in the structure
        /// </summary>
        [XmlArray("materials")]
        [XmlArrayItem("mat")]
        public List<Material> ListMaterials { get; set; } = new List<Material>();

        #endregion

        #region Sections

        /// <summary>
        /// List of all sections in the structure
        /// </summary>
        [XmlArray("sections")]
        [XmlArrayItem("sec")]
        public List<Section> ListSections { get; set; } = new List<Section>();

        #endregion

        #region Supports
        /// <summary>
        /// List of all supports in the structure
        /// </summary>
        [XmlArray("supports")]
        [XmlArrayItem("sup")]
        public List<Support> ListSupports { get; set; } = new List<Support>();
        #endregion

        #region LoadCalcs
        /// <summary>
        /// List of all load calculations in the structure
        /// </summary>
        [XmlArray("lcalcs")]
        [XmlArrayItem("lcl")]
        public List<LoadCalc> ListLCalcs { get; set; } = new List<LoadCalc>();
        #endregion

        #region Loads
        /// <summary>
        /// List of all loads in the structure
        /// </summary>
        [XmlArray(sLoadsArr)]
        [XmlArrayItem(sLoadsArrEl)]
        public List<Load> ListLoads { get; set; } = new List<Load>();
        #endregion
        #region Load cases

        /// <summary>
        /// List of all load cases in the structure
        /// </summary>
        [XmlArray("lcases")]
        [XmlArrayItem("lc")]
        public List<LoadCase> ListLCases { get; set; } = new List<LoadCase>();
        #endregion
        #region Load combs

        /// <summary>
        /// List of all load combinations in the structure
        /// </summary>
        [XmlArray("lcombs")]
        [XmlArrayItem("lm")]
        public List<LoadComb> ListLCombs { get; set; } = new List<LoadComb>();
        #endregion
        #region Releases

        /// <summary>
        /// List of all releases/fixities in the structure
        /// </summary>
        [XmlArray("releases")]
        [XmlArrayItem("rel")]
        public List<Release> ListReleases { get; set; } = new List<Release>();
        #endregion
        #region RigidLinks

        /// <summary>
        /// List of all rigid links in the structure
        /// </summary>
        [XmlArray("rigidlinks")]
        [XmlArrayItem("rl")]
        public List<RigidLink> ListRigidLinks { get; set; } = new List<RigidLink>();
        #endregion
        #region ElasticFounds

        /// <summary>
        /// List of all elastic foundations in the structure
        /// </summary>
        [XmlArray("elasfounds")]
        [XmlArrayItem("ef")]
        public List<ElasticFoundation> ListElasticFounds { get; set; } = new List<ElasticFoundation>();
        #endregion
        #region Plates

        /// <summary>
        /// List of all plates in the structure
        /// </summary>
        [XmlArray("plates")]
        [XmlArrayItem("pl")]
        public List<Plate> ListPlates { get; set; } = new List<Plate>();
        #endregion

        #region Regions

        /// <summary>
        /// List of all Regions in the structure
        /// </summary>
        [XmlArray("regions")]
        [XmlArrayItem("rgn")]
        public List<Region> ListRegions { get; set; } = new List<Region>();
        #endregion

        #region Shapes
        /// <summary>
        /// List of all shapes in the structure
        /// </summary>
        [XmlArray("shapes")]
        [XmlArrayItem("shp")]
        public List<Shape> ListShapes { get; set; } = new List<Shape>();
        #endregion

        /// <summary>
        /// Maps old node ids to new IDs
        /// </summary>
        private readonly Dictionary<long, long> _mergedNodes = new Dictionary<long, long>();

        /// <summary>
        /// Maps old section ids to new IDs
        /// </summary>
        private readonly Dictionary<int, int> _mergedSections = new Dictionary<int, int>();

        /// <summary>
        /// Maps old material ids to new IDs
        /// </summary>
        private readonly Dictionary<int, int> _mergedMaterials = new Dictionary<int, int>();

        /// <summary>
        /// Maps old release ids to new IDs
        /// </summary>
        private readonly Dictionary<int, int> _mergedReleases = new Dictionary<int, int>();
	}
}
