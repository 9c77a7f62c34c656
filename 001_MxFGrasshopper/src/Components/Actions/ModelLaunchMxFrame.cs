/*
 * Saves the incoming model to a temporary file and opens it in the external desktop application
 * when the Enable input goes from true back to false, as a momentary button does on release. Each
 * solve first throws if the application is not installed; the constructor and Exposure also check
 * installation, prefixing a notice to the description and hiding the component when it is absent.
 * _resetSolutionOnRelease carries the press across solves: the pressed solve outputs nothing and
 * sets it, and the release solve launches and clears it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Brinofen;
using MxFGrasshopper.UI;

namespace MxFGrasshopper.Components.Actions
{
    public class ModelLaunchMxFrame : GH_Component
    {
        public ModelLaunchMxFrame()
            : base("Launch MatrixFrame", "Launch", 
                  (Utils.IsMxFrameInstalled()
                      ? ""
                      : LanguageUtils.Lng("IDL_MXFRAME_INSTALLATION_REQUIRED")) +
                                            $"Export the model and launch it with {Defines.MxFrameName}", 
                Defines.MxFrameName, "Actions & Model")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Enable", "Enable", "Enable", GH_ParamAccess.item, true);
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
            
            ModelGoo inModel = null;
            var launch = false;

            if (!da.GetData(0, ref inModel))
            {
                return;
            }
            
            if (!da.GetData(1, ref launch))
            {
                return;
            }
            
            if (launch)
            {
                // While the button is held, the output is cleared and the press is remembered for
                // the release.
                _resetSolutionOnRelease = true;
                da.SetData(0, null);
            }
            else if (!_resetSolutionOnRelease)
            {
                // No pending press: the model passes straight through.
                da.SetData(0, inModel);
            }
            else if (_resetSolutionOnRelease)
            {
                // Each launch writes to a new temporary file, which is then handed to the
                // application.
                var pathTempFile = Utils.GetTempFilePath("MxFGr", "mxml");
                inModel.Value.MxModel.Save(pathTempFile);
                Utils.OpenWithMxFrame(pathTempFile, false, false, "");
                _resetSolutionOnRelease = false;
                da.SetData(0, inModel);
            }
        }

        /// <summary>
        /// Connects a momentary button to the Enable input, placed to the left of it.
        /// </summary>
        private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
        {
            OnDisplayExpired(true);

            /* Add Launch Input Button */
            var paramLaunch = Params.Input[1];
            var button = ComponentUtils.CreateDefaultButton(document, paramLaunch, -120, 40);
            button.NickName = "Launch";
            addedObjs.Add(button);
        }

        public override void AddedToDocument(GH_Document document)
        {
            if (document.Context != GH_DocumentContext.Open)
            {
                base.AddedToDocument(document);
                return;
            }

            var addedObjs = new List<IGH_DocumentObject>();
            CreateConnectedParams(document, addedObjs);

            document.UndoUtil.RecordAddObjectEvent("Add inputs of " + Name, addedObjs);
            
            base.AddedToDocument(document);
        }

        public override GH_Exposure Exposure => Utils.IsMxFrameInstalled()
            ? GH_Exposure.tertiary
            : GH_Exposure.obscure;

        protected override System.Drawing.Bitmap Icon => MxFGrasshopper.Resources.Resources.MxFrame_24;

        public override Guid ComponentGuid => new Guid("35b40570-164d-4e0e-abc2-a89129ca0257");
        /// <summary>
        /// True between a press solve and the following release solve.
        /// </summary>
        bool _resetSolutionOnRelease = false;
    }
}
