/*
 * Turns user filter strings into load-case numbers, combination names and "select all" flags, then
 * tests result entries against them. Group 0 entries are load cases matched by number; all others
 * are combinations matched by name or label.
 */
using Brinofen;
using static Brinofen.Utils.Parse;
using System.Collections.Generic;
using System.Linq;
using static Brinofen.MxFResultsJson;

namespace MxFGrasshopper
{
    internal class LoadCasesFilter
    {
        private readonly bool _allLoadCases;
        private readonly bool _allLoadCombs;
        private readonly HashSet<int> _filterLoadCases = new HashSet<int>();
        private readonly HashSet<string> _filterLoadCombs = new HashSet<string>();

        /// <summary>
        /// An entry whose Label is LC or B.G. adds its Number, or selects all cases when Number
        /// fails. A bare integer adds that case, and a bare prefix selects all cases. Null or empty
        /// entries are counted, and anything else becomes a combination name.
        /// </summary>
        public LoadCasesFilter(List<string> lcFilter)
        {
            var legacyPrefixes = new[] {"LC", "B.G."};
            int invalidN = 0;
            foreach (var lc in lcFilter)
            {
                //add LCx/B.G.x to _filterLoadCases
                if (Label(lc, out var legacyLabel) && legacyPrefixes.Contains(legacyLabel))
                {
                    if (Number(lc, out int lcNumber))
                    {
                        _filterLoadCases.Add(lcNumber);
                    }
                    else
                    {
                        _allLoadCases = true;
                    }
                }
                // add x to _filterLoadCases
                else if (int.TryParse(lc, out int lcNumber))
                {
                    _filterLoadCases.Add(lcNumber);
                }
                else if (legacyPrefixes.Contains(lc))
                {
                    _allLoadCases = true;
                }
                else if (string.IsNullOrEmpty(lc))
                {
                    invalidN++;
                }
                else //add x + alias to _filterLoadCombs
                {
                    _filterLoadCombs.Add(lc);
                }
            }

            // If every entry was null or empty, nothing is filtered out. This includes an empty
            // list, where both counts are 0.
            if (lcFilter.Count == invalidN)//filter by default
            {
                _allLoadCombs = _allLoadCases = true;
            }
        }

        public bool PassesFilter(Lc lc)
        {
            if (lc.group == 0)
            {
                if (_allLoadCases)
                {
                    return true;
                }

                Number(lc.name, out int lcNum);
                return _filterLoadCases.Contains(lcNum);
            }

            if (_allLoadCombs)
            {
                return true;
            }

            // A combination passes when its full name is listed, or when the Label parsed from its
            // name is.
            return _filterLoadCombs.Contains(lc.name) || //filter by x
                   (Label(lc.name, out var label) && _filterLoadCombs.Contains(label)); //filter by the label of x
        }
    }

    internal static class GhResultsUtils
    {
        /// <summary>
        /// Combinations keep their name, while load cases show only the number parsed from their
        /// name.
        /// </summary>
        public static string GetLcName(this Lc lc)
        {
            if (lc.group != 0)
            {
                return lc.name;
            }

            Number(lc.name, out int number);
            return number.ToString();
        }
    }
}
