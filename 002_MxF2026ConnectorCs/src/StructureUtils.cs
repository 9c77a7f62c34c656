/*
 * Conversion helpers for structure data. They move spring values between user text and internal
 * text scaled by 1000. They resolve node or member labels, parse placement lists, build
 * load-combination names and classify load types. They also cache the live-load categories and
 * resolve load values that are either numbers or keys of named load calculations.
 */
using System;
using System.Collections.Generic;
using Brinofen;
using Brinofen.Xml;

namespace Brinofen
{
    public static class StructureUtils
    {
        /// <summary>
        /// Filled on the first GetLoadCategories call and kept for the life of the process. Later
        /// calls return it unchanged and ignore their argument.
        /// </summary>
        private static Dictionary<string, int> _loadCategories = null;
        public enum EObjType
        {
            Undef = 0,
            Node = 1,
            Member = 2,
        }

        /// <summary>
        /// "fixed" in any letter case becomes "F", and a number is scaled by 1000, so "2.5" gives
        /// "2500". Any other text becomes "0". SpringValFromInternal is the reverse.
        /// </summary>
        public static string SpringValToInternal(string sValue)
        {
            if (String.Equals(sValue, "fixed", StringComparison.OrdinalIgnoreCase))
                return "F";
            return Utils.TryParseIc(sValue, out double dValue)
                ? Utils.ToStringIc(dValue * 1000.0)
                : "0";
        }

        public static string SpringValFromInternal(string sValue)
        {
            // Only an exact upper-case "F" counts as fixed here, unlike the case-insensitive check
            // on the way in. For example, "2500" gives "2.5", and text that is not a number is
            // returned as is.
            if ("F" == sValue)
                return "Fixed";
            else if (Double.TryParse(sValue, System.Globalization.NumberStyles.Any, 
                System.Globalization.CultureInfo.InvariantCulture, out double dValue))
                return Utils.ToStringIc(dValue / 1000.0);
            else
                return sValue;
        }

        /// <summary>
        /// The number parsed from the label is accepted only if the label starts with the node or
        /// member prefix and an object with that id exists in the structure. Every other case gives
        /// (0, Undef).
        /// </summary>
        public static (int, EObjType) GetNodeMembID(Brinofen.Xml.Structure structure, string sLabel)
        {
            if (!Utils.Parse.Number(sLabel, out int nBase, 0))
                return (0, EObjType.Undef);

            if (sLabel.StartsWith(StructureDef.Labels.Node()))
            {
                if (structure.ListNodes.Find(x => x.id == nBase) != null)
                    return (nBase, EObjType.Node);
            }
            else if (sLabel.StartsWith(StructureDef.Labels.Member()))
            {
                if (structure.ListMembers.Find(x=>x.id == nBase) != null)
                    return (nBase, EObjType.Member);
            }
            return (0, EObjType.Undef);
        }

        /// <summary>
        /// Splits on commas. Each item may be "label:dist", "label(dist)" or just "label", and a
        /// missing or invalid distance becomes "L". For example, "3(0.5),4:h,7" gives (3,"0.5"),
        /// (4,"H") and (7,"L").
        /// </summary>
        public static List<(int id, string val)> ParsePlacementString(string sPlacement)
        {
            List<(int id, string val)> objects = new List<(int id, string val)>();
            void AddObject(string sLabel, string sDist)
            {
                if (!Utils.Parse.Number(sLabel, out int nLabel, 0))
                    return;
                sDist = ParseVerifyDistance(sDist);
                objects.Add(!string.IsNullOrEmpty(sDist)
                    ? (nLabel, sDist)
                    : (nLabel, "L"));
            }
            foreach (string sItem in sPlacement.Split(','))
            {
                int nStart = -1, nEnd = -1;
                bool bError = false;
                for (int n = 0; n < sItem.Length; ++n)
                {
                    if ('(' == sItem[n])
                    {
                        if (-1 == nStart)
                            nStart = n;
                        else
                        {
                            bError = true;
                            break;
                        }
                    }
                    else if (')' == sItem[n])
                    {
                        if (-1 == nEnd)
                            nEnd = n;
                        else
                        {
                            bError = true;
                            break;
                        }
                    }
                }
                // An item with two opening or two closing brackets is dropped.
                if (bError)
                    continue;

                if (-1 == nStart && -1 == nEnd)
                {
                    // Only the first two colon-separated parts are used; anything after a second
                    // colon is ignored.
                    string[] sItems = sItem.Split(':');
                    if (sItems.Length >= 2)
                        AddObject(sItems[0], sItems[1]);
                    else if (Utils.Parse.Number(sItems[0], out int nLabel, 0))
                        objects.Add((nLabel, "L"));
                }
                else if (-1 != nStart && -1 != nEnd && nStart< nEnd)
                {
                    string sLabel = sItem.Substring(0, nStart);
                    string sDist = sItem.Substring(nStart+1, (nEnd- nStart)-1);
                    AddObject(sLabel, sDist);
                }
            }
            return objects;
        }
        /// <summary>
        /// Looks up the situation text. The two wind situations return that text alone. Every other
        /// situation appends the load-case number, so a description of "2" gives the situation text
        /// followed by "2".
        /// </summary>
        public static string FormatLCombName(string sDescr, LoadComb.ESituation nSituation)
        {
            if (!StructureDef.LoadCombinations.mLCombSit2.TryGetValue(nSituation, out string sSituation))
                return string.Empty;  // shouldn't happen

            if (LoadComb.ESituation.CHARACTERISTIC_W1 == nSituation || LoadComb.ESituation.FREQUENT_W1 == nSituation)
                return sSituation;

            if (!Utils.Parse.Number(sDescr, out int nLCaseNum, 0))
            {
                Utils.AssertOnce(false);
                return sSituation;
            }
            return sSituation + nLCaseNum.ToString();
        }

        /// <summary>
        /// A number is rewritten in invariant form. "L", "H", "Q" and "3Q" in any case come back in
        /// canonical upper case. Anything else returns "", which AddObject replaces with "L".
        /// </summary>
        private static string ParseVerifyDistance(string sDist)
        {
            return Utils.TryParseIc(sDist, out double dPos)
                ? Utils.ToStringIc(dPos)
                : 0 == String.Compare("L", sDist, StringComparison.OrdinalIgnoreCase)
                    ? "L"
                    : 0 == String.Compare("H", sDist, StringComparison.OrdinalIgnoreCase)
                        ? "H"
                        : 0 == String.Compare("Q", sDist, StringComparison.OrdinalIgnoreCase)
                            ? "Q"
                            : 0 == String.Compare("3Q", sDist, StringComparison.OrdinalIgnoreCase)
                                ? "3Q"
                                : "";
        }

        /// <summary>
        /// Every type other than N, U and SPRING counts as a member load. SPRING is neither a
        /// member load nor a nodal load.
        /// </summary>
        public static bool IsMemberLoad(Xml.Load.ELoadType loadType)
        {
            return loadType != Xml.Load.ELoadType.LOAD_N
                && loadType != Xml.Load.ELoadType.LOAD_U
                && loadType != Xml.Load.ELoadType.LOAD_SPRING;
        }

        public static bool IsNodalLoad(Xml.Load.ELoadType loadType)
        {
            return loadType == Xml.Load.ELoadType.LOAD_N || loadType == Xml.Load.ELoadType.LOAD_U;
        }

        /// <summary>
        /// When no data is passed, Frame.Create(0) is called before the working data is read. Only
        /// the first load-case type marked as live load contributes categories, after "None" with
        /// id 0. A repeated category name makes Dictionary.Add throw.
        /// </summary>
        public static Dictionary<string, int> GetLoadCategories(string loadCaseData = "")
        {
            if (_loadCategories != null) return _loadCategories;

            _loadCategories = new Dictionary<string, int>();
            _loadCategories.Add("None", 0);

            if (string.IsNullOrEmpty(loadCaseData))
            {
                Brinofen.Frame.Create(0);
                loadCaseData = Brinofen.Frame.GetWorkingData("loadcase-type-category", "");
            }
            var listLoadCases = MxFJsonRoot<LoadCasesDef.Data>.Deserialize<LoadCasesDef>(loadCaseData);
            // Missing or unreadable data leaves the cache holding only "None".
            if (listLoadCases?.output?.lcase_types == null) return _loadCategories;
            foreach (var lcType in listLoadCases.output.lcase_types)
            {
                if (lcType.lctype != (int)LoadCase.ELCaseType.LCTYPE_LIVELOAD)
                    continue;
                foreach (var lcCategory in lcType.element_categories)
                {
                    _loadCategories.Add(lcCategory.name, lcCategory.id);
                }
                break;
            }
            return _loadCategories;
        }
        /// <summary>
        /// Numeric text is rounded and then divided by 1000, so "1234.5678" becomes 1234.568 and
        /// then 1.234568. Any other text is looked up as a LoadCalc key, and a leading "-" negates
        /// the value found. Calculated values are rounded but not scaled, and a key that matches
        /// nothing gives 0.
        /// </summary>
        public static double ParseLoadValue(string sLoadVal, List<LoadCalc> lcalcs, int nPrecision = 3)
        {

            if (Utils.TryParseIc(sLoadVal, out double dValue))
                return Math.Round(dValue, nPrecision) / 1000.0;

            bool bNegate = false;
            LoadCalc lcalc = lcalcs.Find(x => x.key == sLoadVal);
            if (lcalc == null)
            {
                bNegate = !string.IsNullOrEmpty(sLoadVal) && ('-' == sLoadVal[0]);
                if (bNegate)
                {
                    string sValue = sLoadVal.Substring(1);
                    lcalc = lcalcs.Find(x => x.key == sValue);
                }
            }
            return lcalc != null
                ? Math.Round(bNegate ? -lcalc.val : lcalc.val, nPrecision)
                : 0;
        }
    }
}
