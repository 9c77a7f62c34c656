/*
 * Declares enumerations shared by the connector: code-check kinds, check outcomes, language ids,
 * per-node result flags and member-geometry check flags.
 */
using System;

namespace Brinofen
{
    public static class CodecheckDef
	{
		public enum ECodecheckType { MaxOfAll, Steel, Timber };
	}

    /// <summary>
    /// Members take 0 to 3 in declared order, so inserting a member renumbers every later one.
    /// </summary>
    public enum ECCResult { ECCR_NONE, ECCR_CHECKNOTOK, ECCR_CHECKOKBYTOLERANCE, ECCR_CHECKOK };
	
	public enum ECheckedValue { EC_NONE, EC_OK, EC_NOTOK };
	
	/// <summary>
	/// Every member has an explicit number, so adding or reordering members leaves stored values
	/// unchanged.
	/// </summary>
	public enum ELanguageID
	{
		ELNG_UNKNOWN = 0,
		ELNG_CZECH = 1029,
		ELNG_GERMAN_STANDARD = 1031,
		ELNG_ENGLISH = 1033,
		ELNG_SPANISH = 1034,
		ELNG_FINNISH = 1035,
		ELNG_FRENCH = 1036,
		ELNG_HEBREW = 1037,
		ELNG_HUNGARIAN = 1038,
		ELNG_ITALIAN = 1040,
		ELNG_DUTCH = 1043,
		ELNG_CROATIAN = 1050,
		ELNG_LITHUANIAN = 1063,
		ELNG_SERBIAN_LATIN = 2074
	};

    //  project style flags: the results a project type gives (bit 5 is the 3D coordinate system)
    [Flags]
    public enum ProjStyle : ulong
    {
        Nd_X = 1UL << 0,
        Nd_Y = 1UL << 1,
        Nd_Z = 1UL << 2,
        Nd_Rx = 1UL << 3,
        Nd_Ry = 1UL << 4,
        Nd_Rz = 1UL << 6,
        Nd_NxTc = 1UL << 7,
        Nd_QyMz = 1UL << 8,
        Nd_QzMy = 1UL << 9,
        Nd_Mx = 1UL << 10
    }

    /// <summary>
    /// Each member is its own bit and can be combined; EMC_UNKNOWN is 0, so HasFlag(EMC_UNKNOWN) is
    /// true for any value.
    /// </summary>
    [Flags]
    public enum EMembersCheck
    {
        EMC_UNKNOWN = 0x00,
        EMC_OK = 0x01,
        EMC_NOT_ENOUGH = 0x02,
        EMC_IN_LINE = 0x04,
        EMC_NOT_COPLANAR = 0x08,
        EMC_SOME_NOTCOMPLANAR = 0x10
    }
}
