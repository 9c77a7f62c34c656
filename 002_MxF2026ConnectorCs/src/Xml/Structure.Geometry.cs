using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public partial class Structure
	{
		
		public const string sLoadsArr = "loads";
		public const string sLoadsArrEl = "ld";

		#region Geometry
		/// <summary>
		/// Add the geometry to the structure
		/// </summary>
		/// <param name="nPrnt">Global geometry number</param>
		/// <param name="geometry">Structure geometry</param>
		/// <returns>The ID ot the geometry (new or the existing same one)</returns>
		public long AddGeometry(Geometry geometry, long nPrnt = 0)
        {
            // All seven fields must match exactly, so geometries that differ only by rounding are
            // stored as separate entries.
            var found = ListGeometry.Find(a=>a.x.Equals(geometry.x) && 
                                                a.y.Equals(geometry.y) && 
                                                a.z.Equals(geometry.z) && 
                                                a.d.Equals(geometry.d) && 
                                                a.ox.Equals(geometry.ox) && 
                                                a.oy.Equals(geometry.oy) && 
                                                a.oz.Equals(geometry.oz));
            // A match returns the stored geometry's prnt; the passed geometry is not added and
            // nPrnt is ignored.
            if (found != null)
                return found.prnt;

            ListGeometry.Add(geometry);
            // Numbered after Add, so with two stored the third gets prnt 3 unless nPrnt is
            // positive.
            geometry.prnt = nPrnt <= 0L ? ListGeometry.Count : nPrnt;

            return geometry.prnt;
        }
        #endregion

        /// <summary>
		/// Add the gridline to the structure
		/// </summary>
		/// <param name="gridline">Structure gridline</param>
		/// <returns>True if the gridline was added, false if the same one already exists</returns>
		public bool AddGridline(Gridline gridline)
        {
            // Only position and dir decide whether a gridline is a duplicate.
            var found = ListGridlines.Find(a=>a.x.Equals(gridline.x) && 
                                                a.y.Equals(gridline.y) && 
                                                a.z.Equals(gridline.z) && 
                                                a.dir.Equals(gridline.dir));
            if (found != null)
                return false;

            ListGridlines.Add(gridline);
            return true;
        }

    }

}
