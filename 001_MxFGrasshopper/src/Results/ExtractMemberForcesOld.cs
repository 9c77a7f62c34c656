/*
 * Obsolete, hidden results component that registers no parameters and does nothing when solved.
 * Its fixed ComponentGuid lets saved documents that contain it still find the type.
 */
using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using System;
using System.Drawing;

namespace MxFGrasshopper
{
    [Obsolete]
    public class ExtractMemberForcesOld : GH_Component
    {
        public ExtractMemberForcesOld()
          : base("Member forces", "Member forces", "Member forces", Defines.MxFrameName, "Results")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {

        }

        protected override void SolveInstance(IGH_DataAccess da)
        {

        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override Bitmap Icon => Resources.Resources.MxFrame_24;

        public override Guid ComponentGuid => new Guid("d236c95f-ea4c-40e7-8951-b28bb852acd3");
    }
}
