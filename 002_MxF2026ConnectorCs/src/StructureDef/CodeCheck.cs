/*
 * Turns code-check type names into ECodecheckType values and holds the string keys under which
 * steel and timber check results are named. The three ccType constants serve both as the public
 * names and as the dictionary keys, so they always agree.
 */
using System;
using System.Collections.Generic;

namespace Brinofen.StructureDef
{
    public static class CodeCheck
    {
        public const string ccTypeMax = "Max";
        public const string ccTypeSteel = "Steel";
        public const string ccTypeTimber = "Timber";

        /// <summary>
        /// Lookup ignores case ordinally, so "steel" or "MAX" also match; an unlisted name makes
        /// the indexer throw KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static readonly Dictionary<string, CodecheckDef.ECodecheckType> mCodeCheckType =
            new Dictionary<string, CodecheckDef.ECodecheckType>( StringComparer.OrdinalIgnoreCase )
        {
            { ccTypeMax, CodecheckDef.ECodecheckType.MaxOfAll },
            { ccTypeSteel, CodecheckDef.ECodecheckType.Steel },
            { ccTypeTimber, CodecheckDef.ECodecheckType.Timber }
        };

        /// <summary>
        /// Has all six Timber key strings with identical text, plus "Buck" and "Fire".
        /// </summary>
        public static class Steel
        {
            public const string ucCross = "Cross";
            public const string ucLatB = "LatB";
            public const string ucBuckling = "Buck";
            public const string ucStability = "Stab";
            public const string ucDeflWmax = "DeflWMax";
            /// <summary>
            /// Holds the same string as Timber.ucDeflW23, although the member names differ.
            /// </summary>
            public const string ucDeflW2W3 = "DeflW23";
            public const string ucFire = "Fire";
            public const string ucMax = "MaxUC";
        }

        public static class Timber
        {
            public const string ucCross = "Cross";
            public const string ucLatB = "LatB";
            public const string ucStability = "Stab";
            public const string ucDeflWMax = "DeflWMax";
            public const string ucDeflW23 = "DeflW23";
            public const string ucMax = "MaxUC";
        }
    }
}
