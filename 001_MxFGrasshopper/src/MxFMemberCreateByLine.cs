/*
 * Defines a Grasshopper component that turns a line into a MemberData whose begin and end nodes
 * are new NodeGoo values at the line's endpoints, and outputs it as a MemberGoo. The node IDs,
 * member ID, description, sections and releases come from the other inputs.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;
using MxFGrasshopper.Resources;
using Grasshopper.Kernel.Parameters;

namespace MxFGrasshopper
{
    public class MxFMemberCreateByLine : GH_Component
    {
        private int _idxLine;
        private int _idxSections;
        private int _idxDescription;
        private int _idxReleases;
        private int _idxNodeBeginId;
        private int _idxNodeEndId;
        private int _idxMemberId;

        public MxFMemberCreateByLine()
          : base("Member: Create by line", // Name
                 "Member", // NickN
                 "Create a MatrixFrame member by line", // Description
                 Defines.MxFrameName, "Create structure")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The input is generic, but SolveInstance reads it as a Line, so a value that cannot
            // become a Line makes the method return with no output.
            _idxLine = pManager.AddGenericParameter("Line", "Line", "Line", GH_ParamAccess.item);
            _idxSections = pManager.AddGenericParameter("Sections", "Sections", "Sections", GH_ParamAccess.item);
            _idxDescription = pManager.AddTextParameter("Description", "Description", "Description", GH_ParamAccess.item, "");
            _idxReleases = pManager.AddGenericParameter("Releases", "Releases", "A list of release objects or text", GH_ParamAccess.list);
            _idxNodeBeginId = pManager.AddIntegerParameter("NodeBeginID", "NodeBeginID", "NodeBeginID", GH_ParamAccess.item, 0);
            _idxNodeEndId = pManager.AddIntegerParameter("NodeEndID", "NodeEndID", "NodeEndID", GH_ParamAccess.item, 0);
            _idxMemberId = pManager.AddIntegerParameter("MemberID", "MemberID", "MemberID", GH_ParamAccess.item, 0);

            // Every input except Line and Sections is optional, and the three ID inputs default to
            // 0.
            pManager[_idxDescription].Optional = true;
            pManager[_idxReleases].Optional = true;
            pManager[_idxNodeBeginId].Optional = true;
            pManager[_idxNodeEndId].Optional = true;
            pManager[_idxMemberId].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(
                new MemberParam(),
                "Member",
                "M",
                "Member",
                GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            var data = new MemberData();
            var line = new Line();
            if (!da.GetData(_idxLine, ref line)) return;
            var nodeBeginId = 0;
            var nodeEndId = 0;
            // The ID reads are unchecked, so a failed read keeps 0. For a line from (0,0,0) to
            // (6,0,0) with IDs 1 and 2, the nodes become (0,0,0) with ID 1 and (6,0,0) with ID 2.
            da.GetData(_idxNodeBeginId, ref nodeBeginId);
            da.GetData(_idxNodeEndId, ref nodeEndId);
            var nodeB = new NodeData(line.From.X, line.From.Y, line.From.Z, nodeBeginId);
            var nodeE = new NodeData(line.To.X, line.To.Y, line.To.Z, nodeEndId);
            // The nodes are stored as NodeGoo, the type that Member: Create tests for its line and
            // Deconstruct tests for its Line output.
            data.NodeBegin = new NodeGoo(nodeB);
            data.NodeEnd = new NodeGoo(nodeE);
            // These reads are unchecked and keep the MemberData defaults on failure, for example
            // an empty Sections string.
            da.GetData(_idxDescription, ref data.Description);
            da.GetData(_idxSections, ref data.Sections);
            da.GetDataList(_idxReleases, data.Releases);
            da.GetData(_idxMemberId, ref data.Id);

            var goo = new MemberGoo(data);
            da.SetData(0, goo);
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override System.Drawing.Bitmap Icon => Resources.Resources.Member_24;

        public override Guid ComponentGuid
        {
            get { return new Guid("31acc026-9ed8-4cbc-89d4-1bddf8cfa474"); }
        }
    }
}
