/*
 * Runs a structural calculation on the incoming model and publishes the model and the parsed
 * results as Grasshopper outputs. SolveInstance reads the model, the option keys and the run flag,
 * maps the keys to table flags through ParseSelectedCalcOptions, and then calculates either inline
 * or on a background task, depending on the async menu setting that Write and Read persist. In
 * async mode the task stores its results through OnCalculated, sets _expireOutput and re-triggers
 * the solution, so the next SolveInstance only copies the stored outputs. _calcLock,
 * _isCalculating and _reCalcScheduled merge requests that arrive mid-run into one extra pass.
 * Placing the component on an open document also wires up an options checklist and a run toggle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Brinofen;
using static Brinofen.Frame;
using Brinofen.Xml;
using MxFGrasshopper.UI;
using Rhino;

namespace MxFGrasshopper.Components.Actions
{
    public class ModelCalculate : GH_Component
    {
        /// <summary>
        /// Replaced on every solve that does not take the output-only shortcut, and read by the
        /// background task, which copies it to a local each pass because it can become null
        /// meanwhile.
        /// </summary>
        public ModelGoo CurrentModel = null;
        /// <summary>
        /// Last parsed results; nulled when calculation is skipped or fails synchronously, so stale
        /// results are not passed on.
        /// </summary>
        private ResultsGoo _resultsGoo = null;
        
        private bool _asyncMode = false;
        private bool _isCalculating = false;
        private bool _reCalcScheduled = false;
        /// <summary>
        /// Set after an async calculation succeeds, or after an async skip; it makes the next
        /// SolveInstance only write stored outputs and lets ExpireDownStreamObjects expire the
        /// outputs.
        /// </summary>
        private bool _expireOutput = false;
        /// <summary>
        /// Guards every read-modify-write of _isCalculating and _reCalcScheduled inside the lock
        /// blocks, so a start request and the end of a run cannot both miss each other.
        /// </summary>
        private readonly object _calcLock = new object();
        
        /// <summary>
        /// Keys are the exact strings expected on the Options input; EnabledByDefault preselects
        /// the five result tables in the generated checklist, while steel and timber start
        /// unchecked.
        /// </summary>
        private readonly Dictionary<string, CalculationOption> _calculationOptions = new Dictionary<string, CalculationOption>
        {
            {"nf", new CalculationOption("NodalForces", ETables.EfNodalForces, "nf", true)},
            {"mf", new CalculationOption("MemberForces", ETables.EfMemberForces, "mf", true)},
            {"nd", new CalculationOption("NodalDisplacements", ETables.EfNodalDisplacements, "nd", true)},
            {"md", new CalculationOption("MemberDeflections", ETables.EfMemberDeflections, "md", true)},
            {"sr", new CalculationOption("SupportReactions", ETables.EfSupportReactions, "sr", true)},
            {"steel", new CalculationOption("SteelCheck", ETables.EfSteelCheck, "steel", false)},
            {"timber", new CalculationOption("TimberCheck", ETables.EfTimberCheck, "timber", false)},
        };

        /// <summary>
        /// Parameter indices captured at registration so that later lookups do not hard-code
        /// positions.
        /// </summary>
        private int _idxInModel;
        private int _idxInCalculationOptions;
        private int _idxInRun;
        
        private int _idxOutModel;
        private int _idxOutResults;

        public ModelCalculate()
            : base("Calculate results", "Calculate", "Calculate results", Defines.MxFrameName, "Actions & Model")
        {
        }

        public override void CreateAttributes()
        {
            m_attributes = new CalculateAttributes(this);
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            _idxInModel = pManager.AddParameter(new ModelParam(), "Model", "Model", "Model",
                GH_ParamAccess.item);
            _idxInCalculationOptions = pManager.AddTextParameter("Options", "Options", "Options", GH_ParamAccess.list);
            // Defaults to true, so a component with nothing connected here still calculates.
            _idxInRun = pManager.AddBooleanParameter("AutoCalculate", "AutoCalc", LanguageUtils.Lng("IDL_GRASSHOPPER_BUTTON_TO_CALC"),
                GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            _idxOutModel = pManager.AddParameter(new ModelParam(), "Model", "Model", "Model", GH_ParamAccess.item);
            _idxOutResults =
                pManager.AddParameter(new ResultsParam(), "Results", "Results", "Results", GH_ParamAccess.item);
        }

        /// <summary>
        /// Pushes the model's structure XML into the engine, runs it, reloads the engine's
        /// structure into the model when parsing succeeds, then exports only the requested tables.
        /// For example, options nf and sr give EfNodalForces | EfSupportReactions | EfRebars |
        /// EfWeldingCheck; with no options the seed default leaves just rebars and welding check.
        /// </summary>
        private bool CalculateLocally(ModelData data, List<CalculationOption> calcOptions, out string result)
        {
            Frame.ImportStructureIfDifferent(data.MxModel.GetStructureXML());

            if (EApiCalculate.EacSuccess != Frame.Calculate())
            {
                result = LanguageUtils.Lng("IDL_MXDYNAMO_ERROR_CALCULATIONFAILED");
                return false;
            }

            // If the exported structure cannot be loaded, the model keeps its previous structure
            // and results are still exported.
            if (Model.LoadStructure(Frame.ExportStructure(), out var structure))
            {
                data.MxModel.Structure = structure;
            }
            
            var tables = calcOptions
                .Select(o => o.CalculateEnum)
                .Aggregate(default(ETables), (table, next) => table | next);
            tables |= ETables.EfRebars | ETables.EfWeldingCheck;

            result = Frame.ExportData(false, tables);
            return true;
        }

        private bool CalculateInCloud(ModelData data, List<CalculationOption> calcOptions, out string results)
        {
            // A structure over the license limits is rejected before any work, and the message
            // becomes the error text.
            if (!LicenseHelper.CheckLimits(data.MxModel.Structure))
            {
                results =
                    "Structure size limit has been reached. Please contact customer support to get limits increased.";
                return false;
            }

            Utils.SerializeToXML(data.MxModel);

            var calcString = string.Concat(string.Join("|", calcOptions.Select(o => o.ApiCalcString)), "|fields|json");

            results = "";
            return true;
        }

        private void CalculateAsync(List<CalculationOption> calcOptions)
        {
            if (CurrentModel == null)
            {
                return;
            }
            
            // If a run is already in progress, this only flags a rerun for the running loop to
            // pick up and returns without starting a second task.
            lock (_calcLock)
            {
                if (_isCalculating)
                {
                    _reCalcScheduled = true;
                    return;
                }

                _isCalculating = true;
            }
            NickName = "Running..";
            // The display refresh is queued on the UI thread so the canvas shows the busy
            // nickname.
            RhinoApp.InvokeOnUiThread(new Action(() => OnDisplayExpired(true)));

            Task.Run(() =>
            {
                bool success;
                string results;
                // Each pass re-reads CurrentModel, so a rerun uses the latest model; only the last
                // pass's success and results are reported.
                do
                {
                    _reCalcScheduled = false;
                    var model = CurrentModel;
                    if (model == null)
                    {
                        success = false;
                        results = LanguageUtils.Lng("IDL_MXDYNAMO_ERROR_CALCULATIONFAILED");
                        // continue in a do-while jumps to the condition, so a pending rerun still
                        // gets its pass.
                        continue;
                    }

                    success = model.Value.ApiType == ModelApiType.Cloud
                        ? CalculateInCloud(model.Value, calcOptions, out results)
                        : CalculateLocally(model.Value, calcOptions, out results);
                } while (IsReCalcScheduled());


                NickName = "Calculate";
                OnDisplayExpired(false);
                
                if (success)
                {
                    // Set before re-triggering so that the resulting SolveInstance takes the
                    // output-only branch instead of starting another calculation.
                    _expireOutput = true;
                    OnCalculated(results);
                    RhinoApp.InvokeOnUiThread(new Action(() => ExpireSolution(true)));
                }
                else
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, results);
                    // On failure only the Results output is expired, leaving the Model output as
                    // it was.
                    RhinoApp.InvokeOnUiThread(new Action(() => Params.Output[_idxOutResults].ExpireSolution(false)));
                }
            });
        }
        
        // a calculation requested while one runs is taken up here; otherwise the calculation ends
        private bool IsReCalcScheduled()
        {
            lock (_calcLock)
            {
                _isCalculating = _reCalcScheduled;
                return _isCalculating;
            }
        }

        /// <summary>
        /// Runs on the calling thread; unlike the async path, a missing model is raised as an
        /// exception.
        /// </summary>
        private void CalculateSync(List<CalculationOption> calcOptions)
        {
            if (CurrentModel == null)
            {
                throw new Exception(LanguageUtils.Lng("IDL_MXDYNAMO_ERROR_CALCULATIONFAILED"));
            }

            NickName = "Running..";
            OnDisplayExpired(false);

            bool success = CurrentModel.Value.ApiType == ModelApiType.Cloud 
                ? CalculateInCloud(CurrentModel.Value, calcOptions, out var results) 
                : CalculateLocally(CurrentModel.Value, calcOptions, out results);

            NickName = "Calculate";
            OnDisplayExpired(false);

            if (success)
            {
                OnCalculated(results);
                return;
            }

            // Clear Results in case of an error to prevent infinite loop when model.Results are
            // updated, but calculation fails afterwards
            _resultsGoo = null;
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, results);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            // Second pass after an async run or an async skip: publish what was stored and clear
            // the flag so the next input change calculates again.
            if (_expireOutput && _asyncMode)
            {
                SetOutputData(da);
                _expireOutput = false;
                return;
            }

            CurrentModel = null;

            var calculate = false;
            var inCalcOptions = new List<string>();

            // Without a model input, no outputs are set at all.
            if (!da.GetData(_idxInModel, ref CurrentModel))
            {
                return;
            }

            da.GetDataList(_idxInCalculationOptions, inCalcOptions);
            da.GetData(_idxInRun, ref calculate);

            var calcOptions = ParseSelectedCalcOptions(inCalcOptions);

            // ForceCalculate overrides a false run toggle; it is cleared below, so it only affects
            // one solve.
            if (!calculate && !ForceCalculate)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Calculation was skipped.");
                _resultsGoo = null;
                if (_asyncMode)
                {
                    // In async mode the skip is also published through a re-triggered solve, which
                    // keeps the same output path as a finished calculation.
                    _expireOutput = true;
                    ExpireSolution(true);
                }
                else
                {
                    SetOutputData(da);
                }
                
                return;
            }

            ForceCalculate = false;
                
            if (_asyncMode)
            {
                CalculateAsync(calcOptions);
                // Normally _expireOutput is false here, so this solve sets no outputs; they arrive
                // in the pass that the task triggers.
                if (!_expireOutput)
                {
                    return;
                }
            }
            else
            {
                CalculateSync(calcOptions);
            }

            SetOutputData(da);
        }

        /// <summary>
        /// Parses the exported JSON into typed results bound to the current model; if the model was
        /// cleared meanwhile, results are dropped instead.
        /// </summary>
        protected void OnCalculated(string resultsJson)
        {
            var model = CurrentModel;
            if (model == null)
            {
                _resultsGoo = null;
                return;
            }
            
            var mxfResultsJson = MxFJsonRoot<MxFResultsJson.Result>.Deserialize<MxFResultsJson>(resultsJson);

            _resultsGoo = new ResultsGoo(new ResultsData(mxfResultsJson, model.Value, resultsJson));
        }

        protected void SetOutputData(IGH_DataAccess da)
        {
            da.SetData(_idxOutModel, CurrentModel);
            da.SetData(_idxOutResults, _resultsGoo);
        }

        /// <summary>
        /// Both outputs use the same condition: in async mode downstream objects are only expired
        /// on the pass that carries new results.
        /// </summary>
        protected override void ExpireDownStreamObjects()
        {
            // Expiring outputs of calculation component in case of asynchronous calculation
            // leads to an infinite loop. Therefore, outputs are only expired if _expireOutput is true
            // (only set to true after async calculation) or the synchronous (i.e. not async) calculation is used.
            if (_expireOutput || !_asyncMode)
            {
                Params.Output[_idxOutModel].ExpireSolution(false);
            }
            
            if (_expireOutput || !_asyncMode)
            {
                Params.Output[_idxOutResults].ExpireSolution(false);
            }
        }

        /// <summary>
        /// Clicking only flips the flag; it takes effect on the next solve and is saved with the
        /// document by Write.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);

            var itemAsyncMode = new ToolStripMenuItem("Async mode")
            {
                Checked = _asyncMode,
                ToolTipText = "If enabled, calculation is performed asynchronously."
            };
            itemAsyncMode.Click += (sender, args) => _asyncMode = !_asyncMode;
            menu.Items.Add(itemAsyncMode);
        }

        /// <summary>
        /// Unknown keys are silently ignored; duplicates and input order are kept, and duplicate
        /// table flags collapse when they are OR-ed together.
        /// </summary>
        private List<CalculationOption> ParseSelectedCalcOptions(List<string> calcOptions)
        {
            var selected = new List<CalculationOption>();
            foreach (var option in calcOptions)
            {
                if (_calculationOptions.TryGetValue(option, out var calcOption))
                {
                    selected.Add(calcOption);
                }
            }

            return selected;
        }

        private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjects)
        {
            OnDisplayExpired(true);

            /* Add Calculation Options Input Value List */
            var inCalcOptions = Params.Input[_idxInCalculationOptions];
            var listCalcOptions = ComponentUtils.CreateItemList(document, inCalcOptions, GH_ValueListMode.CheckList, -200, 5);
            foreach (var option in _calculationOptions)
            {
                // The item's expression is the key in quotes, for example "nf", so the value list
                // emits plain text that ParseSelectedCalcOptions can look up.
                var item = new GH_ValueListItem(option.Value.FullName, $"\"{option.Key}\"") { Selected = option.Value.EnabledByDefault};
                listCalcOptions.ListItems.Add(item);
            }
            addedObjects.Add(listCalcOptions);

            /* Add Calculate Input Boolean Toggle */
            var inRun = Params.Input[_idxInRun];
            var toggleRun = ComponentUtils.CreateDefaultToggle(document, inRun, -155, 145);
            // Starts on, matching the parameter's default of true.
            toggleRun.Value = true;
            toggleRun.NickName = "Calculate";
            toggleRun.Description = LanguageUtils.Lng("IDL_GRASSHOPPER_BUTTON_TO_CALC");
            addedObjects.Add(toggleRun);
        }

        public override void AddedToDocument(GH_Document document)
        {
            // Helper inputs are created only in the Open context; otherwise just the base
            // behaviour runs.
            if (document.Context != GH_DocumentContext.Open)
            {
                base.AddedToDocument(document);
                return;
            }

            var addedObjs = new List<IGH_DocumentObject>();
            CreateConnectedParams(document, addedObjs);

            // All helper objects go into one undo record, so a single undo removes them together.
            document.UndoUtil.RecordAddObjectEvent("Add inputs of " + Name, addedObjs);
            
            base.AddedToDocument(document);
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.SetBoolean("AsyncMode", _asyncMode);
            return base.Write(writer);
        }

        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // TryGetBoolean leaves _asyncMode unchanged when the key is absent, so such files load
            // in sync mode.
            reader.TryGetBoolean("AsyncMode", ref _asyncMode);

            return base.Read(reader);
        }

        protected override Bitmap Icon => MxFGrasshopper.Resources.Resources.Calculate_24;

        public override Guid ComponentGuid => new Guid("c4b02974-e060-4540-b1ee-5685ddbd80c7");

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        /// <summary>
        /// Setting this to true makes the next solve calculate even when AutoCalculate is false.
        /// </summary>
        public bool ForceCalculate { get; set; } = false;

        /// <summary>
        /// Immutable description of one option: its display name, the engine table flag, its API
        /// key, and whether it starts checked.
        /// </summary>
        private class CalculationOption
        {
            public string FullName { get; }
            public ETables CalculateEnum { get; }
            public string ApiCalcString { get; }
            public bool EnabledByDefault { get; }

            public CalculationOption(string fullName, ETables calculateEnum, string apiCalcString, bool enabledByDefault)
            {
                FullName = fullName;
                CalculateEnum = calculateEnum;
                ApiCalcString = apiCalcString;
                EnabledByDefault = enabledByDefault;
            }
        }
    }
}
