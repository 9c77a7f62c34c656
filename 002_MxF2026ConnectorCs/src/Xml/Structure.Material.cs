using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public partial class Structure
    {
        #region Materials
        /// <summary>
        /// Add the material to the structure
        /// </summary>
        /// <param name="material">Structure material</param>
        /// <param name="nID">Global material number</param>
        /// <returns>The ID ot the material (new or the existing same one)</returns>
        public int AddMaterial(Material material, int nID = 0)
        {
            // Materials are matched by Description alone; other fields of the new material are
            // dropped on a match.
            var foundMat = ListMaterials.Find(a => a.Description.Equals(material.Description));
            if (foundMat != null)
            {
                // For a duplicate, a nonzero nID is mapped to the kept material's Id instead of
                // creating a new entry.
                if (0 != nID)
                    _mergedMaterials.AddIfKeyUnique(nID, foundMat.Id);

                return foundMat.Id;
            }
            
            ListMaterials.Add(material);
            material.Id = nID <= 0 ? ListMaterials.Count : nID;
            return material.Id;
        }
        #endregion
    }
}
