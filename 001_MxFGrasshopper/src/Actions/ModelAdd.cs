/*
 * Adds structural objects to a model and reports the ID each addition returns. Every object in the
 * input tree is dispatched by its goo type to the matching Structure.Add call. The edited model is
 * then passed on together with the IDs. The model read in each solve is kept in a field so that
 * ExpireDownStreamObjects can check its state.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Brinofen;
using MxFGrasshopper.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using Structure = MxFGrasshopper.Actions.Structure;

namespace MxFGrasshopper
{
    public class ModelAdd: GH_Component
    {
        /// <summary>
        /// Holds the model from the latest solve so ExpireDownStreamObjects can read its state. It
        /// is null until input 0 has been read once.
        /// </summary>
        private ModelGoo _currentModel;

        public ModelAdd()
          : base("Model: Add", "Add", "Add objects to model", Defines.MxFrameName, "Actions & Model")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new ModelParam(), "Model", "M", "Model", GH_ParamAccess.item);
            pManager.AddGenericParameter("Objects", "O", "Objects", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new ModelParam(), "Model", "M", "Model", GH_ParamAccess.item);
            pManager.AddIntegerParameter("IDs", "IDs", "IDs", GH_ParamAccess.list);
        }

        protected override void ExpireDownStreamObjects()
        {
            // With no model yet, the null-conditional yields null and ?? true makes the test true,
            // so downstream objects expire as usual. With a model whose state is not scheduled,
            // the method returns and downstream components keep their current data.
            if (!(_currentModel?.Value.State.IsScheduled() ?? true))
            {
                return;
            }

            base.ExpireDownStreamObjects();
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            if (!da.GetData(0, ref _currentModel))
            {
                return;
            }

            // The input is registered with list access but is read as a whole tree and flattened
            // below, so the objects in every branch are added.
            if (!da.GetDataTree(1, out GH_Structure<IGH_Goo> objs))
            {
                return;
            }

            // AskForEdit gates every change. When it returns false the solve ends with no outputs
            // set.
            if (!_currentModel.Value.State.AskForEdit())
            {
                return;
            }

            var structure = _currentModel.Value.MxModel.Structure;
            // IDs follow input order, one per added object. Load combinations add no entry, so
            // this list can be shorter than the object list.
            var ids = new List<int>();
            foreach (var goo in objs.FlattenData())
            {
                switch (goo)
                {
                    case NodeGoo nGoo:
                        ids.Add(Structure.AddNode(_currentModel, nGoo));
                        break;

                    case MemberGoo mGoo:
                        ids.Add(Structure.AddMember(_currentModel, mGoo));
                        break;

                    case SectionGoo sGoo:
                        ids.Add(Structure.AddSection(_currentModel, sGoo));
                        break;

                    case SupportGoo supGoo:
                        ids.Add(Structure.AddSupport(_currentModel, supGoo));
                        break;

                    case ReleaseGoo relGoo:
                        ids.Add(Structure.AddRelease(_currentModel, relGoo));
                        break;

                    case LoadGoo lGoo:
                        ids.Add(Structure.AddLoad(_currentModel, lGoo));
                        break;

                    case LoadCaseGoo lcGoo:
                        ids.Add(Structure.AddLoadCase(_currentModel, lcGoo));
                        break;

                    case LoadCombGoo lcGoo:
                        // Unlike the other cases, this call takes the structure rather than the
                        // model goo, and its result is not recorded.
                        Structure.AddLoadCombination(structure, lcGoo);
                        break;

                    case GH_Point p:
                        // A plain Grasshopper point becomes a new node at its X, Y and Z
                        // coordinates.
                        ids.Add(Structure.AddNode(structure, p.Value.X, p.Value.Y, p.Value.Z, 0));
                        break;

                    default:
                        // Any other type throws, which ends the solve before the outputs are set,
                        // so one unsupported object fails the whole input.
                        throw new ArgumentException(LanguageUtils.Lng("IDL_MXDYNAMO_ERROR_OBJECTCANTBEADDED"));
                }
            }

            da.SetData(0, _currentModel);
            da.SetDataList(1, ids);
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override Bitmap Icon => Resources.Resources.ModelAdd_24;

        public override Guid ComponentGuid => new Guid("cf060d75-8927-4690-bada-0d24e4794d42");
    }
}
