/*
 * Turns one analysis results object into parallel lists of nodal displacements and rotations, with
 * one row for each selected node in each load combination the filter accepts. Parameter positions
 * saved during registration are reused by SolveInstance to read the three inputs and to write the
 * eight outputs. Translations are scaled by 1000 on the way out, while rotations are passed
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;

namespace MxFGrasshopper;

public class ExtractNodalDisplacements : GH_Component
{
    /// <summary>
    /// Positions returned by the input and output managers; the input and output sides are numbered
    /// independently of each other.
    /// </summary>
    private int _idxInResults;
    private int _idxInNodes;
    private int _idxInLCases;
    private int _idxNodes;
    private int _idxLoadCases;
    private int _idxX;
    private int _idxY;
    private int _idxZ;
    private int _idxRx;
    private int _idxRy;
    private int _idxRz;

    public ExtractNodalDisplacements()
        : base(
            "Nodal displacements",
            "Nodal displacements",
            "Nodal displacements",
            Defines.MxFrameName,
            "Results"
        ) { }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
        _idxInResults = pManager.AddParameter(
            new ResultsParam(),
            RegisterNames.Results.Name,
            RegisterNames.Results.NickName,
            RegisterNames.Results.Description,
            GH_ParamAccess.item
        );
        _idxInNodes = pManager.AddIntegerParameter(
            RegisterNames.Nodes.Name,
            RegisterNames.Nodes.NickName,
            RegisterNames.Nodes.Description,
            GH_ParamAccess.list
        );
        _idxInLCases = pManager.AddTextParameter(
            RegisterNames.LC.Name,
            RegisterNames.LC.NickName,
            RegisterNames.LC.Description,
            GH_ParamAccess.list
        );
        // Nodes and LoadCases may be left unconnected; only the results item is needed for the
        // component to solve.
        pManager[_idxInNodes].Optional = true;
        pManager[_idxInLCases].Optional = true;
    }

    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
        _idxNodes = pManager.AddIntegerParameter(
            "Nodes",
            "Nodes",
            "Nodes",
            GH_ParamAccess.list
        );
        _idxLoadCases = pManager.AddTextParameter(
            "LoadCases",
            "LoadCases",
            "LoadCases",
            GH_ParamAccess.list
        );
        _idxX = pManager.AddNumberParameter(
            "X",
            "X",
            "X [mm]",
            GH_ParamAccess.list
        );
        _idxY = pManager.AddNumberParameter(
            "Y",
            "Y",
            "Y [mm]",
            GH_ParamAccess.list
        );
        _idxZ = pManager.AddNumberParameter(
            "Z",
            "Z",
            "Z [mm]",
            GH_ParamAccess.list
        );

        _idxRx = pManager.AddNumberParameter(
            "Rx",
            "Rx",
            "Rx [rad]",
            GH_ParamAccess.list
        );
        _idxRy = pManager.AddNumberParameter(
            "Ry",
            "Ry",
            "Ry [rad]",
            GH_ParamAccess.list
        );
        _idxRz = pManager.AddNumberParameter(
            "Rz",
            "Rz",
            "Rz [rad]",
            GH_ParamAccess.list
        );
    }

    protected override void SolveInstance(IGH_DataAccess da)
    {
        ResultsGoo? results = null;
        var nodes = new List<int>();
        var lCases = new List<string>();

        // Without a results value the method returns before setting any output, so all lists
        // remain empty.
        if (!da.GetData(_idxInResults, ref results))
            return;

        da.GetDataList(_idxInNodes, nodes);
        da.GetDataList(_idxInLCases, lCases);

        // Duplicate node ids collapse in the set; an empty Nodes input sets allNodes, and then
        // every node in each accepted combination is emitted.
        var nodesSanitized = nodes.ToHashSet();
        var lcFilter = new LoadCasesFilter(lCases);
        var allNodes = nodes.Count <= 0;

        var outNodes = new List<int>();
        var outLoadCases = new List<string>();
        var outX = new List<double>();
        var outY = new List<double>();
        var outZ = new List<double>();
        var outRx = new List<double>();
        var outRy = new List<double>();
        var outRz = new List<double>();

        var combinations = results.Value.ResultsJson.output.results.combinations;
        // Rows are grouped by combination, so a node appears once per accepted combination that
        // contains it, in the order those combinations are stored.
        foreach (var lc in combinations)
        {
            if (!lcFilter.PassesFilter(lc))
                continue;

            foreach (var node in lc.nodes)
            {
                if (!allNodes && !nodesSanitized.Contains(node.id))
                    continue;

                outNodes.Add(node.id);
                // The combination name is repeated on each row so that rows from different
                // combinations stay distinguishable by index.
                outLoadCases.Add(GhResultsUtils.GetLcName(lc));
                // Multiplying by 1000 gives the value in the mm unit that the output declares; a
                // stored 0.0025 is emitted as 2.5.
                outX.Add(node.X * 1000);
                outY.Add(node.Y * 1000);
                outZ.Add(node.Z * 1000);
                // Rotations are copied unscaled, matching the rad unit declared on the outputs.
                outRx.Add(node.Xr);
                outRy.Add(node.Yr);
                outRz.Add(node.Zr);
            }
        }

        // The eight lists always have equal length, one entry per emitted node row.
        da.SetDataList(_idxNodes, outNodes);
        da.SetDataList(_idxLoadCases, outLoadCases);
        da.SetDataList(_idxX, outX);
        da.SetDataList(_idxY, outY);
        da.SetDataList(_idxZ, outZ);
        da.SetDataList(_idxRx, outRx);
        da.SetDataList(_idxRy, outRy);
        da.SetDataList(_idxRz, outRz);
    }

    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.NodalDisplacements_24;
    /// <summary>
    /// The GUID ties saved definitions to this component and must stay fixed for them to load.
    /// </summary>
    public override Guid ComponentGuid => new("28D3BBEF-CACD-4D96-8A61-901290234646");
}
