/*
 * Defines a region record of seven long attributes and the Structure method that appends one. Each
 * region is numbered by its list position unless an id is supplied.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public class Region
    {
        public Region()
        {
            // The chained assignment sets all seven fields to zero.
            id = prnt = type = dbl = cl = obj = placement = 0L;
        }

        [XmlAttribute] public long id { get; set; }
        [XmlAttribute] public long prnt { get; set; }
        [XmlAttribute] public long type { get; set; }
        [XmlAttribute] public long dbl { get; set; }
        [XmlAttribute] public long cl { get; set; }
        [XmlAttribute] public long obj { get; set; }
        [XmlAttribute] public long placement { get; set; }
    }

    public partial class Structure
    {
        #region Regions
        /// <summary>
        /// Add the region to the structure
        /// </summary>
        /// <param name="region">Structure region</param>
        /// <param name="nID">Region id</param>
        /// <returns>The ID ot the region</returns>
        public long AddRegion(Region region, long nID = 0L)
        {
            ListRegions.Add(region);
            // A non-positive nID gives the new count, so the first region added gets 1.
            region.id = nID <= 0L ? ListRegions.Count : nID;

            return region.id;
        }
        #endregion
    }
}
