/*
 * Wraps LoadCaseData so Grasshopper can pass it between components; Duplicate builds a new wrapper
 * around the same LoadCaseData instance, and IsValid is true even when the value is null.
 */
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper;
public class LoadCaseGoo : GH_Goo<LoadCaseData>
{
  public LoadCaseGoo()
  {
    m_value = null;
  }

  public LoadCaseGoo(LoadCaseData loadCaseData)
  {
    m_value = loadCaseData;
  }

  public override IGH_Goo Duplicate()
  {
    return new LoadCaseGoo(m_value);
  }

  public override string ToString()
  {
    return Defines.MxFrameName + ": LoadCase";
  }

  public override bool IsValid => true;
  public override string TypeName => "Load case";
  public override string TypeDescription => "Load case";
}
