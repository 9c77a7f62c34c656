/*
 * Unpacks timber-check results into eight parallel output lists: member ID, unity check,
 * cross-section, lateral buckling, buckling, stability and two deflection values. It has the same
 * shape as the steel extraction but has no fire output, and it reads
 * ResultsJson.output.timber.members. Each member adds one entry to every list at the same index.
 * Parameter indices are captured at registration.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using MxFGrasshopper.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MxFGrasshopper
{
    public class ExtractTimberCheck: GH_Component
    {
        /// <summary>
        /// Indices returned by the parameter managers. They must match the order of registration,
        /// because SolveInstance addresses inputs and outputs only through these fields.
        /// </summary>
        private int _idxInResults;
        private int _idxOutMembers;
        private int _idxOutUcs;
        private int _idxOutCross;
        private int _idxOutLatB;
        private int _idxOutBuck;
        private int _idxOutStab;
        private int _idxOutDeflWMax;
        private int _idxOutDeflW23;

        public ExtractTimberCheck()
          : base("Timber check", "Timber check", "Timber check", Defines.MxFrameName, "Results")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            _idxInResults = pManager.AddParameter(new ResultsParam(), "Results", "Results", "Results", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            _idxOutMembers = pManager.AddIntegerParameter("Members", "Members", "Members", GH_ParamAccess.list);
            _idxOutUcs = pManager.AddNumberParameter("UCs", "UCs", "UCs", GH_ParamAccess.list);
            _idxOutCross = pManager.AddNumberParameter("Cross", "Cross", "Cross", GH_ParamAccess.list);
            _idxOutLatB = pManager.AddNumberParameter("LatB", "LatB", "Lateral buckling", GH_ParamAccess.list);
            _idxOutBuck = pManager.AddNumberParameter("Buck", "Buck", "Buckling", GH_ParamAccess.list);
            _idxOutStab = pManager.AddNumberParameter("Stab", "Stab", "Stability", GH_ParamAccess.list);
            _idxOutDeflWMax = pManager.AddNumberParameter("DeflWMax", "DeflWMax", "Deflections w_max", GH_ParamAccess.list);
            _idxOutDeflW23 = pManager.AddNumberParameter("DeflW23", "DeflW23", "Deflections w_2+w_3", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            ResultsGoo resultsGoo = null;
            // Without a Results input the solve stops, and no outputs are set.
            if (!da.GetData(_idxInResults, ref resultsGoo))
            {
                return;
            }

            // The lists are filled in lockstep, so index i in each list refers to the i-th timber
            // member in the results.
            var members = new List<int>();
            var ucs = new List<double>();
            var cross = new List<double>();
            var latb = new List<double>();
            var buck = new List<double>();
            var stab = new List<double>();
            var deflWmax = new List<double>();
            var deflW23 = new List<double>();

            // Any null link in the chain, including a results set with no timber section, leaves
            // every list empty.
            var timberMembers = resultsGoo?.Value?.ResultsJson?.output?.timber?.members;
            if (timberMembers != null)
            {
                foreach (var member in timberMembers)
                {
                    members.Add(member.id);
                    ucs.Add(member.uc);
                    cross.Add(member.cross);
                    latb.Add(member.latb);
                    buck.Add(member.buck);
                    stab.Add(member.stab);
                    deflWmax.Add(member.deflWMax);
                    deflW23.Add(member.deflW23);
                }
            }

            // Each output is set even when its list is empty, giving downstream components empty
            // lists instead of missing data.
            da.SetDataList(_idxOutMembers, members);
            da.SetDataList(_idxOutUcs, ucs);
            da.SetDataList(_idxOutCross, cross);
            da.SetDataList(_idxOutLatB, latb);
            da.SetDataList(_idxOutBuck, buck);
            da.SetDataList(_idxOutStab, stab);
            da.SetDataList(_idxOutDeflWMax, deflWmax);
            da.SetDataList(_idxOutDeflW23, deflW23);
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override Bitmap Icon => Resources.Resources.Timber_24;

        public override Guid ComponentGuid => new Guid("967b425c-eca4-45da-8840-5a28ec5e60da");
    }
}
