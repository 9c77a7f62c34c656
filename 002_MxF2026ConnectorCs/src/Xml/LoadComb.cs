/*
 * Describes one load combination for XML: its description, situation number, style number and a
 * string of load cases, all serialized as attributes. The nested enums give names for the integer
 * codes, but the properties hold plain ints, so any number can be stored and no enum check is
 * made.
 */
using Brinofen.StructureDef;

namespace Brinofen.Xml;

public class LoadComb
{
    /// <summary>
    ///   Wind filter.
    /// </summary>
    public enum ELCombWindFilter
    {
        ELCWF_UNDEF                         = 0,
        ELCWF_NEG_UNFAVOURABLE              = (1 << 0),
        ELCWF_POS_FAVOURABLE                = (1 << 1),
        /// <summary>
        /// Both flag bits set, value 3.
        /// </summary>
        ELCWF_FAV_UNFAV                     = (ELCWF_NEG_UNFAVOURABLE | ELCWF_POS_FAVOURABLE),
    }

    /// <summary>
    /// Several names share a value: LCOMB_1ST and PERSISTENT are 1, QUASI_PERM_SHORTTERM and
    /// QUASI_PERM are 6, QUASI_PERM_LONGTERM and SIZE are 12, SIZE_FINAL and INFLUENCELINES_LCASE
    /// are 16, so a stored number cannot tell these apart.
    /// </summary>
    public enum ESituation {
        UNDEF                    = -1,
        LOADSCASE                = 0,
        LCOMB_1ST                = 1,
        PERSISTENT               = 1,
        TRANSIENT                = 2,
        ACCIDENTAL               = 3,
        CHARACTERISTIC           = 4,
        FREQUENT                 = 5,
        QUASI_PERM               = 6,
        CHARACTERISTIC_W1        = 7,
        QC_Pi                    = 8,
        BUCKLING_LEN             = 9,
        MASS                     = 10,
        FREQUENT_W1              = 11,
        SIZE                     = 12,
        QUASI_PERM_SHORTTERM     = 6,
        QUASI_PERM_LONGTERM      = 12,
        QUASI_PERM_CREEP         = 13,
        CHARACTERISTIC_CREEP     = 14,
        FREQUENT_CREEP           = 15,
        SIZE_FINAL               = 16,
        INFLUENCELINES_LCASE     = 16
    };

    public enum EStyle
    {
        Disabled = 0,
        Enabled  = 2
    }

    public enum EUsage
    {
        GeneralUse = (int)EStyle.Enabled
    }

    // attributes
    [System.Xml.Serialization.XmlAttribute]
    public string descr { get; set; }

    /// <summary>
    /// Starts at -1, the value of ESituation.UNDEF.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public int sit { get; set; } = -1;

    [System.Xml.Serialization.XmlAttribute]
    public int st { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public string lcs { get; set; }

    public LoadComb()
    {
    }

    public LoadComb(string strDescr, int nSituation, int nStyle, string sLCases)
    {
        descr = strDescr;
        sit = nSituation;
        st = nStyle;
        lcs = sLCases;
    }
}
