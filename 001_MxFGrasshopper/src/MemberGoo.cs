/*
 * Wraps a MemberData so it can pass between Grasshopper components. IsValid reports true even when
 * the value is null, and ToString gives a fixed label.
 */
using Grasshopper.Kernel.Types;
namespace MxFGrasshopper
{
    public class MemberGoo : GH_Goo<MemberData>
    {

        public MemberGoo()
        {
            this.m_value = null;
        }
        public MemberGoo(MemberData memberData)
        {
            this.m_value = memberData;
        }

        /// <summary>
        /// The copy wraps the same MemberData instance, so changes through one wrapper show in the
        /// other.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new MemberGoo(this.m_value);
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override string TypeName
        {
            get { return "Member"; }
        }

        public override string TypeDescription
        {
            get { return "Member."; }
        }

        public override string ToString()
        {
            return Defines.MxFrameName + ": Member";
        }
    }
}
