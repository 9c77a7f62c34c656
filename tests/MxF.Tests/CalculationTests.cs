/*
 * Each test builds a small model inside a Grasshopper document and solves the whole document, so
 * the data takes the same path as on the canvas: model, then ModelAdd, then ModelCalculate, then
 * the extract components. Beam gives one 6 m member on two supports, and ModelCalculate passes it
 * to the calculation kernel. The kernel treats each member as a simply supported span, so the
 * asserted numbers are closed-form beam results. Further tests cover result filtering by load
 * case, table selection, kernel failure, a skipped run, async mode, and the code-check component.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brinofen;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using MxFGrasshopper;
using MxFGrasshopper.Components.Actions;
using Xunit;
using static MxF.Tests.Host;

namespace MxF.Tests
{
    public class CalculationTests
    {
        /// <summary>
        /// The values are in m, kN/m2, m4 and m3, and they match what the kernel's tables give for
        /// HE240A and S235. The expected results below are worked from them, so changing a table
        /// entry means changing these too.
        /// </summary>
        private const double L = 6.0, E = 2.1e8, I = 7.763e-5, W = 6.751e-4;

        private static NodeGoo Node(double x) => new NodeGoo(new NodeData(x, 0, 0, 0));

        private static LoadCaseGoo Case(string name) => new LoadCaseGoo(new LoadCaseData { LcDescription = name, LcType = "Permanent actions", FavUnfav = "" });

        // one 6 m member with supports at both ends, and its loads
        private static (GH_Document doc, ModelGoo model, ModelCalculate calc) Beam(string section, string material, params object[] loads)
        {
            var doc = new GH_Document();
            var model = NewModel(doc);
            var n1 = Node(0);
            var n2 = Node(L);
            var sec = new SectionGoo(new SectionData { Name = section, Material = material });
            // The member is built before any load because each load has to name it as its base
            // object.
            var member = new MemberGoo(new MemberData(n1, n2, sec, "", new() { null }, 0));
            var add = Place(doc, new ModelAdd());
            Set(add, "Model", model);
            // Each LoadGoo passed in is rebuilt with this member as BaseObj, since callers create
            // loads before the member exists. Any other object, such as a load combination, is
            // added unchanged.
            Set(add, "Objects", new object[] { member, new SupportGoo(new SupportData { Object = n1, Yr = "0" }), new SupportGoo(new SupportData { Object = n2, X = "0", Yr = "0" }) }
                .Concat(loads.Select(l => l is LoadGoo g ? (object)new LoadGoo(new LoadData { Type = g.Value.Type, ValueBegin = g.Value.ValueBegin, ValueEnd = g.Value.ValueEnd, DistBegin = g.Value.DistBegin, DistEnd = g.Value.DistEnd, BaseObj = member, LCase = g.Value.LCase }) : l)).ToArray());
            var calc = Place(doc, new ModelCalculate());
            Wire(add, "Model", calc, "Model");
            // Every table and both code checks are requested here, so any extractor has data. A
            // test can still set Options again afterwards.
            Set(calc, "Options", "nf", "mf", "nd", "md", "sr", "steel", "timber");
            return (doc, model, calc);
        }

        private static LoadGoo Q(double q, LoadCaseGoo lc) => new LoadGoo(new LoadData { Type = "q", ValueBegin = q, ValueEnd = q, LCase = lc });

        /// <summary>
        /// Places an extractor fed from the calculation's Results output. The optional strings go
        /// to its LC input and filter the rows by load case or combination label.
        /// </summary>
        private static T Result<T>(GH_Document doc, ModelCalculate calc, T component, params string[] lc) where T : GH_Component
        {
            Place(doc, component);
            Wire(calc, "Results", component, "Results");
            if (lc.Length > 0) Set(component, "LC", lc);
            return component;
        }

        [Fact]
        public void CalculationGivesTheSimplySupportedBeamResults()
        {
            // With w = 10 over L = 6, each reaction is wL/2 = 30, and the peak moment is wL²/8 =
            // 10·36/8 = 45 at x = 3.
            var (doc, _, calc) = Beam("HE240A", "S235", Q(10, Case("dead")));
            var reactions = Result(doc, calc, new ExtractSupportReactions());
            var forces = Result(doc, calc, new ExtractMemberForces());
            var nodal = Result(doc, calc, new ExtractNodalForces());
            var deflections = Result(doc, calc, new ExtractMemberDeflections());
            var displacements = Result(doc, calc, new ExtractNodalDisplacements());
            var steel = Result(doc, calc, new ExtractSteelCheck());
            var json = Result(doc, calc, new GetJson());
            Solve(doc);

            Assert.Empty(Errors(calc));
            // The values are rounded because they come from floating-point sums. The rows follow
            // supports 1 and 2, both under load case "1".
            Assert.Equal(new[] { 30.0, 30.0 }, Values<double>(reactions, "Z").Select(z => Math.Round(z, 9)));
            Assert.Equal(new[] { "1", "1" }, Values<string>(reactions, "LC"));
            Assert.Equal(new[] { 1, 2 }, Values<int>(reactions, "Object"));
            Assert.Equal(45.0, Values<double>(forces, "MyMax").Single(), 9);
            Assert.Equal(3.0, Values<double>(forces, "XMyMax").Single(), 9);
            // Member end shears keep the kernel's sign convention: +30 at the begin and -30 at the
            // end.
            Assert.Equal((30.0, -30.0), (Values<double>(nodal, "VzB").Single(), Values<double>(nodal, "VzE").Single()));
            // 5wL⁴/(384EI) = 64800/6260083 ≈ 0.01035 m at mid-span, and the extractor reports it
            // multiplied by 1000.
            Assert.Equal(5 * 10 * Math.Pow(L, 4) / (384 * E * I) * 1000, Values<double>(deflections, "DeflZ").Single(), 9);
            // The first node's rotation is wL³/(24EI) = 2160/391255 ≈ 0.00552.
            Assert.Equal(10 * Math.Pow(L, 3) / (24 * E * I), Values<double>(displacements, "Ry")[0], 12);
            // Unity check |M|/(W·f) = 45/(6.751e-4·235e3) = 45/158.65 ≈ 0.284.
            Assert.Equal(45 / (W * 235e3), Values<double>(steel, "UCs").Single(), 9);
            Assert.Contains("\"combinations\"", Values<string>(json, "JSON").Single());
        }

        [Fact]
        public void LoadCasesAndCombinationsAreFiltered()
        {
            var dead = Case("dead");
            var live = Case("live");
            // A 20 point load at "H" (half the length) in the second case gives reactions of 10
            // each and a moment of FL/4 = 30 at mid-span.
            var point = new LoadGoo(new LoadData { Type = "F", ValueBegin = 20, ValueEnd = 20, DistBegin = "H", LCase = live });
            // The coefficients 1.2 and 1.5 go to the two load cases in their order.
            var comb = new LoadCombGoo(new LoadCombData { LoadCasesCoef = { 1.2, 1.5 } });
            var (doc, _, calc) = Beam("HE240A", "S235", Q(10, dead), point, comb);
            var all = Result(doc, calc, new ExtractSupportReactions());
            var first = Result(doc, calc, new ExtractSupportReactions(), "LC1");
            var second = Result(doc, calc, new ExtractSupportReactions(), "2");
            var cases = Result(doc, calc, new ExtractSupportReactions(), "LC");
            var named = Result(doc, calc, new ExtractSupportReactions(), "Pe.C.1");
            var combs = Result(doc, calc, new ExtractMemberForces(), "Pe.C.");
            Solve(doc);

            // Two load cases and one combination give one row per support each, listed in that
            // order.
            Assert.Equal(new[] { "1", "1", "2", "2", "Pe.C.1", "Pe.C.1" }, Values<string>(all, "LC"));
            Assert.Equal(new[] { 30.0, 30.0 }, Values<double>(first, "Z").Select(z => Math.Round(z, 9)));
            Assert.Equal(new[] { 10.0, 10.0 }, Values<double>(second, "Z").Select(z => Math.Round(z, 9)));
            // The filter "LC" is expected to match both load cases but not the combination, which
            // leaves four rows.
            Assert.Equal(4, Values<string>(cases, "LC").Count);
            // The combination's reactions are 1.2·30 + 1.5·10 = 36 + 15 = 51.
            Assert.Equal(new[] { 51.0, 51.0 }, Values<double>(named, "Z").Select(z => Math.Round(z, 9)));
            Assert.Equal("Pe.C.1", Values<string>(combs, "LoadCases").Single());
            // Both moment peaks lie at x = 3, so they add directly: 1.2·45 + 1.5·30 = 99.
            Assert.Equal(1.2 * 45 + 1.5 * 30, Values<double>(combs, "MyMax").Single(), 9);
        }

        [Fact]
        public void OnlyTheRequestedTablesAreFilledAndTimberIsChecked()
        {
            var (doc, _, calc) = Beam("200x400", "C24", Q(10, Case("dead")));
            // This replaces the options set in Beam, leaving only support reactions and the timber
            // check.
            Set(calc, "Options", "sr", "timber");
            var forces = Result(doc, calc, new ExtractMemberForces());
            var reactions = Result(doc, calc, new ExtractSupportReactions());
            var timber = Result(doc, calc, new ExtractTimberCheck());
            var steel = Result(doc, calc, new ExtractSteelCheck());
            Solve(doc);

            Assert.Empty(Out(forces, "MyMax"));
            Assert.Equal(2, Out(reactions, "Z").Count);
            // For 200x400, W = bh²/6 = 0.2·0.16/6 ≈ 0.00533 m3. With C24's 24e3, W·f = 128, so the
            // check is 45/128 ≈ 0.352.
            Assert.Equal(45 / (0.2 * 0.4 * 0.4 / 6 * 24e3), Values<double>(timber, "UCs").Single(), 9);
            // No steel check was requested and the member is timber anyway, so that extractor
            // stays empty.
            Assert.Empty(Out(steel, "UCs"));
        }

        [Fact]
        public void KernelFailureIsReported()
        {
            // "FOO" is neither a named section nor of the form width x height, so the kernel
            // reports an unknown section.
            var (doc, _, calc) = Beam("FOO", "S235", Q(10, Case("dead")));
            Solve(doc);
            Assert.Equal(new[] { "Calculation failed. Try to calculate the project in MatrixFrame" }, Errors(calc));
            // After a failure the Results output still carries one item, which is null.
            Assert.Null(Out(calc, "Results").Single());
        }

        [Fact]
        public void CalculationIsSkippedUntilRunIsPressed()
        {
            var (doc, model, calc) = Beam("HE240A", "S235", Q(10, Case("dead")));
            // With AutoCalculate off, solving leaves only a remark and no results.
            Set(calc, "AutoCalculate", false);
            Solve(doc);
            Assert.Equal(new[] { "Calculation was skipped." }, calc.RuntimeMessages(GH_RuntimeMessageLevel.Remark));
            Assert.Null(Out(calc, "Results").Single());

            // A click is captured by the component. It sets ForceCalculate and schedules a new
            // solution of the model.
            Assert.Equal(Grasshopper.GUI.Canvas.GH_ObjectResponse.Capture, PluginTests.Click(calc));
            Assert.True(calc.ForceCalculate && model.Value.State.IsScheduled());
            calc.ExpireSolution(true);   // the model arrives again

            // The forced run calculates once and then clears ForceCalculate, as the next
            // assertions check.
            Assert.Empty(calc.RuntimeMessages(GH_RuntimeMessageLevel.Remark));
            Assert.NotNull(One<ResultsGoo>(calc, "Results"));
            Assert.False(calc.ForceCalculate);
        }

        [Fact]
        public void AsyncModeCalculatesInTheBackground()
        {
            var (doc, _, calc) = Beam("HE240A", "S235", Q(10, Case("dead")));
            var reactions = Result(doc, calc, new ExtractSupportReactions());
            var menu = new ToolStripDropDown();
            calc.AppendMenuItems(menu);
            // Async mode is switched on through the component's context menu.
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Async mode").PerformClick();
            Solve(doc);

            // The background result arrives later, so pending work is run repeatedly until
            // reactions appear, up to 50 tries.
            for (int i = 0; i < 50 && Out(reactions, "Z").Count == 0; i++)
                Rhino.RhinoApp.RunPending(200);

            Assert.Equal(new[] { 30.0, 30.0 }, Values<double>(reactions, "Z").Select(z => Math.Round(z, 9)));
            Assert.Equal("Calculate", calc.NickName);
            // The mode is written with the component so that it is kept on save. A fresh component
            // must be able to read the chunk back.
            var chunk = new GH_LooseChunk("component");
            calc.Write(chunk);
            bool async = false;
            Assert.True(chunk.TryGetBoolean("AsyncMode", ref async) && async);
            Assert.True(new ModelCalculate().Read(chunk));
        }

        [Fact]
        public void CodeCheckIsDefinedInTheKernelForLocalModels()
        {
            var doc = new GH_Document();
            var model = NewModel(doc);
            var define = Place(doc, new DefineCodeCheck());
            Set(define, "Model", model);
            // The test expects the last value list in the document to be this component's
            // code-check type list. Selecting its second item makes the type Timber.
            doc.Objects.OfType<Grasshopper.Kernel.Special.GH_ValueList>().Last().SelectItem(1);
            var cloud = Place(doc, new DefineCodeCheck());
            // A model of the cloud type must make the component fail with this solution exception.
            Set(cloud, "Model", new ModelGoo(define, ModelApiType.Cloud));
            Solve(doc);

            Assert.Same(model, One<ModelGoo>(define, "Model"));
            Assert.Equal(CodecheckDef.ECodecheckType.Timber, define.CurrentCcType);
            Assert.Equal(new[] { "Solution exception:Cloud-based model doesn't support this component yet. Please create the model locally." }, Errors(cloud));

            Frame.Create(0);
            try
            {
                // The click is made with the kernel created just before.
                Assert.Equal(Grasshopper.GUI.Canvas.GH_ObjectResponse.Capture, PluginTests.Click(define));
                Assert.True(ModelCreate.CodeCheckChanged);
                Assert.True(model.Value.State.IsScheduled());
            }
            finally
            {
                // CodeCheckChanged is static, so it is reset even when an assertion fails, which
                // keeps it from leaking into other tests.
                ModelCreate.CodeCheckChanged = false;
            }
        }
    }
}
