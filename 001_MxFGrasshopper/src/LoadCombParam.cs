/*
 * Declares the hidden Grasshopper parameter type that carries LoadCombGoo values; the load
 * combination component uses it as its output.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper
{
    public class LoadCombParam : GH_Param<LoadCombGoo>
    {
        public LoadCombParam() : base(new GH_InstanceDescription("LoadCombination", "LC", "LoadCombination", "MxFrame.Params")) { }

        public override Guid ComponentGuid
        {
            get { return new Guid("0ccc6a10-b113-4dad-8ec9-5ffe8b9860c3"); }
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
