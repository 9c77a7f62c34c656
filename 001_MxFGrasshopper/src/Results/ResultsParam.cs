/*
 * Parameter type carrying ResultsGoo, used as the Results input of the extract and export
 * components. It is hidden from the toolbar.
 */
using Grasshopper.Kernel;
using System;

namespace MxFGrasshopper
{
    public class ResultsParam : GH_Param<ResultsGoo>
    {
        public ResultsParam()
          : base(new GH_InstanceDescription("Results", "R", "Results", "MxFrame.Params")) { }

        public override Guid ComponentGuid => new Guid("8c322365-3189-42b3-8f62-d45d8db7e0fe");

        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
