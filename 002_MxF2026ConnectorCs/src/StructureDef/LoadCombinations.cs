/*
 * Maps short load-combination situation labels to ESituation values, ignoring case, and derives
 * the reverse map from them, so each situation gives back its label as written here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Brinofen.Xml.LoadComb;

namespace Brinofen.StructureDef
{
    public static class LoadCombinations
	{
        /// <summary>
        /// "Ch.C.(w1)" and "Ch.C." are separate whole keys, so the (w1) forms reach their own
        /// values and never match a prefix.
        /// </summary>
        public static readonly Dictionary<string, ESituation> mLCombSit = new Dictionary<string, ESituation>( StringComparer.OrdinalIgnoreCase )
        {
            { "Pe.C.", ESituation.LCOMB_1ST },
            { "Ac.C.", ESituation.ACCIDENTAL },
            { "Ch.C.(w1)", ESituation.CHARACTERISTIC_W1 },
            { "Ch.C.", ESituation.CHARACTERISTIC },
            { "Fr.C.(w1)", ESituation.FREQUENT_W1 },
            { "Fr.C.", ESituation.FREQUENT },
            { "Qu.C.", ESituation.QUASI_PERM },
            { "Bu.C.", ESituation.BUCKLING_LEN },
            { "Ma.C.", ESituation.MASS }
        };

        public static readonly Dictionary<ESituation, string> mLCombSit2 = mLCombSit.ToDictionary( x => x.Value, x => x.Key );
    }
}
