/*
 * Wraps ResultsData for passing between components. Duplicate wraps the same ResultsData reference
 * in a new goo, and IsValid reports true even when the value is null.
 */
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper
{
    public class ResultsGoo : GH_Goo<ResultsData>
    {
        public ResultsGoo()
        {
            m_value = null;
        }

        public ResultsGoo(ResultsData data)
        {
            m_value = data;
        }

        public override IGH_Goo Duplicate() => new ResultsGoo(m_value);

        public override string ToString() => Defines.MxFrameName + ": Results";

        public override bool IsValid => true;

        public override string TypeName => "Results";

        public override string TypeDescription => "Results";
    }
}
