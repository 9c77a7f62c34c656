/*
 * Obsolete, hidden component with no inputs, no outputs and an empty solve, so placing it does
 * nothing. Its ComponentGuid still identifies it in saved documents.
 */
using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using System;
using System.Drawing;

namespace MxFGrasshopper
{
    [Obsolete]
    public class RunSteelCheck : GH_Component
    {
        public RunSteelCheck()
          : base("Run steel check", "Run steel check", "Run steel check", Defines.MxFrameName, "Actions & Model")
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

        /// <summary>
        /// The fixed GUID is what lets saved documents that reference this component resolve it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("3160e4b1-a8f0-4029-92f2-23b14eee786f");
    }
}
