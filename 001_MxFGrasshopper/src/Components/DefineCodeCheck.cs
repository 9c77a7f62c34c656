/*
 * Passes a local model through while recording the chosen code check type, after checking that the
 * engine is installed and that the model is local. The type string is looked up in
 * CodeCheck.mCodeCheckType, and the result is kept in the public CurrentCcType field. CurrentModel
 * and CurrentCcType are left holding the values from the last solve. When the component is added
 * to a loaded document, a Steel/Timber drop-down is created and wired to the Type input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Brinofen;
using static Brinofen.CodecheckDef;
using Brinofen.StructureDef;
using MxFGrasshopper.Components;
using MxFGrasshopper.Resources;
using MxFGrasshopper.UI;

namespace MxFGrasshopper
{
   public class DefineCodeCheck : GH_Component
   {
      /// <summary>
      /// The model is read first, so this field is assigned even when the Type input later turns
      /// out to be missing.
      /// </summary>
      public ModelGoo CurrentModel;
      public ECodecheckType CurrentCcType;

      private int _idxModel;
      private int _idxType;

      public DefineCodeCheck() : base("Define code check (optional)", "Define code check", $"{(Utils.IsMxFrameInstalled() ? "" : $"{LanguageUtils.Lng("IDL_MXFRAME_INSTALLATION_REQUIRED")}")}Define code check", Defines.MxFrameName,"Actions & Model")
      {
      }

      public override void CreateAttributes()
      {
         m_attributes = new SelectCodeCheckAttributes(this);
      }

      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
         _idxModel = pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
         _idxType = pManager.AddTextParameter("Type", "Type", "Type", GH_ParamAccess.item, "Steel");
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

         string type = "";
         if (!da.GetData(_idxModel, ref CurrentModel))
         {
            return;
         }

         if (CurrentModel.Value.ApiType != ModelApiType.Local)
         {
            throw new Exception("Cloud-based model doesn't support this component yet. Please create the model locally.");
         }
         if (!da.GetData(_idxType, ref type))
         {
            return;
         }
         // An unknown type string leaves CurrentCcType at the enum's default value, because
         // TryGetValue sets its out argument to default on a miss.
         CodeCheck.mCodeCheckType.TryGetValue(type, out CurrentCcType);
         da.SetData(0, CurrentModel);
      }

      private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
      {
         OnDisplayExpired(true);
         var input = Params.Input[_idxType];
         var itemList = ComponentUtils.CreateItemList(document, input, GH_ValueListMode.DropDown, -110);

         // The value is a quoted expression, so the list sends the text Steel to the Type input.
         itemList.ListItems.Add(new GH_ValueListItem("Steel", "\"Steel\""));
         itemList.ListItems.Add(new GH_ValueListItem("Timber", "\"Timber\""));

         addedObjs.Add(itemList);
      }

      public override void AddedToDocument(GH_Document document)
      {
         // The drop-down is built and recorded as one undoable addition only when the document
         // context is Loaded. In any other context the component is added without it.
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

      public override GH_Exposure Exposure => Utils.IsMxFrameInstalled() ? GH_Exposure.tertiary : GH_Exposure.hidden;
      protected override Bitmap Icon => Resources.Resources.SteelTimberCheck_24;
      public override Guid ComponentGuid => new Guid("5fafd026-0a89-4b0f-9fdf-cfe710c25e92");
   }
}
