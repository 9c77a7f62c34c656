/*
 * Creates a new cloud-type model and sets its project type from a text input. The name is looked
 * up in mProjectType, and eArcFabric is used when the name is not found. A login token input is
 * required before any model is produced. When the component is added in a Loaded document context,
 * it also creates a drop-down value list wired to the project-type input and records that list for
 * undo.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Brinofen;
using static Brinofen.StructureDef.Project;
using MxFGrasshopper.Components;
using MxFGrasshopper.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MxFGrasshopper
{
    [Obsolete]
    public class ModelCreateWs : GH_Component
    {
        private string _loggedWithUsername = string.Empty;
        private string _loggedWithPassword = string.Empty;

        public ModelCreateWs()
          : base("Model: Create (cloud-based)", "Model WS", "Create a MatrixFrame model (cloud-based)", Defines.MxFrameName, "Actions & Model")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The input's default is whatever name mProjectTypeR maps eArcFabric to; TryGetValue's
            // result is ignored.
            mProjectTypeR.TryGetValue(EMxPackageType.eArcFabric, out var defaultProjectType);
            pManager.AddTextParameter("Project type", "ProjectType", "Project type (string)", GH_ParamAccess.item, defaultProjectType);
            pManager.AddTextParameter("LoginToken", "LoginToken", "LoginToken", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) => pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);

        protected override void SolveInstance(IGH_DataAccess da)
        {
            string projectType = "";
            // The return value is ignored, so a missing project type leaves projectType as
            // initialised above, and the lookup below decides the outcome.
            da.GetData(0, ref projectType);
            string loginToken = "";
            // Unlike the project type, the token is required: without it the solve returns and no
            // model is output.
            if (!da.GetData(1, ref loginToken))
            {
                return;
            }

            var loginData = EncryptionUtils.Decrypt(loginToken).Split(',');

            var model = new ModelGoo(this, ModelApiType.Cloud);
            var header = model.Value.MxModel.Project.Header;

            // An unknown name falls back to eArcFabric without any warning. The header stores the
            // enum as its integer value.
            if (mProjectType.TryGetValue(projectType, out var projType))
            {
                header.ProjectType = (int)projType;
            }
            else
            {
                header.ProjectType = (int)EMxPackageType.eArcFabric;
            }

            da.SetData(0, model);
        }

        /// <summary>
        /// Builds a drop-down value list connected to input 0, placed 135 units to its left, with
        /// one entry per mProjectType key. Each entry's expression is the key wrapped in quotes so
        /// that it evaluates as text. The list is appended to addedObjs for the caller's undo
        /// record.
        /// </summary>
        private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
        {
            OnDisplayExpired(true);

            var input = Params.Input[0];
            var itemList = ComponentUtils.CreateItemList(document, input, GH_ValueListMode.DropDown, -135f, 0f);

            foreach (var item in mProjectType.Keys)
            {
                itemList.ListItems.Add(new GH_ValueListItem(item, "\"" + item + "\""));
            }

            // The enum's integer value is used here as an index into the list.
            itemList.SelectItem((int)EMxPackageType.eArcFabric);
            addedObjs.Add(itemList);
        }

        public override void AddedToDocument(GH_Document document)
        {
            // In any other context the component is added without creating the drop-down.
            if (document.Context != GH_DocumentContext.Loaded)
            {
                base.AddedToDocument(document);
                return;
            }

            var addedObjs = new List<IGH_DocumentObject>();
            CreateConnectedParams(document, addedObjs);
            // The created list is registered as one undo event named after this component.
            document.UndoUtil.RecordAddObjectEvent("Add inputs of " + Name, addedObjs);
            base.AddedToDocument(document);
        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override Bitmap Icon => Resources.Resources.ModelWS_24;

        public override Guid ComponentGuid => new Guid("adfe4f6a-98a3-4064-a3dd-e15c65851da1");
    }
}
