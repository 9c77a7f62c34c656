/*
 * These tests exercise the bridge types behind the components without a canvas. They cover the
 * structure model and its save and load, ID merging when objects are added, label and placement
 * parsing, value translation, results JSON and XML parsing, the project manager together with the
 * tools documents, and a few utilities. The project manager and the tools document list are
 * process-wide, so tests that use them reset or read their current state rather than assume a
 * fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brinofen;
using Brinofen.StructureDef;
using Brinofen.Xml;
using Xunit;
using Structure = Brinofen.Xml.Structure;

namespace MxF.Tests
{
    public class ConnectorTests
    {
        private static Structure Beam(out long n1, out long n2, out long m1)
        {
            var s = new Structure();
            // IDs are handed out from 1, so later tests can refer to the nodes as N1 and N2 and to
            // the member as M1.
            n1 = s.AddNode(new Node(0, 0, 0));
            n2 = s.AddNode(new Node(6, 0, 0));
            int sec = s.AddSection(new Section(s, "HE240A", "S235", false, "", 0, true, true));
            m1 = s.AddMember(new Member(n1, n2, sec.ToString(), "", 0, 0, "", "", 1));
            return s;
        }

        [Fact]
        public void MxmlModelIsSavedAndLoadedWithItsStructureAndProperties()
        {
            var model = new Model { Properties = new Properties() };
            model.Structure = Beam(out var n1, out var n2, out var m1);
            // Three "Fixed" directions and three spring values of "0" are stored as the packed
            // code "F|F|F|0|0|0".
            model.Structure.AddSupport(new Support(model.Structure, "Fixed", "Fixed", "Fixed", "0", "0", "0", 0, 0, 0, "N1", "", "left"));
            model.Structure.AddLCase(new LoadCase("dead", "Permanent actions", "", "None", 0, 0, false, 0, 0, 0, "", false));
            // The value is given in thousandths, as the parse tests below show with "10000"
            // becoming 10. The end position "L" stands for the member length.
            model.Structure.AddLoad(new Load((long)Load.ELoadType.LOAD_Q, "10000", "10000", "0", "L", (long)Load.ELoadsDirection.DIRECTION_Z, (int)m1, 1));
            var file = Path.Combine(Path.GetTempPath(), "mxf-model-" + Guid.NewGuid() + ".mxml");

            model.Save(file);
            var loaded = Model.Load(file);

            // The saved file is expected to hold an LGen element even though no load generator was
            // set.
            Assert.Contains("<LGen>", File.ReadAllText(file));
            Assert.Equal(2, loaded.Structure.ListNodes.Count);
            // The member refers to its section by ID, stored as text.
            Assert.Equal("1", loaded.Structure.ListMembers[0].s);
            Assert.Equal("F|F|F|0|0|0", loaded.Structure.ListSupports[0].sFFS);
            Assert.Equal("L", loaded.Structure.ListLoads[0].Placement.GetPosEndStr(3));
            var placement = loaded.Structure.ListLoads[0].Placement;
            // Setting positions by string replaces the symbolic "L" with the number 2.
            placement.SetPosByString("0", "2");
            Assert.Equal("2", placement.GetPosEndStr(3));                // a number replaces L
            // A placement code with too few parts is rejected.
            Assert.False(placement.Decode("1|2"));
            Assert.True(Model.LoadStructure(loaded.GetStructureXML(), out var again));
            Assert.Equal("dead", again.ListLCases[0].descr);
            // A missing file yields null instead of an exception.
            Assert.Null(Model.Load(file + ".missing"));

            // A lone high surrogate cannot be encoded, so Save must throw.
            loaded.Structure.ListLCases[0].descr = "\uD800";                   // a text cut inside a character
            Assert.ThrowsAny<Exception>(() => loaded.Save(file));
            // Opening the file with no sharing succeeds only if the failed save released its
            // handle.
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }   // the file is not left open
        }

        [Fact]
        public void StructureMergesEqualObjectsAndMapsTheirIds()
        {
            // Add methods return the ID actually used. An object equal to an existing one returns
            // that object's ID, and the merged ID is remembered so that later references to it are
            // mapped.
            var s = new Structure();
            Assert.Equal(5, s.AddNode(new Node(1, 0, 0), 5));
            Assert.Equal(5, s.AddNode(new Node(1, 0, 0), 9));            // same place: merged into 5
            // After nodes 5 and 9 merged, the next new node gets 2.
            Assert.Equal(2, s.AddNode(new Node(2, 0, 0)));
            // A new position under an existing ID moves that node instead of adding one.
            Assert.Equal(5, s.AddNode(new Node(1, 0, 4), 5));            // same ID: node 5 moved
            Assert.Equal(3, s.AddMaterial(new Material("S235"), 3));
            Assert.Equal(3, s.AddMaterial(new Material("S235"), 4));
            var sec = new Section(s, "HE240A", "", true, "S355", 0, true, false) { mat = 4 };
            Assert.Equal(1, s.AddSection(sec));
            // The section asked for material 4, which had been merged into 3. The reference
            // follows the merge when the section is added.
            Assert.Equal(3, sec.mat);                                     // merged material id followed
            Assert.Equal(1, sec.bimat);
            Assert.Equal((int)Section.EBracingType.EBR_TENSION_ONLY, sec.bt);
            Assert.Equal(1, s.AddSection(new Section("HE240A", 3, 0.0), 8)); // same section: merged into 1
            Assert.Equal(1, s.AddSection(new Section("HE240A", 4, 0.0), 9)); // merged material: the same section
            Assert.Equal(2, s.AddRelease(new Release("0", "", "", "", "", ""), 2));
            Assert.Equal(2, s.AddRelease(new Release("0", "", "", "", "", ""), 6));

            // The member names node 9, section 8 and release 6, all of which were merged earlier.
            // Adding the member rewrites them to 5, 1 and 2, and the release list is rewritten
            // from the "id(pos)" form to "id:pos".
            var m = new Member(9, 2, "8", "", 0, 0, "6(0),6(L)", "", 1);
            s.AddMember(m);
            Assert.Equal((5L, 2L), (m.nb, m.ne));
            Assert.Equal("1", m.s);
            Assert.Equal("2:0,2:L", m.r);
            Assert.Equal(1, s.AddMember(new Member(5, 2, 1)));             // same nodes: the same member
            // Two members match when their node IDs match after mapping, so node 9 counts as node
            // 5.
            Assert.Equal(1, s.AddMember(new Member(9, 2, 1)));             // merged node: the same member

            Assert.True(s.AddLComb(new LoadComb("", 1, 2, "0:1.2")));
            // A load combination equal to one already added is refused, which gives false.
            Assert.False(s.AddLComb(new LoadComb("", 1, 2, "0:1.2")));
            Assert.Equal(1, s.AddGeometry(new Geometry { x = 1 }));
            // An equal geometry asked for ID 4 still gets the existing ID 1.
            Assert.Equal(1, s.AddGeometry(new Geometry { x = 1 }, 4));
            Assert.True(s.AddGridline(new Gridline(0, 0, 0, "A", 1)));
            // A gridline at an existing position is refused even under another name.
            Assert.False(s.AddGridline(new Gridline(0, 0, 0, "B", 1)));
            Assert.Equal(1, s.AddShape(new Shape { val = "c" }));
            Assert.Equal(1, s.AddShape(new Shape { val = "c" }));
            // A plate keeps the ID it was asked for.
            Assert.Equal(7, s.AddPlate(new Plate(), 7));
            Assert.Equal(1, s.AddRegion(new Region()));
            Assert.Equal(1, s.AddRigidLink(new RigidLink(0, 0, 1)));
            Assert.Equal(1, s.AddElasticFound(new ElasticFoundation(1, 2)));
        }

        [Theory]
        [InlineData("L", 6.0, Support.ESupportPosition.End)]
        [InlineData("H", 3.0, Support.ESupportPosition.OnDist)]
        [InlineData("Q", 1.5, Support.ESupportPosition.OnDist)]
        [InlineData("3Q", 4.5, Support.ESupportPosition.OnDist)]
        [InlineData("2", 2.0, Support.ESupportPosition.OnDist)]
        [InlineData("0", 0.0, Support.ESupportPosition.Begin)]
        public void SupportOnMemberIsPlacedByDistance(string distance, double position, Support.ESupportPosition where)
        {
            var s = Beam(out _, out _, out var m1);
            var sup = new Support(s, "Fixed", "Fixed", "2.5", "0", "0", "0", 0, 0, 0, "M1", distance, "");
            Assert.True(sup.IsOnMember());
            Assert.Equal((m1, position, where), sup.GetPosOnMember(s));
            // The spring value "2.5" is stored multiplied by 1000 as "2500", while "Fixed" becomes
            // F.
            Assert.Equal("F|F|2500|0|0|0", sup.sFFS);
        }

        [Fact]
        public void SupportLabelsNameNodesAndMembersOfTheStructure()
        {
            var s = Beam(out _, out var n2, out var m1);
            var onNode = new Support(s, "Fixed", "Fixed", "Fixed", "0", "0", "0", 0, 0, 0, "N2", "", "");
            Assert.True(onNode.IsOnNode() && onNode.IsValid);
            // A support on node N2 is reported as lying on member M1 at its end, 6 m from the
            // begin.
            Assert.Equal((m1, 6.0, Support.ESupportPosition.End), onNode.GetPosOnMember(s));
            // N7 names no node and X1 uses an unknown prefix, so neither support is valid.
            Assert.False(new Support(s, "F", "F", "F", "F", "F", "F", 0, 0, 0, "N7", "", "").IsValid);
            Assert.False(new Support(s, "F", "F", "F", "F", "F", "F", 0, 0, 0, "X1", "", "").IsValid);
            // The lowercase "l" is accepted as the member-length code.
            Assert.Equal(Placement.EStyle.ES_MEMBER_LENGTH, Support.AsPlacedOnMember("F", "F", "F", "F", "F", "F", 1, "l").eStyle);
        }

        [Fact]
        public void DefinitionsAndStructureUtilitiesTranslateValuesAndLabels()
        {
            // Spring values are written as "F" for fixed, "0" for free, or the number times 1000.
            // The reverse conversion divides by 1000 again.
            Assert.Equal("F", StructureUtils.SpringValToInternal("fixed"));
            Assert.Equal("2500", StructureUtils.SpringValToInternal("2.5"));
            Assert.Equal("0", StructureUtils.SpringValToInternal("free"));
            Assert.Equal("Fixed", StructureUtils.SpringValFromInternal("F"));
            Assert.Equal("2.5", StructureUtils.SpringValFromInternal("2500"));

            var s = Beam(out _, out _, out _);
            // Labels are a prefix N or M followed by an ID that must exist in the structure. A
            // bare prefix or an unknown ID gives 0 and Undef.
            Assert.Equal((2, StructureUtils.EObjType.Node), StructureUtils.GetNodeMembID(s, "N2"));
            Assert.Equal((1, StructureUtils.EObjType.Member), StructureUtils.GetNodeMembID(s, "M1"));
            Assert.Equal((0, StructureUtils.EObjType.Undef), StructureUtils.GetNodeMembID(s, "M2"));
            Assert.Equal((0, StructureUtils.EObjType.Undef), StructureUtils.GetNodeMembID(s, "N"));

            // Both "id:val" and "id(val)" are read. Lowercase codes are uppercased, numbers are
            // normalized ("1.50" becomes "1.5"), and a bare ID means L. Only the first five
            // results are checked.
            Assert.Equal(new List<(int, string)> { (1, "0"), (2, "L"), (3, "H"), (4, "1.5"), (5, "L") },
                StructureUtils.ParsePlacementString("1:0,2(L),3(h),4:1.50,5,(6)(7),8:bad").Select(x => (x.id, x.val)).Take(5).ToList());
            // Formatting reverses the parsing, and a lone entry at L is written as its bare ID.
            Assert.Equal("1:0,2:L", Member.FormatPlacementString(new List<(int, string)> { (1, "0"), (2, "L") }));
            Assert.Equal("3", Member.FormatPlacementString(new List<(int, string)> { (3, "L") }));

            // The situation chooses the prefix. For CHARACTERISTIC_W1 the number is left out, and
            // SIZE gives an empty name.
            Assert.Equal("Pe.C.3", StructureUtils.FormatLCombName("3", LoadComb.ESituation.LCOMB_1ST));
            Assert.Equal("Ch.C.(w1)", StructureUtils.FormatLCombName("3", LoadComb.ESituation.CHARACTERISTIC_W1));
            Assert.Equal("", StructureUtils.FormatLCombName("3", LoadComb.ESituation.SIZE));
            Assert.Equal("B.G.2", Labels.LoadCase(2));
            Assert.Equal("O", Labels.Support(null));

            var calcs = new List<LoadCalc> { new LoadCalc { key = "g", val = 2.5 } };
            // A number is divided by 1000. A name from the calculation list is used as it stands
            // with its sign, so "-g" gives -2.5, and an unknown name gives 0.
            Assert.Equal(10.0, StructureUtils.ParseLoadValue("10000", calcs));
            Assert.Equal(-2.5, StructureUtils.ParseLoadValue("-g", calcs));
            Assert.Equal(0.0, StructureUtils.ParseLoadValue("h", calcs));
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under Dutch culture the comma is the decimal mark, yet "2.5" still parses as 2.5, so
            // the parse does not follow the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("nl-NL");
            try { Assert.Equal(0.0025, StructureUtils.ParseLoadValue("2.5", calcs)); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            Assert.True(StructureUtils.IsNodalLoad(Load.ELoadType.LOAD_U));
            Assert.False(StructureUtils.IsMemberLoad(Load.ELoadType.LOAD_SPRING));

            var lc = new LoadCase("imposed", "Imposed loads", "+", "B - Office areas", 2, 0, true, 0.5, 0.5, 0.3, "0.7", false);
            // The type text, the category text and the three factors are translated into the
            // numeric codes asserted here.
            Assert.Equal((2, 21, 203, 2, -1, 1), (lc.type, lc.act, lc.lcat, lc.flr, lc.fld, (int)lc.upsi));
            Assert.Equal((int)LoadComb.ELCombWindFilter.ELCWF_POS_FAVOURABLE, lc.fltr);
            // An unknown type text still gets the category code from the category text.
            Assert.Equal(322, new LoadCase("x", "bad", "", "C1 - Tables(standard buildings)", 0, 0, false, 0, 0, 0, "", false).lcat);
            // The situation table is keyed by the lowercase prefix.
            Assert.Equal(LoadComb.ESituation.ACCIDENTAL, LoadCombinations.mLCombSit["ac.c."]);
            Assert.Equal(LoadGen.EImposedLoadCat.IA_STAIRS, LoadCases.mImposedLoadCat["I - (A - Stairs)"]);
            Assert.True(TimberCC.ECheck.E_FULL_CHECK.HasFlag(TimberCC.ECheck.E_BUCKLING_CHECK));
            Assert.Equal((int)LoadComb.EStyle.Enabled, (int)LoadComb.EUsage.GeneralUse);
        }

        [Fact]
        public void ResultsJsonIsReadFromEveryRoot()
        {
            // One payload is wrapped as "result", wrapped as "output", or given bare. All three
            // must arrive in output.
            const string data = "{\"results\":{\"combinations\":[{\"id\":1,\"name\":\"B.G.1\"}]}}";
            foreach (var json in new[] { "{\"result\":" + data + "}", "{\"output\":" + data + "}", data })
                Assert.Equal("B.G.1", MxFJsonRoot<MxFResultsJson.Result>.Deserialize<MxFResultsJson>(json).output.results.combinations[0].name);
            var failed = MxFJsonRoot<MxFResultsJson.Result>.Deserialize<MxFResultsJson>("{\"error\":{\"message\":\"m\",\"details\":{\"message\":\"detail\"}}}");
            // When the error has details, their message is returned instead of the top-level
            // message.
            Assert.Equal("detail", failed.error.GetMessage());
            Assert.Null(failed.output);
            // The JSON literal null gives an empty root instead of an exception.
            Assert.Null(MxFJsonRoot<MxFResultsJson.Result>.Deserialize<MxFResultsJson>("null").output);
        }

        [Fact]
        public void ResultsXmlIsParsedPerTable()
        {
            var s = Beam(out _, out _, out _);
            s.AddSupport(new Support(1, "F|F|F|0|0|0"));
            // Rows naming objects that are not in the structure (M2, support 9) must be dropped,
            // and the unknown Other table must be ignored.
            const string xml = "<mxf><results>" +
                "<NodalForces><r Member=\"M1\" NodeBegin=\"N1\" NodeEnd=\"N2\" LC=\"1\" Sit=\"0\" TC=\"T\" VzBegin=\"30.004\" VzEnd=\"-30\"/><r Member=\"M2\" LC=\"1\"/></NodalForces>" +
                "<MemberForces><r Member=\"M1\" Field=\" 1 \" PosBegin=\"0\" PosEnd=\"6\" LC=\"2\" Sit=\"1\" Mymax=\"45.0049\" xMymax=\"3\"/></MemberForces>" +
                "<SupportReactions><r Support=\"1\" Position=\"0.12345\" LC=\"1\" Z=\"30.0004\"/><r Support=\"9\" LC=\"1\"/></SupportReactions>" +
                "<NodalDisplacements><r Node=\"N2\" LC=\"1\" RY=\"0.001234567\"/></NodalDisplacements>" +
                "<Deflections><r Member=\"M1\" Field=\"1\" LC=\"1\" DeflZ=\"0.0123456\" DeflZDist=\"3\"/></Deflections>" +
                "<Other><x/></Other></results></mxf>";

            Assert.True(MxFResParseUtils.ParseResultsXML(xml, s, (ulong)ProjStyle.Nd_Z, out var r));
            var nf = r.NodalForces[1].LcRes.Single();
            // LC 1 with Sit 0 is labelled as load case "B.G.1", and 30.004 is rounded to 30.0.
            // Index 2 of the force arrays is the Z direction.
            Assert.Equal(("B.G.1", "T", 30.0, -30.0), (nf.LCase, nf.Tc, nf.ForcesBeg[2], nf.ForcesEnd[2]));
            Assert.False(r.NodalForces.ContainsKey(2));
            var field = r.MemberForces[1].Fields["1"];
            // The field key " 1 " is trimmed, positions get three decimals, and LC 2 with Sit 1
            // becomes the combination label "Pe.C.2". In the force array, index 10 holds the
            // maximum moment and index 16 its position.
            Assert.Equal(("0.000", "6.000", "Pe.C.2", "45", "3"), (field.PosBeg, field.PosEnd, field.LcRes[0].LCase, field.LcRes[0].Forces[10], field.LcRes[0].Forces[16]));
            // A support row with a Position is a support on a member, and the position is rounded
            // to 0.123.
            Assert.Equal((0.123, 30.0, SuppReactions.EObjType.Member), (r.SuppReactions[1].Position, r.SuppReactions[1].LcRes[0].Reactions[2], r.SuppReactions.EType));
            Assert.Single(r.SuppReactions);
            // Displacements and deflections are rounded to four decimals, so 0.001234567 becomes
            // 0.0012.
            Assert.Equal(0.0012, r.NodalDispl[2].LcRes[0].Displ[4]);
            Assert.Equal(0.0123, r.MemberDefl[1].Fields["1"].LcRes[0].Defls[1]);
            // Empty XML is reported as a failed parse.
            Assert.False(MxFResParseUtils.ParseResultsXML("", s, 0, out _));

            var style = (ulong)(ProjStyle.Nd_X | ProjStyle.Nd_Z | ProjStyle.Nd_Ry | ProjStyle.Nd_NxTc | ProjStyle.Nd_QzMy);
            // The style flags pick the columns: Nd_NxTc adds Nx and turns on showTc, and Nd_QzMy
            // adds Vz and My.
            Assert.Equal(new[] { "Nx", "Vz", "My" }, ResultsNames.NodalForces(style, out var showTc).Select(x => x.Item2));
            Assert.True(showTc);
            Assert.Equal(new[] { "X", "Z", "Ry" }, ResultsNames.NodalDisplacements(style).Select(x => x.Item2));
            Assert.Equal(new[] { "X", "Z", "My" }, ResultsNames.SupportReactions(style).Select(x => x.Item2));
            Assert.Equal(11, ResultsNames.MemberForces(style).Count);
            Assert.Equal(8, ResultsNames.MemberDeflections(style).Count);
        }

        [Fact]
        public void ProjectManagerKeepsProjectsAndToolsDocumentsInStep()
        {
            var pm = ProjectManager.Current();
            // The manager is a single shared instance, so it is reset first.
            pm.Reset();
            var a = pm.AddProject("A", 1, "");
            a.mxmlData = "<mxf><unitychecks><uc val=\"0.8\" type=\"3\"/><uc val=\"1.2\" type=\"1\"/></unitychecks></mxf>";
            // The largest unity check wins: 1.2, of type 1. Since it is above 1, the status is
            // "not OK".
            a.UpdateMaxUC();
            a.Status = 0.5;
            pm.AddProject("B", 1, "");
            int doc = ToolsUtils.AddNewMasonryDocument(ToolsDef.MasonryEdtWall, new MxTMasonry(0.1, 1, 2));

            var name = "  A ";
            // The name is trimmed in place to "A", which clashes with the existing project.
            // Passing that project as the one being renamed allows the name.
            Assert.False(ProjectManager.ValidateProjectName(ref name, out var error));
            Assert.Equal("A project named \"A\" already exists.", error);
            Assert.True(ProjectManager.ValidateProjectName(ref name, out _, a));
            name = " ";
            Assert.False(ProjectManager.ValidateProjectName(ref name, out error));
            Assert.Equal("Please enter a project name.", error);

            pm.VerifyTools();
            // VerifyTools adds one project per tools document. The document list is shared with
            // other tests, so its size is read here instead of being fixed.
            Assert.Equal(2 + Tools.GetDocsData().Count, pm.Projects.Count);
            Assert.Equal(doc, pm.Find(doc, ToolsDef.MasonryEdtWall).DocID);
            Assert.Equal(("1.20", ECCResult.ECCR_CHECKNOTOK, "1.20", "50%"), (a.MaxUCEx, a.MaxUCType, pm.MaxUCEx, a.StatusEx));
            // Moving the last project to the front also moves its tools document to the front of
            // the document list. Moving to an index one past the end is refused.
            Assert.True(pm.Move(pm.Projects.Count - 1, 0));
            Assert.False(pm.Move(0, pm.Projects.Count));
            Assert.Equal(doc, Tools.GetDocsData().Keys.First());
            var first = pm.Projects[0];
            Assert.True(pm.Move(0, 1));
            Assert.Same(first, pm.Projects[1]);

            a.MembersLink = "3:1,4:2";
            a.Engineer = "E";
            var xml = pm.SaveXML();
            Assert.True(pm.LoadXML(xml));
            var loaded = pm.Find("A");
            // MembersLink, the maximum unity check and Engineer are kept through the XML round
            // trip, while Preview is not saved.
            Assert.Equal(("3:1,4:2", 1.2, "E"), (loaded.MembersLink, loaded.MaxUC, loaded.Engineer));
            Assert.Null(loaded.Preview);
            Assert.True(pm.Remove(loaded));
            // A project with no unity checks shows "N/A".
            Assert.Equal("N/A", new Brinofen.Project(1, "C", "").MaxUCEx);

            Assert.True(pm.LoadXML("<pm name=\"P\"><p pt=\"0\" name=\"\"><mxf/></p></pm>"));   // a nameless project is skipped
            Assert.Null(pm.Find(""));
            pm.JobNumber = null;
            // Without a job number, Title falls back to the manager's name.
            Assert.Equal("P", pm.Title);
        }

        [Fact]
        public void ToolsDocumentsAreCreatedForBeamsAndMasonry()
        {
            var beam = new MxTBeam(5, "HE240A", "S235");
            int id = ToolsUtils.AddNewBeamDocument(ToolsDef.SteelEdtCross, beam);
            Assert.True(id > 0);
            // A null beam produces no document and returns -1.
            Assert.Equal(-1, ToolsUtils.AddNewBeamDocument(ToolsDef.SteelEdtCross, null));
            Assert.Equal(ToolsDef.SteelEdtCross, Tools.GetDocsData()[id]);
            Assert.Equal("HE240A", MxTBeam.DeserializeValue(beam.GetSerializedValue()).Section);
            Assert.Equal(0.3, MxTMasonry.DeserializeValue(new MxTMasonry(0.3, 1, 2).GetSerializedValue()).Thickness);
            var infos = new List<ToolsUtils.ToolsDocInfo>();
            ToolsUtils.GetToolsDocInfos(infos);
            // One info entry per document type that the tools support, nine in all.
            Assert.Equal(9, infos.Count);
        }

        [Fact]
        public void EncryptionRoundTrips()
        {
            // The token differs from the input and decrypts back to it exactly.
            var token = EncryptionUtils.Encrypt("user,secret");
            Assert.NotEqual("user,secret", token);
            Assert.Equal("user,secret", EncryptionUtils.Decrypt(token));
        }

        [Fact]
        public void UtilitiesSerializeAndStartMatrixFrame()
        {
            var model = new Model { Structure = Beam(out _, out _, out _) };
            var xml = Utils.SerializeToXML(model);
            Assert.True(Utils.Deserialize(xml, typeof(Model), out var back));
            Assert.Equal(2, ((Model)back).Structure.ListNodes.Count);
            Assert.Equal("mxf", Utils.ModelToXmlDocument(model).DocumentElement.Name);
            Assert.Contains("<nodes>", Utils.ExportXmlDocToXml(Utils.XmlToXmlDocument(xml)));
            Assert.StartsWith(Path.Combine(Utils.GetTempDirectory(), "f"), Utils.GetTempFilePath("f", "mxml"));
            // AlmostEquals treats a difference of 1e-10 as equal, and MMToM divides by 1000.
            Assert.True(1.0.AlmostEquals(1.0 + 1e-10) && 2.0.MoreThan(1.0) && 1.0.LessThan(2.0));
            Assert.Equal(0.5, 500.0.MMToM());

            Assert.True(Utils.IsMxFrameInstalled());
            var file = Utils.GetTempFilePath("open", "mxml");
            model.Save(file);
            Assert.True(Utils.OpenWithMxFrame(file, false, true));
            // The model opened here has 2 nodes and 1 member, and the log next to it is expected
            // to record exactly that.
            Assert.Equal($"MatrixFrame opened {file}: 2 nodes, 1 members", File.ReadAllText(file + ".log").Trim());

            // CursorWait shows the wait cursor while it lives and clears it when disposed.
            using (new Utils.CursorWait())
                Assert.True(Application.UseWaitCursor);
            Assert.False(Application.UseWaitCursor);
        }

        [Fact]
        public void TextsAreLookedUpById()
        {
            Assert.Equal("This object can't be added to the model.", LanguageUtils.Lng("IDL_MXDYNAMO_ERROR_OBJECTCANTBEADDED"));
            // An unknown text ID is returned unchanged.
            Assert.Equal("IDL_UNKNOWN", LanguageUtils.Lng("IDL_UNKNOWN"));
            Assert.Equal("2D-Frame", LanguageUtils.GetMxFramePTText(EMxPackageType.PT_2DFRAME));
            Assert.Equal("3D-Full", LanguageUtils.GetMxFramePTText(EMxPackageType.PT_3DFULL));
            Assert.Equal("IDL_OTHER", Language.GetString("IDL_OTHER"));
            // Nine project types are listed.
            Assert.Equal(9, Brinofen.StructureDef.Project.mProjectTypeR.Count);
        }
    }
}
