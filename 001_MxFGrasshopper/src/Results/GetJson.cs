/*
 * Exposes the raw JSON text held in a ResultsData as a single text output, so results can be saved
 * or inspected outside the plugin. It is the counterpart to the extract components, which read the
 * parsed form.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper
{
    public class GetJson : GH_Component
    {
        public GetJson()
          : base("Export results as JSON", "JSON", "Get results in JSON format", Defines.MxFrameName, "Results")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new ResultsParam(), "Results", "Results", "Results", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("JSON", "JSON", "JSON", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            ResultsGoo resultsGoo = null;
            if (!da.GetData(0, ref resultsGoo))
            {
                return;
            }

            // JsonStr is the string ResultsData was constructed with, passed on unchanged.
            da.SetData(0, resultsGoo.Value.JsonStr);
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override Bitmap Icon => Resources.Resources.Export_24;

        public override Guid ComponentGuid => new Guid("3c449bf7-aa93-4a9e-b7a8-2fada57116ac");
    }
}
