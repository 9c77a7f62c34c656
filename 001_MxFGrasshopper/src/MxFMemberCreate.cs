/*
 * Defines a Grasshopper component that builds a MemberData from begin and end nodes, sections,
 * description, releases and ID, and outputs it as a MemberGoo together with a Line between the two
 * nodes. The node and section inputs are generic, so they accept node wrappers or other values.
 * The Line output is produced only when both node inputs hold NodeGoo values.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;
using MxFGrasshopper.Resources;
using Grasshopper.Kernel.Parameters;

namespace MxFGrasshopper
{
    public class MxFMemberCreate : GH_Component
    {
        private int _idxNodeBegin;
        private int _idxNodeEnd;
        private int _idxSection;
        private int _idxDescription;
        private int _idxReleases;
        private int _idxId;

        public MxFMemberCreate()
          : base("Member: Create", // Name
                 "Member", // NickN
                 "Create a MatrixFrame member", // Description
                 Defines.MxFrameName, "Create structure")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The two node inputs have no default and are not optional; Sections and Releases are
            // the only inputs marked optional.
            _idxNodeBegin = pManager.AddGenericParameter("NodeBegin", "NodeBegin", "Possible values: node or ID.", GH_ParamAccess.item);
            _idxNodeEnd = pManager.AddGenericParameter("NodeEnd", "NodeEnd", "Possible values: node or ID.", GH_ParamAccess.item);
            _idxSection = pManager.AddGenericParameter("Sections", "Sections", "Possible values: sections or a text", GH_ParamAccess.item);
            _idxDescription = pManager.AddTextParameter("Description", "Description", "Description (text)", GH_ParamAccess.item, "");
            _idxReleases = pManager.AddGenericParameter("Releases", "Releases", "A list of release objects or text", GH_ParamAccess.list);
            _idxId = pManager.AddIntegerParameter("ID", "ID", "ID", GH_ParamAccess.item, 0);

            pManager[_idxSection].Optional = true;
            pManager[_idxReleases].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(
                new MemberParam(),
                "Member",
                "M",
                "Member",
                GH_ParamAccess.item);

            pManager.AddParameter(
                new Param_Line(),
                "Line",
                "L",
                "Line",
                GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            var data = new MemberData();

            // Only the node reads are checked. A failed read of any other input leaves the
            // MemberData default, such as an empty Sections string or an empty Releases list.
            if (!da.GetData(_idxNodeBegin, ref data.NodeBegin)) return;
            if (!da.GetData(_idxNodeEnd, ref data.NodeEnd)) return;
            da.GetData(_idxDescription, ref data.Description);
            da.GetData(_idxSection, ref data.Sections);
            da.GetDataList(_idxReleases, data.Releases);
            da.GetData(_idxId, ref data.Id);

            var goo = new MemberGoo(data);
            // The line is built only when both ends are NodeGoo. For nodes at (0,0,0) and (3,0,4)
            // it joins those points and is 5 long. Otherwise output 1 stays empty while the member
            // is still sent out.
            var nodeGooB = goo.Value.NodeBegin as NodeGoo;
            if (nodeGooB != null)
            {
                var nodeGooE = goo.Value.NodeEnd as NodeGoo;
                if (nodeGooE != null)
                {
                    var line = new Line(new Point3d(nodeGooB.Value.X, nodeGooB.Value.Y, nodeGooB.Value.Z), new Point3d(nodeGooE.Value.X, nodeGooE.Value.Y, nodeGooE.Value.Z));
                    da.SetData(1, line);
                }
            }
            da.SetData(0, goo);
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override System.Drawing.Bitmap Icon => Resources.Resources.Member_24;

        public override Guid ComponentGuid
        {
            get { return new Guid("89d45038-e6f1-426b-9a3d-c2c0b0e27371"); }
        }
    }
}
