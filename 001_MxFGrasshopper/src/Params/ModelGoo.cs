/*
 * Wraps model data for Grasshopper. The empty constructor leaves no value, while the other
 * constructor creates fresh data for a component and API type.
 */
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper
{
   public class ModelGoo : GH_Goo<ModelData>
   {
      public ModelGoo()
      {
         m_value = null;
      }

      public ModelGoo(Grasshopper.Kernel.IGH_DocumentObject componentCreate, ModelApiType apiType)
      {
         m_value = new ModelData(componentCreate, apiType);
      }

      public override IGH_Goo Duplicate()
      {
         // Copies share one data object rather than cloning it.
         return new ModelGoo { m_value = m_value };
      }

      public override string ToString() => Value.ToString();
      public override bool IsValid => true;
      public override string TypeName => "Model";
      public override string TypeDescription => "Model";
   }
}
