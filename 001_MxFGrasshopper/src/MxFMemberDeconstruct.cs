/*
 * Defines a Grasshopper component that splits a MemberGoo back into its begin and end nodes,
 * sections, description, releases, ID and a Line between the nodes. Every output except Line is
 * set from the member as stored. Line is produced only when both node fields hold NodeGoo values.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using MxFGrasshopper.Resources;

namespace MxFGrasshopper
{
    public class MxFMemberDeconstruct : GH_Component
    {
        private int _idxNodeBegin;
        private int _idxNodeEnd;
        private int _idxSection;
        private int _idxDescription;
        private int _idxReleases;
        private int _idxId;
        private int _idxAsLine;

        public MxFMemberDeconstruct()
          : base("Member: Deconstruct", // Name
                 "Member: Deconstruct", // Nickname
                 "Deconstruct a MatrixFrame member", // Description
                 Defines.MxFrameName, "Deconstruct")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new MemberParam(), "Member", "M", "Member", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Output indices are kept in fields, so SolveInstance writes each output through its
            // field rather than a fixed number.
            _idxNodeBegin = pManager.AddGenericParameter("NodeBegin", "NodeBegin", "Possible values: node or ID.", GH_ParamAccess.item);
            _idxNodeEnd = pManager.AddGenericParameter("NodeEnd", "NodeEnd", "Possible values: node or ID.", GH_ParamAccess.item);
            _idxSection = pManager.AddGenericParameter("Sections", "Sections", "Possible values: sections or a text", GH_ParamAccess.item);
            _idxDescription = pManager.AddTextParameter("Description", "Description", "Description (text)", GH_ParamAccess.item);
            _idxReleases = pManager.AddTextParameter("Releases", "Releases", "Releases (text)", GH_ParamAccess.item);
            _idxId = pManager.AddIntegerParameter("ID", "ID", "ID", GH_ParamAccess.item);
            _idxAsLine = pManager.AddParameter(new Param_Line(), "Line", "Line", "Line", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            MemberGoo gooData = null;
            // Without a member on input 0 the method returns and no output is set.
            if (!da.GetData(0, ref gooData)) return;
            var nodeB = gooData.Value.NodeBegin as NodeGoo;
            var nodeE = gooData.Value.NodeEnd as NodeGoo;

            // The node and section fields are passed on as the stored objects, whether they are
            // node wrappers or other values.
            da.SetData(_idxNodeBegin, gooData.Value.NodeBegin);
            da.SetData(_idxNodeEnd, gooData.Value.NodeEnd);
            da.SetData(_idxSection, gooData.Value.Sections);
            da.SetData(_idxDescription, gooData.Value.Description);
            // Releases are joined into one text with commas, using each element's string form. Two
            // releases a and b give "a,b", and an empty list gives an empty string.
            da.SetData(_idxReleases, string.Join(",", gooData.Value.Releases));
            da.SetData(_idxId, gooData.Value.Id);
            // This return comes after all other outputs are set, so only Line is left empty when
            // either end is not a NodeGoo.
            if (nodeB is null || nodeE is null) return;
            var line = new Line(new Point3d(nodeB.Value.X, nodeB.Value.Y, nodeB.Value.Z), new Point3d(nodeE.Value.X, nodeE.Value.Y, nodeE.Value.Z));
            da.SetData(_idxAsLine, line);
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override System.Drawing.Bitmap Icon => Resources.Resources.Member_24;

        public override Guid ComponentGuid
        {
            get { return new Guid("1dad1122-6c77-4784-8c52-5e9169e29d23"); }
        }
    }
}
