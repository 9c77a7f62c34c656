// Stand-in for the MatrixFrame kernel bridge (Brinofen.Frame) and the kernel's project types: the kernel, its
// dialogs and its dongle are the maker's and not to be had here. It holds one model, calculates every member as a
// simply supported span under its own Z loads, and exports the results in the kernel's JSON shape.
// The dongle is the licence: DongleIsModule always refuses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Brinofen.Xml;
using static Brinofen.MxFResultsJson;

namespace Brinofen
{
    public enum EMxPackageType
    {
        MX_SPACE_PACKAGE = 0,
        MX_PLANE_PACKAGE = 1,
        MX_GRILLAGE_PACKAGE = 2,
        MX_BEAM_PACKAGE = 3,
        MX_TRUSS_PACKAGE = 4,
        MX_SPACE_TRUSS_PACKAGE = 5,
        MX_DOUBLE_BEAM_PACKAGE = 6,
        MX_DOUBLE_PLANE_PACKAGE = 7,
        MX_DOUBLE_GRILLAGE_PACKAGE = 8,
        PT_3DFRAME = MX_SPACE_PACKAGE,
        PT_2DFRAME = MX_PLANE_PACKAGE,
        PT_GRILLAGE = MX_GRILLAGE_PACKAGE,
        PT_1DBEAM = MX_BEAM_PACKAGE,
        PT_2DTRUSS = MX_TRUSS_PACKAGE,
        PT_3DTRUSS = MX_SPACE_TRUSS_PACKAGE,
        PT_2DPLATE = 9,
        PT_2DWALL = 10,
        PT_3DFULL = 11,
        ePackageSteel = MX_PLANE_PACKAGE,
        eArcFabric = MX_SPACE_PACKAGE,
    }

    public static class Frame
    {
        [Flags]
        public enum ETables
        {
            EfNodalForces = 1 << 0,
            EfMemberForces = 1 << 1,
            EfNodalDisplacements = 1 << 2,
            EfMemberDeflections = 1 << 3,
            EfSupportReactions = 1 << 4,
            EfSteelCheck = 1 << 5,
            EfTimberCheck = 1 << 6,
            EfRebars = 1 << 7,
            EfWeldingCheck = 1 << 8,
        }

        public enum EApiCalculate { EacSuccess = 0, EacNoMembers, EacNoSupports, EacUnknownSection }

        private static bool _created;
        private static Model _model = new Model();
        private static readonly List<Lc> Results = new();
        private static readonly Dictionary<long, double> SteelUc = new();
        private static readonly Dictionary<long, double> TimberUc = new();

        public static bool Create(int flags) => _created = true;
        public static bool IsCreated() => _created;
        public static bool DongleIsModule(short module) => false;

        public static void LoadXml(string xml)
        {
            Utils.Deserialize(xml, typeof(Model), out var model);
            _model = (Model)model;
        }

        public static string SaveXml() => Utils.SerializeToXML(_model);

        public static void ImportStructureIfDifferent(string structureXml)
        {
            if (structureXml != ExportStructure() && Model.LoadStructure(structureXml, out var structure))
                _model.Structure = structure;
        }

        public static string ExportStructure() => _model.GetStructureXML();

        public static string GetWorkingData(string key, string args)
        {
            if (key != "loadcase-type-category") return "";
            var categories = StructureDef.LoadCases.mCategoriesLoadsCode8.Where(c => c.Key != "None")
                .Select(c => new LoadCasesDef.ElementCategory { id = c.Value, name = c.Key }).ToList();
            var lcType = new LoadCasesDef.LCaseType { lctype = 2, name = "Imposed loads", element_categories = categories };
            return JsonSerializer.Serialize(new LoadCasesDef { output = new LoadCasesDef.Data { lcase_types = new() { lcType } } });
        }

        // the host's dialogs: OK pressed, nothing changed
        public static string[] ShowSectionDlg(string section, string material, string materialTop, string angle, string bracing)
            => new[] { section, material, materialTop, angle, bracing };
        public static void ShowSteel() { }
        public static void ShowTimber() { }

        // section table: I [m4], W [m3]; material table: E, strength [kN/m2], steel or not
        private static (double i, double w)? SectionProps(string descr)
        {
            if (string.Equals(descr, "HE240A", StringComparison.OrdinalIgnoreCase)) return (7.763e-5, 6.751e-4);
            var bh = descr.ToLowerInvariant().Split('x');
            if (bh.Length == 2 && Utils.TryParseIc(bh[0], out var b) && Utils.TryParseIc(bh[1], out var h) && b > 0 && h > 0)
                return (b / 1000 * Math.Pow(h / 1000, 3) / 12, b / 1000 * Math.Pow(h / 1000, 2) / 6);
            return null;
        }

        private static readonly Dictionary<string, (double e, double f, bool steel)> Materials = new(StringComparer.OrdinalIgnoreCase)
        {
            { "S235", (2.1e8, 235e3, true) }, { "S275", (2.1e8, 275e3, true) }, { "S355", (2.1e8, 355e3, true) },
            { "C24", (1.1e7, 24e3, false) },
        };

        private class Span
        {
            public Xml.Member Member;
            public double L, EI, W, F;
            public bool Steel;
        }

        public static EApiCalculate Calculate()
        {
            var s = _model.Structure;
            Results.Clear(); SteelUc.Clear(); TimberUc.Clear();
            if (s.ListMembers.Count == 0) return EApiCalculate.EacNoMembers;
            if (s.ListSupports.Count == 0) return EApiCalculate.EacNoSupports;

            var spans = new List<Span>();
            foreach (var m in s.ListMembers)
            {
                var sec = m.GetSection(s);
                var props = sec == null ? null : SectionProps(sec.descr);
                var mat = s.ListMaterials.Find(x => x.Id == sec?.mat);
                if (props == null || mat == null || !Materials.TryGetValue(mat.Description, out var mp))
                    return EApiCalculate.EacUnknownSection;
                spans.Add(new Span { Member = m, L = m.GetLength(s), EI = mp.e * props.Value.i, W = props.Value.w, F = mp.f, Steel = mp.steel });
            }

            foreach (var lcase in s.ListLCases)
                Results.Add(Solve(s, spans, new Dictionary<int, double> { { lcase.id, 1.0 } }, lcase.id, 0, StructureDef.Labels.LoadCase(lcase.id)));

            for (int n = 0; n < s.ListLCombs.Count; n++)
            {
                var comb = s.ListLCombs[n];
                var factors = new Dictionary<int, double>();
                foreach (var item in (comb.lcs ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var pair = item.Split(':');
                    if (pair.Length == 2 && int.TryParse(pair[0], out int i) && i >= 0 && i < s.ListLCases.Count && Utils.TryParseIc(pair[1], out double f))
                        factors[s.ListLCases[i].id] = f;
                }
                Results.Add(Solve(s, spans, factors, n + 1, comb.sit, StructureUtils.FormatLCombName((n + 1).ToString(), (LoadComb.ESituation)comb.sit)));
            }
            return EApiCalculate.EacSuccess;
        }

        private static bool IsZ(long d) => d == (long)Load.ELoadsDirection.DIRECTION_Z || d == (long)Load.ELoadsDirection.DIRECTION_Z1 || d == (long)Load.ELoadsDirection.DIRECTION_Z2;

        private static double Value(string value) => Utils.TryParseIc(value, out double v) ? v / 1000.0 : 0.0;

        private static double Pos(string pos, double l)
        {
            switch (pos)
            {
                case Placement.MEMBER_LENGTH: return l;
                case Placement.MEMBER_HALF: return l / 2;
                case Placement.MEMBER_QUARTER: return l / 4;
                case Placement.MEMBER_3QUARTERS: return 3 * l / 4;
                default: return Utils.TryParseIc(pos, out double x) ? x : 0.0;
            }
        }

        private static Lc Solve(Structure s, List<Span> spans, Dictionary<int, double> factors, int id, int group, string name)
        {
            var lc = new Lc { id = id, group = group, name = name, members = new(), nodes = new(), supports = new() };
            var endShear = new Dictionary<long, double>();
            var nodeRotation = new Dictionary<long, double>();
            foreach (var span in spans)
            {
                double l = span.L, ei = span.EI, w = 0;
                var points = new List<(double p, double a)>();
                foreach (var load in s.ListLoads.Where(x => x.Placement.nBase == span.Member.id && factors.ContainsKey(x.lc) && IsZ(x.d)))
                {
                    double f = factors[load.lc], vb = Value(load.ValueBegin) * f, ve = Value(load.ValueEnd) * f;
                    double a = Pos(load.Placement.GetPosBeginStr(6), l), b = Pos(load.Placement.GetPosEndStr(6), l);
                    if (load.t == (long)Load.ELoadType.LOAD_Q && l > 0)
                        w += (vb + ve) / 2 * Math.Abs(b - a) / l;
                    else if (load.t == (long)Load.ELoadType.LOAD_F)
                        points.Add((vb, a));
                }
                double rb = w * l / 2 + points.Sum(p => p.p * (l - p.a) / l);
                double re = w * l / 2 + points.Sum(p => p.p * p.a / l);
                double thetaB = w * Math.Pow(l, 3) / (24 * ei) + points.Sum(p => p.p * p.a * (l - p.a) * (2 * l - p.a) / (6 * l * ei));
                double thetaE = w * Math.Pow(l, 3) / (24 * ei) + points.Sum(p => p.p * p.a * (l - p.a) * (l + p.a) / (6 * l * ei));

                double Moment(double x) => w * x * (l - x) / 2 + points.Sum(p => x <= p.a ? p.p * (l - p.a) * x / l : p.p * p.a * (l - x) / l);
                double Defl(double x) => w * x * (Math.Pow(l, 3) - 2 * l * x * x + Math.Pow(x, 3)) / (24 * ei)
                    + points.Sum(p => x <= p.a ? p.p * (l - p.a) * x * (l * l - Math.Pow(l - p.a, 2) - x * x) / (6 * l * ei)
                                               : p.p * p.a * (l - x) * (2 * l * x - x * x - p.a * p.a) / (6 * l * ei));
                double mMax = 0, xM = 0, dMax = 0, xD = 0;
                for (int k = 0; k <= 1000; k++)
                {
                    double x = l * k / 1000, m = Moment(x), d = Defl(x);
                    if (Math.Abs(m) > Math.Abs(mMax)) { mMax = m; xM = x; }
                    if (Math.Abs(d) > Math.Abs(dMax)) { dMax = d; xD = x; }
                }

                var beg = new BeginEndData { Vz = rb, Yr = thetaB };
                var end = new BeginEndData { Vz = -re, Yr = -thetaE };
                lc.members.Add(new MxFResultsJson.Member
                {
                    id = (int)span.Member.id, beg = beg, end = end,
                    fields = new()
                    {
                        new Field
                        {
                            xb = 0, xe = l, Vy = new VyVzMxData(), Mx = new VyVzMxData(), Mz = new MzData(),
                            Vz = new VyVzMxData { b = rb, e = -re, max = Math.Max(Math.Abs(rb), Math.Abs(re)) },
                            My = new MyData { max = mMax, maxx = xM, x01 = 0, x02 = l },
                            Y = new YZData(), Z = new YZData { Defl = dMax, Deflx = xD, Displ = dMax, Displx = xD },
                            beg = new BeginEndData { Yr = thetaB }, end = new BeginEndData { Yr = -thetaE },
                        }
                    }
                });
                endShear[span.Member.nb] = endShear.TryGetValue(span.Member.nb, out var v1) ? v1 + rb : rb;
                endShear[span.Member.ne] = endShear.TryGetValue(span.Member.ne, out var v2) ? v2 + re : re;
                if (!nodeRotation.ContainsKey(span.Member.nb)) nodeRotation[span.Member.nb] = thetaB;
                if (!nodeRotation.ContainsKey(span.Member.ne)) nodeRotation[span.Member.ne] = -thetaE;

                double uc = Math.Abs(mMax) / (span.W * span.F);
                var checks = span.Steel ? SteelUc : TimberUc;
                checks[span.Member.id] = Math.Max(uc, checks.TryGetValue(span.Member.id, out var u) ? u : 0);
            }

            foreach (var node in s.ListNodes)
                lc.nodes.Add(new MxFResultsJson.Node { id = (int)node.id, Yr = nodeRotation.TryGetValue(node.id, out var r) ? r : 0 });

            foreach (var sup in s.ListSupports)
            {
                double z = 0;
                if (sup.IsOnNode())
                {
                    z = endShear.TryGetValue(sup.nBase, out var v) ? v : 0;
                    z += s.ListLoads.Where(x => x.t == (long)Load.ELoadType.LOAD_N && x.Placement.nBase == sup.nBase && factors.ContainsKey(x.lc) && IsZ(x.d))
                        .Sum(x => Value(x.ValueBegin) * factors[x.lc]);
                }
                lc.supports.Add(new MxFResultsJson.Support { id = (int)sup.nID, Z = z });
            }
            return lc;
        }

        public static string ExportData(bool compact, ETables tables)
        {
            bool nf = tables.HasFlag(ETables.EfNodalForces), mf = tables.HasFlag(ETables.EfMemberForces), md = tables.HasFlag(ETables.EfMemberDeflections);
            var combinations = Results.Select(r => new Lc
            {
                id = r.id, group = r.group, name = r.name,
                members = nf || mf || md ? r.members.Select(m => new MxFResultsJson.Member
                {
                    id = m.id, beg = nf ? m.beg : new BeginEndData(), end = nf ? m.end : new BeginEndData(),
                    fields = mf || md ? m.fields.Select(f => new Field
                    {
                        xb = f.xb, xe = f.xe, Vy = mf ? f.Vy : null, Vz = mf ? f.Vz : null, Mx = mf ? f.Mx : null, My = mf ? f.My : null, Mz = mf ? f.Mz : null,
                        Y = md ? f.Y : null, Z = md ? f.Z : null, beg = md ? f.beg : new BeginEndData(), end = md ? f.end : new BeginEndData(),
                    }).ToList() : new List<Field>()
                }).ToList() : new List<MxFResultsJson.Member>(),
                nodes = tables.HasFlag(ETables.EfNodalDisplacements) ? r.nodes : new List<MxFResultsJson.Node>(),
                supports = tables.HasFlag(ETables.EfSupportReactions) ? r.supports : new List<MxFResultsJson.Support>(),
            }).ToList();

            var result = new Result
            {
                results = new Results { combinations = combinations },
                steel = new Steel { members = tables.HasFlag(ETables.EfSteelCheck) ? SteelUc.Select(x => new SteelMember { id = (int)x.Key, uc = x.Value, cross = x.Value }).ToList() : new() },
                timber = new Timber { members = tables.HasFlag(ETables.EfTimberCheck) ? TimberUc.Select(x => new TimberMember { id = (int)x.Key, uc = x.Value, cross = x.Value }).ToList() : new() },
            };
            return JsonSerializer.Serialize(new MxFResultsJson { output = result, status = 0 });
        }
    }
}
