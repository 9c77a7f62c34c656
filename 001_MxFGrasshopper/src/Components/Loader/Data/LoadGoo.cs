/*
 * Wraps LoadData for Grasshopper wires; Duplicate shares the same LoadData instance rather than
 * copying it, and IsValid reports true even for a null value.
 */
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper;

public class LoadGoo : GH_Goo<LoadData>
{
  public LoadGoo()
  {
    m_value = null;
  }

  public LoadGoo(LoadData loadData)
  {
    m_value = loadData;
  }

  public override IGH_Goo Duplicate()
  {
    return new LoadGoo(m_value);
  }

  public override string ToString()
  {
    return Defines.MxFrameName + ": Load";
  }

  public override bool IsValid => true;
  public override string TypeName => "Load";
  public override string TypeDescription => "Load";
}
