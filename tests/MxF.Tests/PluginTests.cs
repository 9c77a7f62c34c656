/*
 * xUnit tests that load the plugin assembly into Grasshopper and exercise its components through
 * the Host helpers. A typical test builds a document, places components, fills or wires inputs,
 * solves, and asserts on outputs, runtime errors or the kernel model behind a ModelGoo. Documents
 * with a Loaded or Open context make some components add value lists, toggles or a button beside
 * themselves, which the tests count and select from. Several tests touch process-wide state: the
 * kernel model reached through Frame, a private static field in Utils, and log files in the shared
 * temp directory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Brinofen;
using GH_IO.Serialization;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using MxFGrasshopper;
using MxFGrasshopper.Components.Actions;
using Rhino.Geometry;
using Xunit;
using static MxF.Tests.Host;

namespace MxF.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Id defaults to 0, the same id a node built from a bare point ends up with.
        /// </summary>
        private static NodeGoo Node(double x, double y, double z, int id = 0) => new NodeGoo(new NodeData(x, y, z, id));

        /// <summary>
        /// The release list holds a single null entry and the description is empty.
        /// </summary>
        private static MemberGoo Member(NodeGoo b, NodeGoo e, object section) => new MemberGoo(new MemberData(b, e, section, "", new() { null }, 0));

        /// <summary>
        /// Presses and releases the left button 10 units in from the bottom-left corner of the
        /// bounds, where these tests expect the button to be. It returns the mouse-down response.
        /// The SelectSection test reads its output right after this without a Solve, so the click
        /// itself must refresh the output.
        /// </summary>
        internal static GH_ObjectResponse Click(IGH_DocumentObject obj)
        {
            var bounds = obj.Attributes.Bounds;
            var canvas = new GH_Canvas();
            var at = new PointF(bounds.Left + 10, bounds.Bottom - 10);
            var response = obj.Attributes.RespondToMouseDown(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, at));
            obj.Attributes.RespondToMouseUp(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, at));
            return response;
        }

        [Fact]
        public void PlugInLoadsItsCategoryAndComponents()
        {
            // Registering the assembly fills the component server's proxies that the count below
            // relies on.
            var info = Instances.ComponentServer.LoadAssembly(typeof(ModelCreate).Assembly);
            Assert.Equal(("MatrixFrame", "26.0.0"), (info.Name, info.Version));
            Assert.NotNull(info.Icon);
            Assert.NotNull(Instances.ComponentServer.GetCategoryIcon("MatrixFrame 2026"));
            Assert.Equal('M', Instances.ComponentServer.GetCategorySymbolName("MatrixFrame 2026"));

            // Each proxy type that is a GH_Component is instantiated, so each one needs a public
            // parameterless constructor.
            var components = Instances.ComponentServer.ObjectProxies.Where(t => typeof(GH_Component).IsAssignableFrom(t))
                .Select(t => (GH_Component)Activator.CreateInstance(t)).ToList();
            Assert.Equal(36, components.Count);
            Assert.All(components, c => Assert.NotNull(c.Icon_24x24));
            Assert.All(components, c => Assert.Equal("MatrixFrame 2026", c.Category));
        }

        [Fact]
        public void ModelCreateWiresItsListsAndIsRefusedByTheDongle()
        {
            // In a Loaded document, placing ModelCreate also adds two value lists, of 9 and 5
            // items.
            var doc = new GH_Document { Context = GH_DocumentContext.Loaded };
            var create = Place(doc, new ModelCreate());
            Assert.Equal(new[] { 9, 5 }, doc.Objects.OfType<GH_ValueList>().Select(l => l.ListItems.Count));
            Assert.Equal("3D-Frame", doc.Objects.OfType<GH_ValueList>().First().ListItems[0].Name);

            Solve(doc);

            // The "Solution exception:" prefix comes from Grasshopper catching an exception thrown
            // during the solve. Even after the refusal, Frame reports the kernel as created.
            Assert.Equal(new[] { "Solution exception:Parametric design is disabled by dongle protection." }, Errors(create));
            Assert.Empty(Out(create, "Model"));
            Assert.True(Frame.IsCreated());
        }

        [Fact]
        public void ModelCreateAsksForMatrixFrameWhenItIsNotInstalled()
        {
            // The private static field is overwritten to simulate a missing install. The finally
            // block puts null back whatever Solve does, so the forced value does not leak into
            // other tests in this process.
            var installed = typeof(Utils).GetField("_isMxFrameInstalled", BindingFlags.NonPublic | BindingFlags.Static);
            var doc = new GH_Document();
            var create = Place(doc, new ModelCreate());
            installed.SetValue(null, false);
            try
            {
                Solve(doc);
            }
            finally
            {
                installed.SetValue(null, null);
            }
            Assert.Equal(new[] { "Solution exception:Please install MatrixFrame 2026 to use this functionality." }, Errors(create));
        }

        [Fact]
        public void ModelCreateWritesTheKernelModel()
        {
            // Loads a kernel model whose project name is "kept". Write then stores the kernel
            // model as base64 of UTF-8 XML under "modelXml". Read must accept that chunk back.
            Frame.LoadXml(Utils.SerializeToXML(new Brinofen.Xml.Model { Project = { Header = { ProjectName = "kept" } } }));
            var chunk = new GH_LooseChunk("component");
            Assert.True(new ModelCreate().Write(chunk));
            string xml = "";
            Assert.True(chunk.TryGetString("modelXml", ref xml));
            Assert.Contains("projname=\"kept\"", Encoding.UTF8.GetString(Convert.FromBase64String(xml)));
            Assert.True(new ModelCreate().Read(chunk));
        }

        [Fact]
        public void NodesAreCreatedFromCoordinatesAndPoints()
        {
            var doc = new GH_Document();
            var node = Place(doc, new CreateNode());
            Set(node, "X", 1.0); Set(node, "Y", 2.0); Set(node, "Z", 3.0); Set(node, "ID", 7);
            var byPoint = Place(doc, new CreateNodeByPoint());
            // The by-point component gets the point (1, 2, 3) from the first node. That point
            // carries no id, so the second node's Id is 0.
            Wire(node, "Point", byPoint, "Point");
            Solve(doc);

            var n = One<NodeGoo>(node, "Node").Value;
            Assert.Equal((1.0, 2.0, 3.0, 7), (n.X, n.Y, n.Z, n.Id));
            Assert.Equal(3.0, One<GH_Point>(node, "Point").Value.Z);
            var p = One<NodeGoo>(byPoint, "Node").Value;
            Assert.Equal((1.0, 2.0, 3.0, 0), (p.X, p.Y, p.Z, p.Id));
        }

        [Fact]
        public void MembersAreCreatedFromNodesAndLines()
        {
            var doc = new GH_Document();
            var member = Place(doc, new MxFMemberCreate());
            Set(member, "NodeBegin", Node(0, 0, 0));
            Set(member, "NodeEnd", Node(4, 0, 3));
            Set(member, "Sections", "HE240A");
            // Two release strings give a member with two releases.
            Set(member, "Releases", "1(0)", "1(L)");
            var byLine = Place(doc, new MxFMemberCreateByLine());
            Wire(member, "Line", byLine, "Line");
            Set(byLine, "Sections", "200x400");
            Set(byLine, "MemberID", 5);
            Solve(doc);

            var m = One<MemberGoo>(member, "Member").Value;
            Assert.Equal(("HE240A", 2), (m.Sections.ToString(), m.Releases.Count));
            // The end node is (4, 0, 3), so the expression is 4 - 0 + 3 - 2 = 5.
            Assert.Equal(5.0, One<GH_Line>(member, "Line").Value.To.X - 0 + One<GH_Line>(member, "Line").Value.To.Z - 2);
            var l = One<MemberGoo>(byLine, "Member").Value;
            // The line's end becomes the new member's end node, so it reads X 4 and Z 3.
            Assert.Equal((4.0, 3.0, "200x400", 5), (((NodeGoo)l.NodeEnd).Value.X, ((NodeGoo)l.NodeEnd).Value.Z, l.Sections.ToString(), l.Id));
        }

        [Fact]
        public void SectionsAreCreatedAndSelectedInTheKernelDialog()
        {
            var doc = new GH_Document();
            var create = Place(doc, new CreateSection());
            Set(create, "Name", "200x400"); Set(create, "Material", "C24");
            var select = Place(doc, new SelectSection());
            Solve(doc);
            // A section prints as name and material in brackets, here "200x400(C24)".
            Assert.Equal("200x400(C24)", One<SectionGoo>(create, "Section").ToString());

            // The dialog data is set directly instead of through the dialog. Material S235 and
            // Compression true are not set by this test.
            select.DlgData.section = "HE300B";
            select.DlgData.tension = false;
            Assert.Equal(GH_ObjectResponse.Capture, Click(select));

            var s = One<SectionGoo>(select, "Section").Value;
            Assert.Equal(("HE300B", "S235", false, true), (s.Name, s.Material, s.Tension, s.Compression));

            // Round trip through a chunk keeps the dialog fields. A chunk without them still reads
            // successfully and keeps the nickname.
            var chunk = new GH_LooseChunk("component");
            select.Write(chunk);
            var read = new SelectSection();
            read.Read(chunk);
            Assert.Equal(("HE300B", false, true), (read.DlgData.section, read.DlgData.tension, read.DlgData.compression));
            var withoutProps = new GH_LooseChunk("component");
            withoutProps.SetString("NickName", "Beam");
            Assert.True(read.Read(withoutProps));
            Assert.Equal("Beam", read.NickName);
        }

        [Fact]
        public void ButtonRendersAndFollowsTheMouse()
        {
            var doc = new GH_Document();
            var a = Place(doc, new SelectSection()).Attributes;
            var canvas = new GH_Canvas();
            // Rendering into an offscreen bitmap runs the drawing code without a visible canvas.
            using (var g = Graphics.FromImage(new Bitmap(200, 200)))
                a.RenderToCanvas(canvas, g, GH_CanvasChannel.Objects);
            var over = new PointF(a.Bounds.Left + 10, a.Bounds.Bottom - 10);
            var away = new PointF(a.Bounds.Left + 10, a.Bounds.Top + 5);

            // Moving onto the button and then off it each invalidates the canvas once, hence the
            // count of 2.
            Assert.Equal(GH_ObjectResponse.Handled, a.RespondToMouseMove(canvas, new GH_CanvasMouseEvent(MouseButtons.None, over)));
            Assert.Equal(GH_ObjectResponse.Release, a.RespondToMouseMove(canvas, new GH_CanvasMouseEvent(MouseButtons.None, away)));
            Assert.Equal(2, canvas.InvalidateCount);
            // A mouse-up with no prior mouse-down on the button is ignored.
            Assert.Equal(GH_ObjectResponse.Ignore, a.RespondToMouseUp(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, over)));
            canvas.Viewport.Zoom = 0.3f;   // zoomed out too far, a click on the button is not taken
            Assert.Equal(GH_ObjectResponse.Ignore, a.RespondToMouseDown(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, over)));
        }

        [Fact]
        public void SupportsReleasesAndLoadsKeepTheirInputs()
        {
            var doc = new GH_Document();
            var support = Place(doc, new CreateSupport());
            // The support gets its object as the string "M1". X is not set and reads "Fixed"; the
            // release's N and Pos likewise come out as "Fixed" and "L" without being set.
            Set(support, "Object", "M1"); Set(support, "Distance", "H"); Set(support, "Zr", "0");
            var release = Place(doc, new CreateRelease());
            Set(release, "My", "0");
            var load = Place(doc, new CreateLoad());
            // Base object and load case are plain integers here, and they print as "1" and "2".
            Set(load, "Value begin", 10.0); Set(load, "Value end", 5.0); Set(load, "Base object", 1); Set(load, "Load case", 2);
            Solve(doc);

            var s = One<SupportGoo>(support, "Support").Value;
            Assert.Equal(("M1", "H", "0", "Fixed"), (s.Object.ToString(), s.Distance, s.Zr, s.X));
            var r = One<ReleaseGoo>(release, "Release").Value;
            Assert.Equal(("0", "Fixed", "L"), (r.My, r.N, r.Pos));
            var l = One<LoadGoo>(load, "Load").Value;
            // placed in a loaded document, its direction list gives the first direction
            Assert.Equal(("q", 10.0, 5.0, "X", "L", "1", "2"), (l.Type, l.ValueBegin, l.ValueEnd, l.Direction, l.DistEnd, l.BaseObj.ToString(), l.LCase.ToString()));
        }

        [Fact]
        public void LoadCaseListsItsTypesAndTheKernelCategories()
        {
            var doc = new GH_Document { Context = GH_DocumentContext.Loaded };
            var lc = Place(doc, new CreateLoadCase());
            var lists = doc.Objects.OfType<GH_ValueList>().ToList();
            // Placing the load case adds three value lists, of 15, 4 and 39 items, and two boolean
            // toggles.
            Assert.Equal(new[] { 15, 4, 39 }, lists.Select(l => l.ListItems.Count));
            Assert.Equal(2, doc.Objects.OfType<GH_BooleanToggle>().Count());
            lists[0].SelectItem(1);
            // Picking "B - Office areas" in the third list yields category 203, the same number
            // MainUtils.GetLoadCategories gives for that name.
            lists[2].SelectItem(lists[2].ListItems.FindIndex(i => i.Name == "B - Office areas"));
            Set(lc, "Psi0", 0.5);
            Solve(doc);

            var data = One<LoadCaseGoo>(lc, "LoadCase").Value;
            Assert.Equal(("Imposed loads", "", 203, 0.5, false), (data.LcType, data.FavUnfav, data.LcCategory, data.Psi0, data.ChangePsi));
        }

        [Fact]
        public void LoadCombinationKeepsItsCoefficients()
        {
            var doc = new GH_Document { Context = GH_DocumentContext.Loaded };
            var comb = Place(doc, new CreateLoadComb());
            // The type comes from the single 9-item value list without any item being selected
            // here.
            Assert.Equal(9, doc.Objects.OfType<GH_ValueList>().Single().ListItems.Count);
            Set(comb, "LCs", 1.2, 1.5);
            Solve(doc);
            var data = One<LoadCombGoo>(comb, "Load Combination").Value;
            Assert.Equal("Pe.C.", data.Type);
            Assert.Equal(new[] { 1.2, 1.5 }, data.LoadCasesCoef);
        }

        /// <summary>
        /// Builds a document with a model and a ModelAdd that holds the model and the given objects
        /// as persistent data; nothing is solved yet.
        /// </summary>
        private static (GH_Document doc, ModelGoo model, ModelAdd add) ModelWith(params object[] objects)
        {
            var doc = new GH_Document();
            var model = NewModel(doc);
            var add = Place(doc, new ModelAdd());
            Set(add, "Model", model);
            Set(add, "Objects", objects);
            return (doc, model, add);
        }

        [Fact]
        public void ModelAddPutsEveryObjectIntoTheModel()
        {
            var n1 = Node(0, 0, 0);
            var n2 = Node(6, 0, 0, 10);
            var section = new SectionGoo(new SectionData { Name = "HE240A", Material = "S235" });
            var release = new ReleaseGoo(new ReleaseData { My = "0", Pos = "L" });
            var member = new MemberGoo(new MemberData(n1, n2, section, "beam", new() { release }, 0));
            var support = new SupportGoo(new SupportData { Object = n1 });
            var onMember = new SupportGoo(new SupportData { Object = "M1", Distance = "Q", Z = "2.5" });
            var lcase = new LoadCaseGoo(new LoadCaseData { LcDescription = "dead", LcType = "Permanent actions", FavUnfav = "" });
            var load = new LoadGoo(new LoadData { Type = "q", ValueBegin = 10, ValueEnd = 10, BaseObj = member, LCase = lcase });
            var comb = new LoadCombGoo(new LoadCombData { LoadCasesCoef = { 1.35 } });
            var (doc, model, add) = ModelWith(member, support, onMember, load, comb, new GH_Point(new Point3d(6, 0, 0)), new GH_Point(new Point3d(0, 5, 0)));
            Solve(doc);

            Assert.Empty(Errors(add));
            // The point at (6, 0, 0) adds no node, because the model ends with three nodes: n1, n2
            // and one at (0, 5, 0).
            Assert.Equal(new[] { 1, 1, 2, 1, 10, 3 }, Values<int>(add, "IDs"));
            var s = model.Value.MxModel.Structure;
            Assert.Equal(3, s.ListNodes.Count);
            // The member's end node keeps its given id 10.
            Assert.Equal(("1", "1", 10L, "beam"), (s.ListMembers[0].s, s.ListMembers[0].r, s.ListMembers[0].ne, s.ListMembers[0].descr));
            Assert.Equal("S235", s.ListMaterials.Single().Description);
            Assert.Equal("F|F|F|F|F|F", s.ListSupports[0].sFFS);
            // Z 2.5 is stored as 2500 and the load value 10 as 10000, a factor of 1000. Distance
            // "Q" puts the support at 1.5 on the member, which runs 6 long.
            Assert.Equal(("F|F|2500|F|F|F", 1.5), (s.ListSupports[1].sFFS, s.ListSupports[1].GetPosOnMember(s).Item2));
            Assert.Equal(("10000", 1), (s.ListLoads[0].ValueBegin, s.ListLoads[0].lc));
            // The combination lists load case 0 with its coefficient 1.35.
            Assert.Equal(("0:1.35", 1, 2), (s.ListLCombs[0].lcs, s.ListLCombs[0].sit, s.ListLCombs[0].st));
            // ModelAdd passes out the same goo it received and changes that model in place.
            Assert.Same(model, One<ModelGoo>(add, "Model"));
        }

        [Fact]
        public void ModelAddRefusesWhatItCannotAdd()
        {
            // The node is accepted but the string is not, and the whole solve ends in one error.
            var (doc, _, add) = ModelWith(Node(0, 0, 0), "text");
            Solve(doc);
            Assert.Equal(new[] { "Solution exception:This object can't be added to the model." }, Errors(add));
        }

        [Fact]
        public void ModelFromAnEarlierSolutionIsCreatedAgain()
        {
            var (doc, model, add) = ModelWith(Node(0, 0, 0));
            Solve(doc);
            // After one solve the model no longer accepts edits.
            Assert.False(model.Value.State.IsEditAllowed());
            Assert.Single(Out(add, "IDs"));

            // A new object on a second solve is not added: the model is scheduled for creation
            // again, ModelAdd outputs no IDs, and the node list keeps its single node.
            Set(add, "Objects", Node(1, 0, 0));
            Solve(doc);

            Assert.True(model.Value.State.IsScheduled());
            Assert.Empty(Out(add, "IDs"));
            Assert.Single(model.Value.MxModel.Structure.ListNodes);
            var create = doc.Objects.OfType<ModelCreate>().Single();
            // ModelCreate is left solved rather than expired, carrying only its dongle refusal.
            Assert.False(create.Expired);
            Assert.Single(Errors(create));
        }

        [Fact]
        public void ModelAndItsObjectsAreDeconstructed()
        {
            var n1 = Node(0, 0, 0);
            var n2 = Node(6, 0, 0);
            var member = new MemberGoo(new MemberData(n1, n2, "HE240A", "", new() { new ReleaseGoo(new ReleaseData()), new ReleaseGoo(new ReleaseData { My = "0", Pos = "L" }) }, 0));
            var lcase = new LoadCaseGoo(new LoadCaseData { LcDescription = "dead", LcType = "Permanent actions", FavUnfav = "" });
            var load = new LoadGoo(new LoadData { ValueBegin = 2, ValueEnd = 3, BaseObj = member, LCase = lcase });
            var support = new SupportGoo(new SupportData { Object = "M1", Distance = "H", Description = "mid" });
            var (doc, _, add) = ModelWith(member, support, load);
            var model = Place(doc, new DeconstructModel());
            Wire(add, "Model", model, "Model");
            var dNode = Place(doc, new DeconstructNode()); Set(dNode, "Node", n2);
            var dMember = Place(doc, new MxFMemberDeconstruct()); Wire(model, "Members", dMember, "Member");
            var dByIds = Place(doc, new MxFMemberDeconstruct()); Set(dByIds, "Member", new MemberGoo(new MemberData(1, 2, "HE240A", "", new() { null }, 3)));
            var dSection = Place(doc, new DeconstructSection()); Set(dSection, "Section", new SectionGoo(new SectionData { Name = "HE240A", Material = "S235" }));
            var dSupport = Place(doc, new DeconstructSupport()); Set(dSupport, "Support", support);
            var dLoad = Place(doc, new DeconstructLoad()); Set(dLoad, "Load", load);
            Solve(doc);

            // The first node is skipped; the remaining one is n2 with X 6.
            Assert.Equal(new[] { 6.0 }, Out(model, "Nodes").Cast<NodeGoo>().Skip(1).Select(n => n.Value.X));
            Assert.Equal(1, ((NodeGoo)((MemberGoo)Out(model, "Members").Single()).Value.NodeBegin).Value.Id);
            var sup = ((SupportGoo)Out(model, "Supports").Single()).Value;
            // After going through the model, distance "H" reads back as "0" and the object becomes
            // the member with id 1.
            Assert.Equal(("mid", "0", 1), (sup.Description, sup.Distance, ((MemberGoo)sup.Object).Value.Id));
            var ld = ((LoadGoo)Out(model, "Loads").Single()).Value;
            // Type, direction and distances are not set on this load; the model fills them in as
            // q, Z, 0 and L.
            Assert.Equal(("q", 2.0, 3.0, "Z", "0", "L"), (ld.Type, ld.ValueBegin, ld.ValueEnd, ld.Direction, ld.DistBegin, ld.DistEnd));
            Assert.Equal(1L, ((Brinofen.Xml.Member)ld.BaseObj).id);
            // Both releases are listed with their index, including the one built from default
            // ReleaseData.
            Assert.Equal("1(0),2(L)", Out(dMember, "Releases").Single().ToString());
            Assert.Equal(new[] { 6.0 }, Values<double>(dNode, "X"));
            Assert.Equal(6.0, One<GH_Line>(dMember, "Line").Value.To.X);
            // A member built from the node ids 1 and 2 instead of nodes has no coordinates, so it
            // gives its id 3 and no line.
            Assert.Equal((3, 0), (Values<int>(dByIds, "ID").Single(), Out(dByIds, "Line").Count));
            Assert.Equal("S235", Out(dSection, "Material").Single().ToString());
            Assert.Equal(("M1", "mid"), (Out(dSupport, "Object").Single().ToString(), Out(dSupport, "Description").Single().ToString()));
            Assert.Equal(("q", "3"), (Out(dLoad, "Type").Single().ToString(), Out(dLoad, "Value end").Single().ToString()));
        }

        [Fact]
        public void MxmlFilesAreWrittenAndReadBeside()
        {
            // A fresh temp folder per run keeps the exported file from clashing with earlier runs.
            var dir = Path.Combine(Path.GetTempPath(), "mxf-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            var (doc, model, add) = ModelWith(Node(0, 0, 0), Node(2, 0, 0));
            // The relative path "model.mxml" is resolved against the folder of the definition, as
            // the File.Exists check below shows.
            doc.FilePath = Path.Combine(dir, "definition.gh");
            var export = Place(doc, new ModelExportToMxml());
            Wire(add, "Model", export, "Model");
            Set(export, "FilePath", "model.mxml");
            Solve(doc);
            Assert.True(File.Exists(Path.Combine(dir, "model.mxml")));

            var import = Place(doc, new ModelImportFromMxml());
            var other = NewModel(doc);
            Set(import, "Model", other);
            Set(import, "FilePath", "model.mxml");
            var missing = Place(doc, new ModelImportFromMxml());
            Set(missing, "Model", NewModel(doc));
            Set(missing, "FilePath", "none.mxml");
            Solve(doc);

            // Importing into the second model loads the two exported nodes. The kernel XML then
            // holds the node with id 2 at x 2.
            Assert.Equal(2, other.Value.MxModel.Structure.ListNodes.Count);
            Assert.Contains("<n id=\"2\" x=\"2\"", Frame.SaveXml());
            Assert.Equal(new[] { "Solution exception:The provided file path is invalid." }, Errors(missing));
        }

        [Fact]
        public void LaunchStartsMatrixFrameWhenTheButtonIsReleased()
        {
            // In an Open document, placing the launch component also adds a button nicknamed
            // "Launch".
            var doc = new GH_Document { Context = GH_DocumentContext.Open };
            var model = NewModel(doc);
            model.Value.MxModel.Structure.AddNode(new Brinofen.Xml.Node(1, 2, 3));
            var launch = Place(doc, new ModelLaunchMxFrame());
            var button = doc.Objects.OfType<GH_ButtonObject>().Single();
            Assert.Equal("Launch", button.NickName);
            Assert.Equal("Export the model and launch it with MatrixFrame 2026", launch.Description);
            Set(launch, "Model", model);
            // The second component is never pressed. It shows that the button only affects the
            // component it was placed with.
            var other = Place(doc, new ModelLaunchMxFrame());             // a second launch component, not pressed
            var otherModel = NewModel(doc);
            otherModel.Value.MxModel.Structure.AddNode(new Brinofen.Xml.Node(7, 2, 3));
            otherModel.Value.MxModel.Structure.AddNode(new Brinofen.Xml.Node(8, 2, 3));
            Set(other, "Model", otherModel);
            Solve(doc);
            Assert.Same(model, One<ModelGoo>(launch, "Model"));
            var before = Directory.GetFiles(Utils.GetTempDirectory(), "MxFGr*.log");

            // While the button is down, the launch output holds a single null. The other
            // component, solved again, still outputs its own model.
            button.ButtonDown = true;
            Assert.Null(Out(launch, "Model").Single());
            other.ExpireSolution(true);
            Assert.Same(otherModel, One<ModelGoo>(other, "Model"));
            // Releasing the button restores the output and starts the launch in the background,
            // which writes a log into the temp directory.
            button.ButtonDown = false;
            Assert.Same(model, One<ModelGoo>(launch, "Model"));

            string[] logs = null;
            // Polls up to 100 times at 100 ms, about 10 seconds, for a new log that mentions
            // members. Logs that existed before the press are excluded.
            for (int i = 0; i < 100 && (logs = Directory.GetFiles(Utils.GetTempDirectory(), "MxFGr*.log").Except(before).Where(f => File.ReadAllText(f).Contains("members")).ToArray()).Length == 0; i++)
                Thread.Sleep(100);
            // The log counts one node and no members, the single node of the pressed component's
            // model, not the other model's two.
            Assert.Equal(new[] { "1 nodes, 0 members" }, logs.Select(f => File.ReadAllText(f).Trim().Split(':').Last().Trim()));
        }

        [Fact]
        public void LoginTokenCreatesTheCloudModel()
        {
            var doc = new GH_Document { Context = GH_DocumentContext.Loaded };
            var login = Place(doc, new Login());
            Set(login, "Username", "user"); Set(login, "Password", "secret");
            var cloud = Place(doc, new ModelCreateWs());
            // The cloud model component adds one value list, with "3D-Frame" selected.
            Assert.Equal("3D-Frame", doc.Objects.OfType<GH_ValueList>().Single().ListItems.Single(i => i.Selected).Name);
            Wire(login, "LoginToken", cloud, "LoginToken");
            Solve(doc);

            // The token decrypts to the username and password joined by a comma.
            Assert.Equal("user,secret", EncryptionUtils.Decrypt(Out(login, "LoginToken").Single().ToString()));
            var model = One<ModelGoo>(cloud, "Model").Value;
            // The login token makes a cloud model with the space package project type.
            Assert.Equal((ModelApiType.Cloud, (int)EMxPackageType.MX_SPACE_PACKAGE), (model.ApiType, model.MxModel.Project.Header.ProjectType));
        }

        [Fact]
        public void FrameworkIsRefusedByTheDongleAndCategoriesComeFromTheKernel()
        {
            bool? enabled = null;
            using var done = new ManualResetEventSlim();
            // The callback reports whether the framework is enabled; the test waits up to 10
            // seconds for it.
            MainUtils.CreateFrameworkAsync(ok => { enabled = ok; done.Set(); });
            Assert.True(done.Wait(10000));
            Assert.False(enabled);
            var categories = MainUtils.GetLoadCategories(false);
            // The kernel gives 39 load categories, matching the 39-item list placed by
            // CreateLoadCase.
            Assert.Equal((0, 203, 39), (categories["None"], categories["B - Office areas"], categories.Count));
        }
    }
}
