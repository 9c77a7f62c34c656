/*
 * Builds a local model from the project type, design code and header text inputs, keeping the
 * native engine in step. A static CodeCheckChanged flag asks the next solve to snapshot the engine
 * XML into _modelXml. Write refreshes that snapshot into the file, and Read restores it. Whenever
 * the resolved project type differs from the one last loaded, LoadModelFromGhFile reloads the
 * engine with that type. After a model has been output, later solves expire its state instead of
 * emitting a new one, unless that state is already scheduled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Brinofen;
using Brinofen.StructureDef;
using CodesDef = Brinofen.StructureDef.CodesDef;
using Project = Brinofen.StructureDef.Project;
using Brinofen.Xml;
using MxFGrasshopper.Components;
using MxFGrasshopper.Resources;

namespace MxFGrasshopper
{
   public class ModelCreate : GH_Component
   {
      /// <summary>
      /// The flag is static, so it is shared by every instance. Whichever instance solves next
      /// consumes it and clears it.
      /// </summary>
      public static bool CodeCheckChanged = false;

      /// <summary>
      /// Holds the model emitted by an earlier solve. Later solves act on its state instead of
      /// replacing it while that state is not scheduled.
      /// </summary>
      private ModelGoo _currentModel;

      /// <summary>
      /// Stores the project type last loaded into the engine. It starts at 0, so the first solve
      /// reloads unless the resolved type equals 0.
      /// </summary>
      private int _loadedProjType = 0;
      private int _idxProjectType;
      private int _idxCode;
      private int _idxProjectName;
      private int _idxProjectNr;
      private int _idxClientName;
      private int _idxPartDescr;
      private int _idxEngineer;
      private int _idxReferences;
      /// <summary>
      /// Holds Base64 of the UTF-8 engine XML. An empty value makes LoadModelFromGhFile start from
      /// a new model.
      /// </summary>
      private string _modelXml = "";

      public ModelCreate() : base("Model: Create", "Model", $"{(Utils.IsMxFrameInstalled() ? "" : $"{LanguageUtils.Lng("IDL_MXFRAME_INSTALLATION_REQUIRED")}")}Create a MatrixFrame model", Defines.MxFrameName, "Actions & Model")
      {
      }

      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
         // The default project type text comes from the reverse map for the steel package, and it
         // is null if that map has no entry.
         Project.mProjectTypeR.TryGetValue(Brinofen.EMxPackageType.ePackageSteel, out var defprojType);
         _idxProjectType = pManager.AddTextParameter("Project type", "ProjectType", "Project type (string)", GH_ParamAccess.item, defprojType);
         _idxCode = pManager.AddTextParameter("Code", "Code", "Code (string)", GH_ParamAccess.item, "NEN-EN");
         _idxProjectName = pManager.AddTextParameter("Project name", "ProjectName", "Project name (string)", GH_ParamAccess.item);
         _idxProjectNr = pManager.AddTextParameter("Project Nr.", "ProjectNr", "Project Nr. (string)", GH_ParamAccess.item);
         _idxClientName = pManager.AddTextParameter("Client", "Client", "Client (string)", GH_ParamAccess.item);
         _idxPartDescr = pManager.AddTextParameter("Part description", "PartDescription", "Part description (string)", GH_ParamAccess.item);
         _idxEngineer = pManager.AddTextParameter("Structural engineer", "StructuralEngineer", "Structural engineer (string)", GH_ParamAccess.item);
         _idxReferences = pManager.AddTextParameter("References", "References", "References (string)", GH_ParamAccess.item);

         pManager[_idxProjectName].Optional = true;
         pManager[_idxProjectNr].Optional = true;
         pManager[_idxClientName].Optional = true;
         pManager[_idxPartDescr].Optional = true;
         pManager[_idxEngineer].Optional = true;
         pManager[_idxReferences].Optional = true;
      }

      protected override void RegisterOutputParams(GH_OutputParamManager pManager)
      {
         pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
      }

      protected override void SolveInstance(IGH_DataAccess da)
      {
         if (!Utils.IsMxFrameInstalled())
         {
            throw new Exception(string.Format(LanguageUtils.Lng("IDL_MXFRAME_NOT_INSTALLED"), MxFrameInfo.MxFrameYearStr));
         }

         using (new Utils.CursorWait())
         {
            Brinofen.Frame.Create(0);
         }

         if (!Brinofen.Frame.DongleIsModule((short)46))
         {
            throw new ArgumentException(LanguageUtils.Lng("IDL_PLUGINS_ERROR_DISABLEDBYDONGLE"));
         }

         string projType = "";
         string code = "";
         string projName = "";
         string projNr = "";
         string clientName = "";
         string partDecr = "";
         string engineer = "";
         string references = "";

         // Only the project type is required. The other inputs keep the empty strings above, or
         // the registered "NEN-EN" default for Code.
         if (!da.GetData(_idxProjectType, ref projType))
         {
            return;
         }

         da.GetData(_idxCode, ref code);
         da.GetData(_idxProjectName, ref projName);
         da.GetData(_idxProjectNr, ref projNr);
         da.GetData(_idxClientName, ref clientName);
         da.GetData(_idxPartDescr, ref partDecr);
         da.GetData(_idxEngineer, ref engineer);
         da.GetData(_idxReferences, ref references);

         ModelGoo model = new ModelGoo(this, ModelApiType.Local);
         var header = model.Value.MxModel.Project.Header;

         // Unknown project type text falls back to the steel package rather than failing. An
         // unknown code name likewise falls back to the NEN-EN defaults.
         if (Project.mProjectType.TryGetValue(projType, out var pt))
         {
            header.ProjectType = (int)pt;
         }
         else
         {
            header.ProjectType = (int)EMxPackageType.ePackageSteel;
         }

         if (CodesDef.Names.TryGetValue(code, out var c))
         {
            header.Codes = CodesDef.Defaults[c];
         }
         else
         {
            header.Codes = CodesDef.Defaults[CodesDef.GeneralCode.NenEn];
         }

         header.ProjectName = projName;
         header.ProjectNr = projNr;
         header.ClientName = clientName;
         header.Part = partDecr;
         header.Engineer = engineer;
         header.References = references;

         // The snapshot is taken before the reload below, so a reload triggered by a type change
         // starts from the current engine state.
         if (CodeCheckChanged)
         {
            var modelXml = Brinofen.Frame.SaveXml();
            Byte[] bytes = Encoding.UTF8.GetBytes(modelXml);
            _modelXml = Convert.ToBase64String(bytes);
            CodeCheckChanged = false;
         }

         // For example, if the snapshot holds type A and the input resolves to type B, the
         // snapshot is rewritten to B and loaded, and B is recorded. The next solve with B then
         // skips the reload.
         if (_loadedProjType != header.ProjectType)
         {
            LoadModelFromGhFile(header.ProjectType);
         }

         // When a previous model exists and its state is not scheduled, the new model is dropped
         // and that state is expired. The output is set only on the first solve or when the state
         // is scheduled.
         if (_currentModel != null && !_currentModel.Value.State.IsScheduled())
         {
            _currentModel.Value.State.ExpireSolution();
            return;
         }

         _currentModel = model;
         da.SetData(0, _currentModel);
      }

      public override bool Write(GH_IWriter writer)
      {
         if (!Utils.IsMxFrameInstalled())
         {
            return base.Write(writer);
         }

         // The engine is serialized on every save, replacing any snapshot taken during solving. An
         // empty XML yields an empty Base64 string, and then nothing is written.
         var text = Brinofen.Frame.SaveXml();
         Byte[] bytes = Encoding.UTF8.GetBytes(text);
         _modelXml = Convert.ToBase64String(bytes);

         if (string.IsNullOrEmpty(_modelXml))
         {
            return base.Write(writer);
         }

         writer.SetString("modelXml", _modelXml);
         return base.Write(writer);
      }

      public override bool Read(GH_IReader reader)
      {
         // _modelXml is left unchanged if the key is absent. A restored snapshot only takes effect
         // at the next project type reload.
         reader.TryGetString("modelXml", ref _modelXml);
         return base.Read(reader);
      }

      private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
      {
         OnDisplayExpired(true);
         var input = Params.Input[_idxProjectType];
         // One drop-down entry is added per project type key, and the first entry is selected. The
         // quoted expressions make each item emit its key as text.
         var itemList = ComponentUtils.CreateItemList(document, input, GH_ValueListMode.DropDown, -145);
         foreach (var o in Project.mProjectType.Keys)
         {
            itemList.ListItems.Add(new GH_ValueListItem(o, "\"" + o + "\""));
         }

         itemList.SelectItem(0);
         addedObjs.Add(itemList);

         input = Params.Input[_idxCode];
         itemList = ComponentUtils.CreateItemList(document, input, GH_ValueListMode.DropDown, -118, 10);
         foreach (var o in CodesDef.Names.Keys)
         {
            itemList.ListItems.Add(new GH_ValueListItem(o, "\"" + o + "\""));
         }

         itemList.SelectItem(0);
         addedObjs.Add(itemList);
      }

      public override void AddedToDocument(GH_Document document)
      {
         if (document.Context != GH_DocumentContext.Loaded)
         {
            base.AddedToDocument(document);
            return;
         }
         var addedObjs = new List<IGH_DocumentObject>();
         CreateConnectedParams(document, addedObjs);
         document.UndoUtil.RecordAddObjectEvent("Add inputs of " + Name, addedObjs);
         base.AddedToDocument(document);
      }

      private void LoadModelFromGhFile(int newProjectType)
      {
         string xmlstr;
         // With no snapshot, the engine is loaded from a new model whose header carries only the
         // requested project type.
         if (string.IsNullOrEmpty(_modelXml))
         {
            xmlstr = Utils.SerializeToXML(new Model()
            {
               Project = { Header = { ProjectType = newProjectType } }
            });
         }
         else
         {
            var data = Convert.FromBase64String(_modelXml);
            xmlstr = Encoding.UTF8.GetString(data);
            Utils.Deserialize(xmlstr, typeof(Model), out var obj);
            var model = (Model) obj;
            // A stored model with a different type is patched and re-encoded, so the snapshot
            // itself now carries the new type. If deserialization yields null, the decoded text is
            // loaded unchanged.
            if (model != null && model.Project.Header.ProjectType != newProjectType)
            {
               model.Project.Header.ProjectType = newProjectType;
               xmlstr = Utils.SerializeToXML(model);
               Byte[] bytes = Encoding.UTF8.GetBytes(xmlstr);
               _modelXml = Convert.ToBase64String(bytes);
            }
         }

         Brinofen.Frame.LoadXml(xmlstr);
         // The type is recorded only after LoadXml returns. If the load throws, the old type
         // remains and the reload is tried again on the next solve.
         _loadedProjType = newProjectType;
      }

      public override GH_Exposure Exposure => Utils.IsMxFrameInstalled() ? GH_Exposure.primary : GH_Exposure.obscure;
      protected override Bitmap Icon => Resources.Resources.Model_24;
      public override Guid ComponentGuid => new Guid("1963e495-b9c1-4f76-84bf-1675aed06cf2");
   }
}
