using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public partial class Structure
    {
        #region Loads

        /// <summary>
        /// Add the load to the structure
        /// </summary>
        /// <param name="load">Structure load</param>
        /// <returns>The ID ot the load</returns>
        public int AddLoad(Load load, int nID = 0)
        {
            ListLoads.Add(load);
            // Assigned after Add, so the default id is the 1-based position: the fifth load gets
            // 5. A positive nID is used as given, and repeated ids are not checked.
            load.id = nID <= 0 ? ListLoads.Count : nID;
            return load.id;
        }
        #endregion
        #region LoadCases
        /// <summary>
        /// Add the load case to the structure
        /// </summary>
        /// <param name="lc">Structure load case</param>
        /// <returns>The ID ot the load case</returns>
        public int AddLCase(LoadCase lc, int nID=0)
        {
            ListLCases.Add(lc);
            lc.id = nID <= 0 ? ListLCases.Count : nID;
            // id is at least 1 at this point, since a non-positive nID falls back to Count, so the
            // cast to ulong never wraps.
            lc.dbid = (ulong)lc.id;
            return lc.id;
        }
        #endregion
        #region LoadCombs

        /// <summary>
        /// Add the load combination to the structure
        /// </summary>
        /// <param name="lcomb">Structure load combination</param>
        /// <returns>True upon success</returns>
        public bool AddLComb(LoadComb lcomb)
        {
            // A combination with the same descr, sit and lcs is rejected, and the caller's object
            // is not added.
            var found = ListLCombs.Find(a=>a.descr == lcomb.descr && a.sit == lcomb.sit && a.lcs == lcomb.lcs);
            if (null != found) return false;

            ListLCombs.Add(lcomb);
            return true;
        }

        #endregion
        #region RigidLinks
        /// <summary>
        /// Add the rigid link to the structure
        /// </summary>
        /// <param name="rl">Structure rigid link</param>
        /// <returns>The ID ot the rigid link</returns>
        public long AddRigidLink(RigidLink rl, int nID = 0)
        {
            ListRigidLinks.Add(rl);
            // Same numbering rule as loads; the int id is returned as long.
            rl.id = nID <= 0 ? ListRigidLinks.Count : nID;
            return rl.id;
        }
        #endregion
        #region ElasticFounds
        /// <summary>
        /// Add the elastic foundation to the structure
        /// </summary>
        /// <param name="ef">Structure elastic foundation</param>
        /// <param name="nID">Global elastic foundation number</param>
        /// <returns>The ID ot the elastic foundation</returns>
        public long AddElasticFound(ElasticFoundation ef, int nID = 0)
        {
            ListElasticFounds.Add(ef);
            // Default id is the list position after adding, e.g. the third foundation gets 3.
            ef.id = nID <= 0 ? ListElasticFounds.Count : nID;

            return ef.id;
        }
        #endregion
    }
}
