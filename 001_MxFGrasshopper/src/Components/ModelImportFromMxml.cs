/*
 * Replaces a model's data with the content of an MXML file and passes the same model object on.
 * Relative paths resolve against the document's folder, and a missing file throws a localized
 * error.
 */
using System;
using System.Drawing;
using System.IO;
using Grasshopper.Kernel;
using Brinofen;
using Brinofen.Xml;
using MxFGrasshopper.Resources;

namespace MxFGrasshopper
{
   public class ModelImportFromMxml : GH_Component
   {
      public override GH_Exposure Exposure => GH_Exposure.tertiary;

      public ModelImportFromMxml() : base("Import model from MXML", "FromMXML",
         "Import a model from the MXML file", Defines.MxFrameName, "Actions & Model")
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
            filePath = Path.Combine(Path.GetDirectoryName(OnPingDocument().FilePath) ?? "", filePath);
         }

         if (!File.Exists(filePath))
         {
            throw new Exception(LanguageUtils.Lng("IDL_FILEPATH_IS_INVALID"));
         }

         // The data object is shared by every duplicate of this model goo, so the loaded content
         // shows through all of them.
         model.Value.MxModel = Model.Load(filePath);
         // Only a local model also reloads the engine, from the loaded model serialized back to
         // XML, so that the engine and the data agree. Other API types change only their data.
         if (model.Value.ApiType == ModelApiType.Local)
         {
            Frame.LoadXml(Utils.SerializeToXML(model.Value.MxModel));
         }
         da.SetData(0, model);
      }

      protected override Bitmap Icon => Resources.Resources.Import_24;

      public override Guid ComponentGuid => new Guid("ce7c1d1c-fdaa-417a-9ba0-e644702e15fd");
   }
}
