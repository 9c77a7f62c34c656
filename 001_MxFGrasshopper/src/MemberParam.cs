/*
 * Declares the hidden Grasshopper parameter type that carries MemberGoo values, used by the member
 * create and deconstruct components.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper
{
    public class MemberParam : GH_Param<MemberGoo>
    {
        public MemberParam() : base(new GH_InstanceDescription("Member", "M", "Member", "MxFrame.Params")) { }

        public override Guid ComponentGuid
        {
            get { return new Guid("65a05404-5c95-4ab0-822f-ff791e2b0a50"); }
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
    }
}
