/*
 * Defines a Grasshopper component that builds a LoadCombData from a combination type text and a
 * list of load case coefficients, and outputs it as a LoadCombGoo. When added to a document whose
 * context is Loaded, it first creates a drop-down value list wired to the Type input. That list is
 * filled from the keys of LoadCombinations.mLCombSit and recorded for undo.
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
    public class CreateLoadComb : GH_Component
    {
        private int _idxType;
        private int _idxLCasesCoef;

        public CreateLoadComb()
          : base("Load combination: Create", // Name
                 "Load comb", // NickN
                 "Create a MatrixFrame load combination", // Description
                 Defines.MxFrameName, "Create structure")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            _idxType = pManager.AddTextParameter("Type", "Type", "Load combination type", GH_ParamAccess.item, "Pe.C.");
            // List access delivers all values on this input in one run; no default is given here.
            _idxLCasesCoef = pManager.AddNumberParameter("LCs", "LCs", "Load cases coefficients", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(
                new LoadCombParam(),
                "Load Combination",
                "LCC",
                "Load Combination",
                GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            var data = new LoadCombData();

            // Neither read is checked. A failed Type read keeps the LoadCombData default "Pe.C.",
            // and a failed list read leaves the coefficient list empty, so an output is set on
            // every run.
            da.GetData(_idxType, ref data.Type);
            da.GetDataList(_idxLCasesCoef, data.LoadCasesCoef);

            da.SetData(0, new LoadCombGoo(data));
        }

        private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
        {
            // To prevent visual displaying of connected sliders, value lists, ...
            OnDisplayExpired(true);

            var inputType = Params.Input[_idxType];
            // Each key is shown as is and emitted wrapped in double quotes, so the list sends it
            // as text.
            var itemsType = ComponentUtils.CreateItemList(document, inputType, GH_ValueListMode.DropDown, -120, 0);
            foreach (var key in LoadCombinations.mLCombSit.Keys)
                itemsType.ListItems.Add(new GH_ValueListItem(key, "\"" + key + "\""));
            addedObjs.Add(itemsType);
        }

        public override void AddedToDocument(GH_Document document)
        {
            // As in the load case component, only a Loaded context gets the value list, which is
            // recorded as one undo entry before the base call.
            if (document.Context != GH_DocumentContext.Loaded)
            {
                base.AddedToDocument(document);
                return;
            }

            var addedObjs = new List<IGH_DocumentObject>();
            CreateConnectedParams(document, addedObjs);
            document.UndoUtil.RecordAddObjectEvent("Add inputs of " + this.Name, addedObjs);

            base.AddedToDocument(document);
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override System.Drawing.Bitmap Icon => Resources.Resources.LoadCombination_24;

        public override Guid ComponentGuid
        {
            get { return new Guid("28540111-cdc1-4f26-a896-493bc19b1968"); }
        }
    }
}
