using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public partial class Structure
	{
        #region Plates
        /// <summary>
        /// Add the Plate to the structure
        /// </summary>
        /// <param name="plate">Structure Plate</param>
        /// <param name="nID">Plate id</param>
        /// <returns>The ID ot the Plate</returns>
        public long AddPlate(Plate plate, long nID = 0L)
        {
            ListPlates.Add(plate);
            // Default id is the 1-based list position after adding; a positive nID is used as
            // given.
            plate.id = nID <= 0L ? ListPlates.Count : nID;

            return plate.id;
        }
        #endregion
    }
}
