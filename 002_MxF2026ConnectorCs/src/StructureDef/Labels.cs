/*
 * Builds display labels by putting a fixed prefix before an optional id, for example Node(12)
 * gives "N12" and Node() gives "N".
 */
namespace Brinofen.StructureDef
{
	public static class Labels
	{
		public static string Node( long? nID = null )
		{
			return nID.HasValue ? string.Format( "N{0}", nID ) : "N";
		}

		public static string Member( long? nID = null )
		{
			return nID.HasValue ? string.Format( "M{0}", nID ) : "M";
		}

		/// <summary>
		/// This parameter has no default, so a caller must pass an id or null.
		/// </summary>
		public static string Support( long? nID )
		{
			return nID.HasValue ? string.Format( "O{0}", nID ) : "O";
		}

		public static string Load( int? nID = null )
		{
			return nID.HasValue ? string.Format( "LD{0}", nID ) : "LD";
		}

		public static string LoadCase( int? nID = null )
		{
			return nID.HasValue ? string.Format( "B.G.{0}", nID ) : "B.G.";
		}
	}
}
