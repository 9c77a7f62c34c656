/*
 * Wraps a LoadCombData so it can pass between Grasshopper components. The value may be null,
 * IsValid reports true in every case, and ToString gives a fixed label rather than the contents.
 */
using Grasshopper.Kernel.Types;
namespace MxFGrasshopper
{
    public class LoadCombGoo : GH_Goo<LoadCombData>
    {

        public LoadCombGoo()
        {
            this.m_value = null;
        }
        public LoadCombGoo(LoadCombData loadCombData)
        {
            this.m_value = loadCombData;
        }

        /// <summary>
        /// The copy wraps the same LoadCombData instance, so a change made through either wrapper
        /// is seen by both.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new LoadCombGoo(this.m_value);
        }

        public override string ToString()
        {
            return Defines.MxFrameName + ": LoadComb";
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override string TypeName
        {
            get { return "LoadComb"; }
        }

        public override string TypeDescription
        {
            get { return "LoadComb"; }
        }
    }
}
