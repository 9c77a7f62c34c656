/*
 * Declares the hidden Grasshopper parameter type that carries NodeGoo values between components.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper
{
    public class NodeParam : GH_Param<NodeGoo>
    {
        public NodeParam() : base(new GH_InstanceDescription("Node", "N", "Node", "MxFrame.Params")) { }

        public override Guid ComponentGuid
        {
            get { return new Guid("35362501-68d2-450d-bc83-691379a29aa5"); }
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
