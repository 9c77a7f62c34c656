using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using System;

namespace MxFGrasshopper
{
   public class ModelParam : GH_Param<ModelGoo>
   {
      public ModelParam() : base(new Grasshopper.Kernel.GH_InstanceDescription("Model", "Model", "Model", "MxFrame.Params"))
      {
      }

      // This guid MUST be unique and remain unchanged for the lifetime of the component.
      public override Guid ComponentGuid { get { return new Guid("0c1825da-f19a-4be1-8d4c-0ec3e8901293"); } }
      /// <summary>
      /// Hidden keeps this parameter off the toolbar. It appears only as an input or output of
      /// components.
      /// </summary>
      public override GH_Exposure Exposure => GH_Exposure.hidden;
   }
}
