/*
 * Defines a Grasshopper component that gathers thirteen load case inputs into a LoadCaseData
 * object and sends it out wrapped in a LoadCaseGoo on its single output. RegisterInputParams
 * stores the index of each input in a field, and both SolveInstance and CreateConnectedParams
 * reach the inputs through those fields. When AddedToDocument runs for a document whose context is
 * Loaded, CreateConnectedParams builds drop-down value lists and toggles wired to the Type,
 * Fav/Unfav, Category, Change Psi and Generated inputs. It then records them as one undoable add
 * event before the base call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using MxFGrasshopper.Components;
using MxFGrasshopper.Resources;
using Brinofen.StructureDef;

namespace MxFGrasshopper
{
    /// <summary>
    /// Every input uses item access, so SolveInstance runs once per matching set of items and emits
    /// one load case per run.
    /// </summary>
    public class CreateLoadCase : GH_Component
    {
        /// <summary>
        /// RegisterInputParams sets each index from the position the manager returns, so reordering
        /// the Add calls moves every index with it.
        /// </summary>
        private int _idxDescription;
        private int _idxType;
        private int _idxFavUnfav;
        private int _idxLcCategory;
        private int _idxLevel;
        private int _idxField;
        private int _idxChangePsi;
        private int _idxPsi0;
        private int _idxPsi1;
        private int _idxPsi2;
        private int _idxCprob;
        private int _idxGenerated;
        private int _idxId;

        public CreateLoadCase()
          : base("Load case: Create", // Name
                 "Load case", // NickN
                 "Create a MatrixFrame load case", // Description
                 Defines.MxFrameName, "Create structure")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Every input gets a default, so an unconnected input still yields data: Type defaults
            // to "Permanent actions", the texts to empty and the numbers and toggles to 0 or
            // false.
            _idxDescription = pManager.AddTextParameter("Description", "Description", "Description", GH_ParamAccess.item, "");
            _idxType = pManager.AddTextParameter("Type", "Type", "Type", GH_ParamAccess.item, "Permanent actions");
            _idxFavUnfav = pManager.AddTextParameter("Fav/Unfav", "Fav/Unfav", "Fav/Unfav", GH_ParamAccess.item, "");
            _idxLcCategory = pManager.AddIntegerParameter("Category", "Category", "Category", GH_ParamAccess.item, 0);
            _idxLevel = pManager.AddIntegerParameter("Level", "Level", "Level", GH_ParamAccess.item, 0);
            _idxField = pManager.AddIntegerParameter("Field", "Field", "Field", GH_ParamAccess.item, 0);
            _idxChangePsi = pManager.AddBooleanParameter("Change Psi", "Change Psi", "Change Psi", GH_ParamAccess.item, false);
            _idxPsi0 = pManager.AddNumberParameter("Psi0", "Psi0", "Psi0", GH_ParamAccess.item, 0);
            _idxPsi1 = pManager.AddNumberParameter("Psi1", "Psi1", "Psi1", GH_ParamAccess.item, 0);
            _idxPsi2 = pManager.AddNumberParameter("Psi2", "Psi2", "Psi2", GH_ParamAccess.item, 0);
            _idxCprob = pManager.AddNumberParameter("Cprob", "Cprob", "Cprob", GH_ParamAccess.item, 0);
            _idxGenerated = pManager.AddBooleanParameter("Generated", "Generated", "Generated (default: false)", GH_ParamAccess.item, false);
            _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(
                new LoadCaseParam(),
                "LoadCase",
                "LC",
                "LoadCase",
                GH_ParamAccess.item);
        }

        /// <summary>
        /// The first eleven reads are required, and if any fails the method returns before SetData,
        /// so the output stays empty for that run. Generated and ID are read without a check, so a
        /// failed read leaves the value LoadCaseData started with.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess da)
        {
            var data = new LoadCaseData();

            if (!da.GetData(_idxDescription, ref data.LcDescription)) return;
            if (!da.GetData(_idxType, ref data.LcType)) return;
            if (!da.GetData(_idxFavUnfav, ref data.FavUnfav)) return;
            if (!da.GetData(_idxLcCategory, ref data.LcCategory)) return;
            if (!da.GetData(_idxLevel, ref data.Level)) return;
            if (!da.GetData(_idxField, ref data.Field)) return;
            if (!da.GetData(_idxChangePsi, ref data.ChangePsi)) return;
            if (!da.GetData(_idxPsi0, ref data.Psi0)) return;
            if (!da.GetData(_idxPsi1, ref data.Psi1)) return;
            if (!da.GetData(_idxPsi2, ref data.Psi2)) return;
            if (!da.GetData(_idxCprob, ref data.Cprob)) return;
            da.GetData(_idxGenerated, ref data.Generated);
            da.GetData(_idxId, ref data.Id);

            // Index 0 is the only output registered, the LoadCaseParam.
            da.SetData(0, new LoadCaseGoo(data));
        }

        /// <summary>
        /// Appends each helper object it builds to addedObjs so the caller can record them for
        /// undo. It reaches Params.Input through the index fields, so it must run after
        /// RegisterInputParams.
        /// </summary>
        private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
        {
            // To prevent visual displaying of connected sliders, value lists, ...
            OnDisplayExpired(true);

            var inputType = Params.Input[_idxType];
            // Each item shows a key of LoadCases.mLCType and emits it wrapped in double quotes, so
            // a key abc is sent as the text "abc".
            var itemsType = ComponentUtils.CreateItemList(document, inputType, GH_ValueListMode.DropDown, -240, -20);
            foreach (var key in LoadCases.mLCType.Keys)
                itemsType.ListItems.Add(new GH_ValueListItem(key, "\"" + key + "\""));
            addedObjs.Add(itemsType);

            var inputFav = Params.Input[_idxFavUnfav];
            // These items come from the values of LoadCases.mLCFavUnfav, not its keys, and each
            // value serves as both the shown name and the quoted expression.
            var itemsFav = ComponentUtils.CreateItemList(document, inputFav, GH_ValueListMode.DropDown, -150, 0);
            foreach (var val in LoadCases.mLCFavUnfav.Values)
                itemsFav.ListItems.Add(new GH_ValueListItem(val, "\"" + val + "\""));
            addedObjs.Add(itemsFav);

            var inputLcCateg = Params.Input[_idxLcCategory];
            // Unlike the two lists above, category items show the key but emit the quoted value,
            // so the shown name and the text sent can differ.
            var itemsLcCateg = ComponentUtils.CreateItemList(document, inputLcCateg, GH_ValueListMode.DropDown, -490, 20);
            foreach (var kvp in MainUtils.GetLoadCategories(false))
                itemsLcCateg.ListItems.Add(new GH_ValueListItem(kvp.Key, string.Format("\"{0}\"", kvp.Value)));
            addedObjs.Add(itemsLcCateg);

            var inputChangePsi = Params.Input[_idxChangePsi];
            // Both toggles are made with the same two numbers, and each then gets a NickName
            // matching its input.
            var toggleChangePsi = ComponentUtils.CreateDefaultToggle(document, inputChangePsi, -180, 0);
            toggleChangePsi.NickName = "Change Psi";
            addedObjs.Add(toggleChangePsi);

            var inputGenerated = Params.Input[_idxGenerated];
            var toggleGenerated = ComponentUtils.CreateDefaultToggle(document, inputGenerated, -180, 0);
            toggleGenerated.NickName = "Generated";
            addedObjs.Add(toggleGenerated);
        }

        /// <summary>
        /// Connected inputs are only made for a document whose context is Loaded. In any other
        /// context the method only calls the base implementation.
        /// </summary>
        public override void AddedToDocument(GH_Document document)
        {
            if (document.Context != GH_DocumentContext.Loaded)
            {
                base.AddedToDocument(document);
                return;
            }
         
            var addedObjs = new List<IGH_DocumentObject>();
            CreateConnectedParams(document, addedObjs);
            // All objects from CreateConnectedParams go into one undo entry named after this
            // component, so a single undo removes them together.
            document.UndoUtil.RecordAddObjectEvent("Add inputs of " + this.Name, addedObjs);

            base.AddedToDocument(document);
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override System.Drawing.Bitmap Icon => Resources.Resources.LoadCase_24;

        /// <summary>
        /// Grasshopper identifies the component in saved files by this GUID, so it must not change
        /// once definitions use it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("cf453be4-be3b-465d-bcfd-808217668dcf"); }
        }
    }
}
