/*
 * Declares the hidden Grasshopper parameter type that carries LoadCaseGoo values; the load case
 * component uses it as its output.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper
{
    public class LoadCaseParam : GH_Param<LoadCaseGoo>
    {
        public LoadCaseParam() : base(new GH_InstanceDescription("Load case", "LC", "Load case", "MxFrame.Params")) { }

        public override Guid ComponentGuid
        {
            get { return new Guid("76bb904e-a764-487b-a916-8acae66a6f35"); }
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
