/*
 * Describes where something sits along a structural base, with a style bit mask, base ids and a
 * position for both the begin and the end. Decode reads pipe-separated text with 3, 5, 6 or 8
 * fields, and Encode always writes the 8-field form, so encoded text reads back the same.
 * Positions can be numbers or the keywords L, H, Q and 3Q. ParsePosString turns text into a
 * position and style, and GetPosString turns them back into text.
 */
using System;
using Brinofen.StructureDef;

namespace Brinofen.Xml;

/// <summary>
/// Structure section position.
/// </summary>
public class Placement
{
    /// <summary>
    /// Placement / release style
    /// </summary>
    [Flags]
    public enum EStyle
    {
        /// <summary>
        /// No structure reference.
        /// </summary>
        ES_NONE        = 0,

        /// <summary>
        /// Structure base is a node.
        /// </summary>
        ES_NODE        = (1 << 0),

        /// <summary>
        /// Structure base is a member.
        /// </summary>
        ES_MEMBER      = (1 << 1),

        /// <summary>
        /// Structure base is a gen / FE region.
        /// </summary>
        ES_FEM_REGION  = (1 << 2),

        /// <summary>
        /// Base and the base 2 set to zero, position numbers are 0 to 1 positive only.
        /// </summary>
        ES_SELF_CONTAINED = (1 << 3),

        /// <summary>
        /// Position string type.
        /// </summary>
        ES_LENGTH = (1 << 12),
        /// <summary>
        /// ES_LENGTH to ES_3QUARTERS are the bits 4096, 8192, 16384 and 32768, which together form
        /// ES_RELPOS_FULL; with a member base, ES_MEMBER_LENGTH is 2 | 4096 = 4098.
        /// </summary>
        ES_HALF = (1 << 13),
        ES_QUARTER = (1 << 14),
        ES_3QUARTERS = (1 << 15),
        ES_MEMBER_LENGTH = ES_MEMBER | ES_LENGTH,

        /// <summary>
        ///   Mask for getting position.
        /// </summary>
        ES_RELPOS_FULL                      = (ES_LENGTH
                                            | ES_HALF
                                            | ES_QUARTER
                                            | ES_3QUARTERS
                                              ),
        /// <summary>
        /// Mask for getting position num relative to true start.
        /// </summary>
        ES_HAS_POS   = (ES_SELF_CONTAINED | ES_FEM_REGION | ES_MEMBER),

        ES_BASES_FULL  = (ES_NODE | ES_HAS_POS),
        ES_MEMBER_FULL = (ES_RELPOS_FULL | ES_MEMBER),
        ES_NODE_FULL   = ES_NODE,
        ES_FEM_REGION_FULL   = (ES_RELPOS_FULL | ES_FEM_REGION),
        ES_SELF_CONTAINED_FULL = (ES_SELF_CONTAINED | ES_RELPOS_FULL)
    };

    // Common constants. (strings)
    public const string MEMBER_LENGTH             = "L";
    public const string MEMBER_HALF               = "H";
    public const string MEMBER_QUARTER            = "Q";
    public const string MEMBER_3QUARTERS          = "3Q";

    // Common constants. (values)

    public int nStyle = (int)EStyle.ES_NONE;
    public int nBase = 0;
    /// <summary>
    /// The second base ids come only from the 8-field form; shorter forms reset them to 0.
    /// </summary>
    public int nBase2 = 0;
    public int nBaseEnd = 0;
    public int nBaseEnd2 = 0;
    public int nStyleEnd = (int)EStyle.ES_NONE;
    private double dPosBeg = 0F;
    private double dPosEnd = 0F;

    // ------------------------------------------------------------------------

    public Placement()
    {
    }

    public bool Decode(string sEncoded)
    {
        bool bReturn = true;
        string[] strVals = sEncoded.Split('|');
        switch(strVals.Length)
        {
        // Three fields describe one point, and the end copies the begin style, base and position.
        case 3:
            // Each parse failure clears bReturn, but the remaining fields are still read, so a
            // false result can leave the object partly updated.
            bReturn &= int.TryParse(strVals[0], out nStyle);
            bReturn &= int.TryParse(strVals[1], out nBase);
            bReturn &= Utils.TryParseIc(strVals[2], out dPosBeg);
            nBase2 = 0;
            nStyleEnd = nStyle;
            nBaseEnd = nBase;
            dPosEnd = dPosBeg;
            nBaseEnd2 = nBase2;
            break;
        // Five fields add an end style and position, while the end reuses the begin base.
        case 5:
            bReturn &= int.TryParse(strVals[0], out nStyle);
            bReturn &= int.TryParse(strVals[1], out nBase);
            bReturn &= Utils.TryParseIc(strVals[2], out dPosBeg);
            nBase2 = 0;
            bReturn &= int.TryParse(strVals[3], out nStyleEnd);
            nBaseEnd = nBase;
            bReturn &= Utils.TryParseIc(strVals[4], out dPosEnd);
            nBaseEnd2 = 0;
            break;
        case 6:
            bReturn &= int.TryParse(strVals[0], out nStyle);
            bReturn &= int.TryParse(strVals[1], out nBase);
            bReturn &= Utils.TryParseIc(strVals[2], out dPosBeg);
            nBase2 = 0;
            bReturn &= int.TryParse(strVals[3], out nStyleEnd);
            bReturn &= int.TryParse(strVals[4], out nBaseEnd);
            bReturn &= Utils.TryParseIc(strVals[5], out dPosEnd);
            nBaseEnd2 = 0;
            break;
        // Eight fields are the full form that Encode writes.
        case 8:
            bReturn &= int.TryParse(strVals[0], out nStyle);
            bReturn &= int.TryParse(strVals[1], out nBase);
            bReturn &= Utils.TryParseIc(strVals[2], out dPosBeg);
            bReturn &= int.TryParse(strVals[3], out nBase2);
            bReturn &= int.TryParse(strVals[4], out nStyleEnd);
            bReturn &= int.TryParse(strVals[5], out nBaseEnd);
            bReturn &= Utils.TryParseIc(strVals[6], out dPosEnd);
            bReturn &= int.TryParse(strVals[7], out nBaseEnd2);
            break;
        // Any other field count returns false and leaves every field unchanged. This includes the
        // single field produced by text without a pipe.
        default:
            bReturn = false;
            break;
        }
        return bReturn;
    }

    public string Encode()
    {
        string strPosBeg = Utils.ToStringIc(dPosBeg);
        string strPosEnd = Utils.ToStringIc(dPosEnd);
        return $"{nStyle}|{nBase}|{strPosBeg}|{nBase2}|{nStyleEnd}|{nBaseEnd}|{strPosEnd}|{nBaseEnd2}";
    }

    public Placement Clone()
    {
        // All fields are ints or doubles, so the shallow copy shares no state with the original.
        return (Placement)MemberwiseClone();
    }

    private string GetPosString(int style, double pos, int roundDigits)
    {
        // Keyword bits win over the numeric position and are checked in this order. With none set,
        // pos 0.12345 and roundDigits 2 give "0.12".
        if ((style & (int)EStyle.ES_LENGTH      ) > 0 ) return MEMBER_LENGTH;
        if ((style & (int)EStyle.ES_HALF        ) > 0 ) return MEMBER_HALF;
        if ((style & (int)EStyle.ES_QUARTER     ) > 0 ) return MEMBER_QUARTER;
        if ((style & (int)EStyle.ES_3QUARTERS   ) > 0 ) return MEMBER_3QUARTERS;
        return Utils.ToStringIc(Math.Round(pos, roundDigits));
    }

    public void SetPosByString(string posBeginStr, string posEndStr)
    {
        ParsePosString(posBeginStr, ref dPosBeg, ref nStyle);
        ParsePosString(posEndStr, ref dPosEnd, ref nStyleEnd);
    }

    public string GetPosBeginStr(int roundDigits)
    {
        return GetPosString(nStyle, dPosBeg, roundDigits);
    }

    public string GetPosEndStr(int roundDigits)
    {
        return GetPosString(nStyleEnd, dPosEnd, roundDigits);
    }

    /// <summary>
    /// Begin and end share the same base, and the second bases are untouched.
    /// </summary>
    public void SetBase(int baseId)
    {
        nBase = baseId;
        nBaseEnd = baseId;
    }

    internal static void ParsePosString(string posStr, ref double dPos, ref int style)
    {
        // A numeric string clears only the keyword bits and keeps the base bits, so style 4098
        // with "0.5" becomes 2.
        if (Utils.TryParseIc(posStr, out dPos))
            style &= ~(int)EStyle.ES_RELPOS_FULL;
        else
        {
            dPos = 0;
            // Matching ignores case, so "3q" selects 3Q. A keyword replaces the whole style with
            // ES_MEMBER plus that bit, and unknown text keeps the old style with position 0.
            switch (posStr.ToUpperInvariant())
            {
            case MEMBER_LENGTH:
                style = (int)EStyle.ES_MEMBER_LENGTH;
                break;
            case MEMBER_HALF:
                style = (int)(EStyle.ES_MEMBER | EStyle.ES_HALF);
                break;
            case MEMBER_QUARTER:
                style = (int)(EStyle.ES_MEMBER | EStyle.ES_QUARTER);
                break;
            case MEMBER_3QUARTERS:
                style = (int)(EStyle.ES_MEMBER | EStyle.ES_3QUARTERS);
                break;
            }
        }
    }
}
