/*
 * Turns a results XML document into a ResultsData object. ParseResultsXML moves one shared
 * XmlReader to the "results" element and hands each known child section to its own parser. Each
 * parser treats consecutive start elements as rows and stops at the section's end tag, leaving the
 * reader there for the caller. Every row is grouped by member, node or support id. Its LC and Sit
 * attributes become a load-case or combination name through GetLCaseCombName, and its numbers are
 * rounded to the per-column precision in ResultsDef.
 */
using System;
using System.IO;
using System.Xml;
using Brinofen;
using System.Linq;
using System.Collections.Generic;
using Brinofen.Xml;
using Brinofen.StructureDef;

namespace Brinofen
{
    public static class MxFResParseUtils
    {
        /// <summary>
        /// A Sit attribute of 0 or one that does not parse gives a plain load-case label for the LC
        /// number. Any other value is cast to a situation and passed with LC to FormatLCombName.
        /// For example, LC "3" with Sit "0" or no Sit at all goes to Labels.LoadCase(3).
        /// </summary>
        private static string GetLCaseCombName(string sLc, string sSituation)
        {
            // TryParse sets the value to 0 on failure, so a missing or non-numeric Sit takes the
            // load-case branch.
            int nSituation; Int32.TryParse(sSituation, out nSituation);
            if (nSituation == 0) // situation not defined
            {
                Utils.Parse.Number(sLc, out int nLcase, 0);
                return StructureDef.Labels.LoadCase(nLcase);
            }
            return StructureUtils.FormatLCombName(sLc, (LoadComb.ESituation)nSituation);
        }

        /// <summary>
        /// Expects each row to carry Member, NodeBegin, NodeEnd, LC, Sit, TC and six force
        /// components each for the Begin and End positions. The first valid row for a member
        /// creates its entry and fixes its node ids. Later rows for that member only add load-case
        /// results.
        /// </summary>
        public static bool ParseNodalForces(XmlReader xml, out NodalForces results, out HashSet<string> lcases)
        {
            results = new NodalForces(); lcases = new HashSet<string>();

            // Reads from whatever element the reader currently sits on. The attribute names are
            // the component plus the suffix, for example "Nx" + "Begin" gives "NxBegin". Slots 0
            // to 5 are filled in the order Nx, Vy, Vz, Mx, My, Mz, then rounded with the matching
            // ResultsDef.NodalForces precision.
            void FReadResults(string sSuffix, double[] forces)
            {
                Utils.TryParseIc(xml["Nx" + sSuffix], out forces[0]);
                Utils.TryParseIc(xml["Vy" + sSuffix], out forces[1]);
                Utils.TryParseIc(xml["Vz" + sSuffix], out forces[2]);
                Utils.TryParseIc(xml["Mx" + sSuffix], out forces[3]);
                Utils.TryParseIc(xml["My" + sSuffix], out forces[4]);
                Utils.TryParseIc(xml["Mz" + sSuffix], out forces[5]);
                for (int i = 0; i < 6; ++i) forces[i] = Math.Round(forces[i], (int)ResultsDef.NodalForces[i].Prec);
            }

            // Read moves to the next node, and IsStartElement is false on the section's end tag,
            // which ends the loop. The reader is left on that end tag for ParseResultsXML to step
            // past.
            while (xml.Read() && xml.IsStartElement())
            {
                // A row without a numeric Member id is consumed but otherwise ignored.
                if (Utils.Parse.Number(xml["Member"], out long nMembID))
                {
                    if (!results.TryGetValue(nMembID, out NodalForces.Member elem))
                    {
                        elem = new NodalForces.Member();
                        if (!Utils.Parse.Number(xml["NodeBegin"], out elem.BegNodeID) ||
                            !Utils.Parse.Number(xml["NodeEnd"], out elem.EndNodeID))
                        {
                            // The member is not added when its node ids fail to parse, so a later
                            // row for the same member can still create it.
                            continue; // invalid data - ignore it
                        }
                        results.Add(nMembID, elem);
                    }
                    // lcases is a set, so a load-case name repeated across members or rows is kept
                    // once.
                    string sLcComb = GetLCaseCombName(xml["LC"], xml["Sit"]);
                    lcases.Add(sLcComb);
                    NodalForces.LcResults lcRes = new NodalForces.LcResults()
                    {
                        LCase = sLcComb,
                        Tc = xml["TC"]
                    };
                    FReadResults("Begin", lcRes.ForcesBeg);
                    FReadResults("End", lcRes.ForcesEnd);
                    elem.LcRes.Add(lcRes);
                }
            }
            // Reports success only if at least one row was stored. ParseResultsXML discards this
            // value.
            return results.Count > 0 && lcases.Count > 0;
        }

        /// <summary>
        /// Groups rows by member id and then by the trimmed Field name. Each row adds one set of
        /// load-case results to its field, stored as invariant-culture strings rather than numbers.
        /// </summary>
        public static bool ParseMemberForces(XmlReader xml, out MemberForces results, out HashSet<string> lcases)
        {
            results = new MemberForces(); lcases = new HashSet<string>();
            // The position format string is built once and reused for every row's PosBegin and
            // PosEnd.
            string sMemberPosFrm = "{0:" + ResultsUtils.NumberFormat(3) + "}";
            // A scratch buffer reused for every row. Each TryParseIc call must assign its out
            // argument, so the slots read below never keep a value from an earlier row.
            double[] values = new double[(int)ResultsDef.EMemberForce.Count];

            while (xml.Read() && xml.IsStartElement())
            {
                if (Utils.Parse.Number(xml["Member"], out long nMembID))
                {
                    MemberForces.Member elem = Utils.GetOrCreate(results, nMembID);
                    string sField = xml["Field"]?.Trim();
                    MemberForces.Field field = Utils.GetOrCreate(elem.Fields, sField);
                    Utils.TryParseIc(xml["PosBegin"], out double dPosBegin);
                    Utils.TryParseIc(xml["PosEnd"], out double dPosEnd);
                    // Positions are overwritten by every row of the field, so the last row read
                    // decides PosBeg and PosEnd.
                    field.PosBeg = string.Format(sMemberPosFrm, dPosBegin);
                    field.PosEnd = string.Format(sMemberPosFrm, dPosEnd);
                    string sLcComb = GetLCaseCombName(xml["LC"], xml["Sit"]);
                    lcases.Add(sLcComb);
                    MemberForces.LcResults lcRes = new MemberForces.LcResults()
                    {
                        LCase = sLcComb
                    };
                    Utils.TryParseIc(xml["Myb"], out values[(int)ResultsDef.EMemberForce.MyB]);
                    Utils.TryParseIc(xml["Mymax"], out values[(int)ResultsDef.EMemberForce.MyMax]);
                    Utils.TryParseIc(xml["xMymax"], out values[(int)ResultsDef.EMemberForce.X_MyMax]);
                    Utils.TryParseIc(xml["Mye"], out values[(int)ResultsDef.EMemberForce.MyE]);
                    Utils.TryParseIc(xml["xMy0A"], out values[(int)ResultsDef.EMemberForce.X_My0A]);
                    Utils.TryParseIc(xml["xMy0B"], out values[(int)ResultsDef.EMemberForce.X_My0B]);
                    Utils.TryParseIc(xml["Mzb"], out values[(int)ResultsDef.EMemberForce.MzB]);
                    Utils.TryParseIc(xml["Mzmax"], out values[(int)ResultsDef.EMemberForce.MzMax]);
                    Utils.TryParseIc(xml["xMzmax"], out values[(int)ResultsDef.EMemberForce.X_MzMax]);
                    Utils.TryParseIc(xml["Mze"], out values[(int)ResultsDef.EMemberForce.MzE]);
                    Utils.TryParseIc(xml["xMz0A"], out values[(int)ResultsDef.EMemberForce.X_Mz0A]);
                    Utils.TryParseIc(xml["xMz0B"], out values[(int)ResultsDef.EMemberForce.X_Mz0B]);
                    Utils.TryParseIc(xml["Nmax"], out values[(int)ResultsDef.EMemberForce.NxMax]);
                    Utils.TryParseIc(xml["Vyb"], out values[(int)ResultsDef.EMemberForce.VyB]);
                    Utils.TryParseIc(xml["VyMax"], out values[(int)ResultsDef.EMemberForce.VyMax]);
                    Utils.TryParseIc(xml["Vye"], out values[(int)ResultsDef.EMemberForce.VyE]);
                    Utils.TryParseIc(xml["Vzb"], out values[(int)ResultsDef.EMemberForce.VzB]);
                    Utils.TryParseIc(xml["VzMax"], out values[(int)ResultsDef.EMemberForce.VzMax]);
                    Utils.TryParseIc(xml["Vze"], out values[(int)ResultsDef.EMemberForce.VzE]);
                    Utils.TryParseIc(xml["Mxb"], out values[(int)ResultsDef.EMemberForce.MxB]);
                    Utils.TryParseIc(xml["Mxe"], out values[(int)ResultsDef.EMemberForce.MxE]);
                    // Each value is rounded to its column precision from ResultsDef.MemberForces
                    // and then turned into text.
                    for (int i = 0; i < (int)ResultsDef.EMemberForce.Count; ++i)
                        lcRes.Forces[i] = Utils.ToStringIc(Math.Round(values[i], (int)ResultsDef.MemberForces[i].Prec));
                    // TC is copied raw after the loop, so its slot holds the attribute text and
                    // not a formatted number.
                    lcRes.Forces[(int)ResultsDef.EMemberForce.TC] = xml["TC"];
                    field.LcRes.Add(lcRes);
                }
            }
            return results.Count > 0 && lcases.Count > 0;
        }

        /// <summary>
        /// Groups rows by Node id. Each row adds six values read from X, Y, Z, RX, RY and RZ, each
        /// rounded with the matching ResultsDef.NodalDispl precision. Unlike ParseNodalForces,
        /// nothing beyond the id is checked before a node entry is created.
        /// </summary>
        public static bool ParseNodalDisplacements(XmlReader xml, out NodalDispl results, out HashSet<string> lcases)
        {
            results = new NodalDispl(); lcases = new HashSet<string>();
            while (xml.Read() && xml.IsStartElement())
            {
                if (Utils.Parse.Number(xml["Node"], out long nNodeID))
                {
                    NodalDispl.Node elem = Utils.GetOrCreate(results, nNodeID);
                    string sLcComb = GetLCaseCombName(xml["LC"], xml["Sit"]);
                    lcases.Add(sLcComb);
                    NodalDispl.LcResults lcRes = new NodalDispl.LcResults()
                    {
                        LCase = sLcComb
                    };
                    Utils.TryParseIc(xml["X"], out lcRes.Displ[0]);
                    Utils.TryParseIc(xml["Y"], out lcRes.Displ[1]);
                    Utils.TryParseIc(xml["Z"], out lcRes.Displ[2]);
                    Utils.TryParseIc(xml["RX"], out lcRes.Displ[3]);
                    Utils.TryParseIc(xml["RY"], out lcRes.Displ[4]);
                    Utils.TryParseIc(xml["RZ"], out lcRes.Displ[5]);
                    for (int i = 0; i < 6; ++i) lcRes.Displ[i] = Math.Round(lcRes.Displ[i], (int)ResultsDef.NodalDispl[i].Prec);
                    elem.LcRes.Add(lcRes);
                }
            }
            return results.Count > 0 && lcases.Count > 0;
        }

        /// <summary>
        /// Uses the same member-then-field grouping and position handling as ParseMemberForces, but
        /// stores fourteen numbers per row. Slots 0 to 7 hold the Z and then the Y deflection and
        /// displacement values, each preceded by its distance. Slots 8 to 13 hold the field's begin
        /// and end coordinates.
        /// </summary>
        public static bool ParseMemberDeflections(XmlReader xml, out MemberDefl results, out HashSet<string> lcases)
        {
            results = new MemberDefl(); lcases = new HashSet<string>();
            string sMemberPosFrm = "{0:" + ResultsUtils.NumberFormat(3) + "}";
            while (xml.Read() && xml.IsStartElement())
            {
                if (Utils.Parse.Number(xml["Member"], out long nMembID))
                {
                    MemberDefl.Member elem = Utils.GetOrCreate(results, nMembID);
                    string sField = xml["Field"]?.Trim();
                    MemberDefl.Field field = Utils.GetOrCreate(elem.Fields, sField);
                    Utils.TryParseIc(xml["PosBegin"], out double dPosBegin);
                    Utils.TryParseIc(xml["PosEnd"], out double dPosEnd);
                    field.PosBeg = string.Format(sMemberPosFrm, dPosBegin);
                    field.PosEnd = string.Format(sMemberPosFrm, dPosEnd);
                    string sLcComb = GetLCaseCombName(xml["LC"], xml["Sit"]);
                    lcases.Add(sLcComb);
                    MemberDefl.LcResults lcRes = new MemberDefl.LcResults()
                    {
                        LCase = sLcComb
                    };
                    Utils.TryParseIc(xml["DeflZDist"], out lcRes.Defls[0]);
                    Utils.TryParseIc(xml["DeflZ"], out lcRes.Defls[1]);
                    Utils.TryParseIc(xml["DisplZDist"], out lcRes.Defls[2]);
                    Utils.TryParseIc(xml["DisplZ"], out lcRes.Defls[3]);
                    Utils.TryParseIc(xml["DeflYDist"], out lcRes.Defls[4]);
                    Utils.TryParseIc(xml["DeflY"], out lcRes.Defls[5]);
                    Utils.TryParseIc(xml["DisplYDist"], out lcRes.Defls[6]);
                    Utils.TryParseIc(xml["DisplY"], out lcRes.Defls[7]);
                    Utils.TryParseIc(xml["FieldBeginX"], out lcRes.Defls[8]);
                    Utils.TryParseIc(xml["FieldBeginY"], out lcRes.Defls[9]);
                    Utils.TryParseIc(xml["FieldBeginZ"], out lcRes.Defls[10]);
                    Utils.TryParseIc(xml["FieldEndX"], out lcRes.Defls[11]);
                    Utils.TryParseIc(xml["FieldEndY"], out lcRes.Defls[12]);
                    Utils.TryParseIc(xml["FieldEndZ"], out lcRes.Defls[13]);
                    // Every slot is rounded in place with the precision at the same index of
                    // ResultsDef.MemberDefl.
                    for (int i = 0; i < 14; ++i) lcRes.Defls[i] = Math.Round(lcRes.Defls[i], (int)ResultsDef.MemberDefl[i].Prec);
                    field.LcRes.Add(lcRes);
                }
            }
            return results.Count > 0 && lcases.Count > 0;
        }

        /// <summary>
        /// Needs the structure's support list, because each result entry is built from a matching
        /// Support definition. Rows naming a support id that is not in the list are skipped.
        /// </summary>
        public static bool ParseSuppReactions(XmlReader xml, ulong nPrjStyle, List<Support> supps, out SuppReactions results, out HashSet<string> lcases)
        {
            results = new SuppReactions(); lcases = new HashSet<string>();
            // For example, a style of 0x20 gives 0x20 & 0x20 = 32 > 0, so reactions are keyed to
            // nodes. A style of 0x1F clears that bit and selects members.
            bool b3D = (nPrjStyle & (1UL << 5)) > 0; // kDefaultCoordSystem3d
            results.EType = b3D ? SuppReactions.EObjType.Node : SuppReactions.EObjType.Member;
            while (xml.Read() && xml.IsStartElement())
            {
                if (Utils.Parse.Number(xml["Support"], out long nSupp))
                {
                    if (!results.TryGetValue(nSupp, out SuppReactions.Support elem))
                    {
                        // A linear search, done only for the first row of each support id.
                        Support suppDef = supps.Find(x => x.nID == nSupp);
                        if (suppDef == null) continue;
                        elem = new SuppReactions.Support(suppDef);
                        // The position comes from the first row of the support, rounded to 3
                        // decimals. Later rows for that support do not change it.
                        Utils.TryParseIc(xml["Position"], out elem.Position); elem.Position = Math.Round(elem.Position, 3);
                        results.Add(nSupp, elem);
                    }
                    string sLcComb = GetLCaseCombName(xml["LC"], xml["Sit"]);
                    lcases.Add(sLcComb);
                    SuppReactions.LcResults lcRes = new SuppReactions.LcResults()
                    {
                        LCase = sLcComb
                    };
                    Utils.TryParseIc(xml["X"], out lcRes.Reactions[0]);
                    Utils.TryParseIc(xml["Y"], out lcRes.Reactions[1]);
                    Utils.TryParseIc(xml["Z"], out lcRes.Reactions[2]);
                    Utils.TryParseIc(xml["Mx"], out lcRes.Reactions[3]);
                    Utils.TryParseIc(xml["My"], out lcRes.Reactions[4]);
                    Utils.TryParseIc(xml["Mz"], out lcRes.Reactions[5]);
                    // The six reaction slots, X, Y, Z, Mx, My, Mz, are each rounded with the
                    // matching ResultsDef.SuppReactions precision.
                    for (int i = 0; i < 6; ++i) lcRes.Reactions[i] = Math.Round(lcRes.Reactions[i], (int)ResultsDef.SuppReactions[i].Prec);
                    elem.LcRes.Add(lcRes);
                }
            }
            return results.Count > 0 && lcases.Count > 0;
        }

        /// <summary>
        /// Returns false only for null or empty input. In every other case it returns true, even if
        /// no section was recognised or a section parser found nothing.
        /// </summary>
        public static bool ParseResultsXML(string sXML, Brinofen.Xml.Structure structure, ulong nProjStyle, out ResultsData results)
        {
            results = new ResultsData();
            if (string.IsNullOrEmpty(sXML)) return false;

            var stringReader = new StringReader(sXML);

            XmlReaderSettings settings = new XmlReaderSettings
            {
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = true
            };
            XmlReader xml = XmlReader.Create(stringReader, settings);

            // If no "results" element exists, the reader ends at end of file, the Read below
            // returns false, and an empty ResultsData is returned with true.
            xml.ReadToFollowing("results");
            bool bRead = xml.Read();
            while (bRead)
            {
                // Each section parser starts with its own Read, which steps from the section start
                // tag into its first row.
                if (xml.IsStartElement())
                {
                    switch (xml.Name)
                    {
                        case "NodalForces":
                            // Each parser assigns a new container to its out argument. A section
                            // name that appears twice therefore replaces the results of the
                            // earlier one.
                            ParseNodalForces(xml, out results.NodalForces, out _); break;
                        case "MemberForces":
                            ParseMemberForces(xml, out results.MemberForces, out _); break;
                        case "SupportReactions":
                            ParseSuppReactions(xml, nProjStyle, structure.ListSupports, out results.SuppReactions, out _); break;
                        case "NodalDisplacements":
                            ParseNodalDisplacements(xml, out results.NodalDispl, out _); break;
                        case "Deflections":
                            ParseMemberDeflections(xml, out results.MemberDefl, out _); break;
                        // Skip already moves past the whole unknown section, so continue bypasses
                        // the Read below, which would otherwise skip the next sibling.
                        default:
                            xml.Skip(); continue;
                    }
                }
                bRead = xml.Read();
            }

            return true;
        }
    }
}
