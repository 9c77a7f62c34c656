/*
 * Holds one model's data, its API type, a state object tied to the component that created it, and
 * the set of goo objects recorded as added to it.
 */
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Brinofen.Xml;

namespace MxFGrasshopper
{
   public class ModelData
   {
      public readonly ModelState State;
      public readonly ModelApiType ApiType;

      public Model MxModel = new Model();
      public HashSet<IGH_Goo> ObjectsAdded = new HashSet<IGH_Goo>();

      public ModelData(IGH_DocumentObject componentCreate, ModelApiType apiType)
      {
         State = new ModelState(componentCreate);
         ApiType = apiType;
      }
   }
}
