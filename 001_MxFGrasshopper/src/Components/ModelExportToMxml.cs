/*
 * Saves a model's data to an MXML file at the given path and passes the same model on. A relative
 * path is resolved against the folder of the current Grasshopper document.
 */
using System;
using System.Drawing;
using System.IO;
using Grasshopper.Kernel;
using Brinofen.Xml;
using MxFGrasshopper.Resources;

namespace MxFGrasshopper
{
   public class ModelExportToMxml : GH_Component
   {
      public override GH_Exposure Exposure => GH_Exposure.tertiary;

      public ModelExportToMxml() : base("Export model as MXML", "AsMXML",
         "Export model to a MXML file", Defines.MxFrameName, "Actions & Model")
      {
      }

      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
         pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
         pManager.AddTextParameter("FilePath", "FilePath", "MXML file path", GH_ParamAccess.item);
      }

      protected override void RegisterOutputParams(GH_OutputParamManager pManager)
      {
         pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
      }

      protected override void SolveInstance(IGH_DataAccess da)
      {
         ModelGoo model = null;
         string filePath = "";
         if (!da.GetData(0, ref model))
         {
            return;
         }
         if (!da.GetData(1, ref filePath))
         {
            return;
         }

         if (!Path.IsPathRooted(filePath))
         {
            // For an unsaved document with no file path, GetDirectoryName returns null and the ??
            // gives "". The path then stays relative to the process working directory.
            filePath = Path.Combine(Path.GetDirectoryName(OnPingDocument().FilePath) ?? "", filePath);
         }
         // This runs on every solve, so each recompute writes the file again.
         model.Value.MxModel.Save(filePath);
         da.SetData(0, model);
      }

      protected override Bitmap Icon => Resources.Resources.Export_24;

      public override Guid ComponentGuid => new Guid("6ac6af41-2784-482e-8650-ae56afe91bae");
   }
}
