using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;

namespace MxFGrasshopper;

public class ExtractNodalDisplacements : GH_Component
{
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
        var members = new List<int>();
        var lCs = new List<string>();

        if (!da.GetData(_idxInResults, ref results))
            return;

        da.GetDataList(_idxInNodes, members);
        da.GetDataList(_idxInLCases, lCs);

        var mbrAlls = members.ToHashSet();
        var lCsFilter = new LoadCasesFilter(lCs);
        var mbrsAll = members.Count <= 0;

        var out1 = new List<int>();
        var out2 = new List<string>();
        var out3 = new List<double>();
        var out4 = new List<double>();
        var out5 = new List<double>();
        var out6 = new List<double>();
        var out7 = new List<double>();
        var out8 = new List<double>();

        var lCs2 = results.Value.ResultsJson.output.results.combinations;
        foreach (var lc in lCs2)
        {
            if (!lCsFilter.PassesFilter(lc))
                continue;

            var lcMbrs = lc.nodes;
            foreach (var mbr in lcMbrs)
            {
                if (!mbrsAll && !mbrAlls.Contains(mbr.id))
                    continue;

                out1.Add(mbr.id);
                out2.Add(GhResultsUtils.GetLcName(lc));
                out3.Add(mbr.X * 1000);
                out4.Add(mbr.Y * 1000);
                out5.Add(mbr.Z * 1000);
                out6.Add(mbr.Xr);
                out7.Add(mbr.Yr);
                out8.Add(mbr.Zr);
            }
        }

        da.SetDataList(_idxNodes, out1);
        da.SetDataList(_idxLoadCases, out2);
        da.SetDataList(_idxX, out3);
        da.SetDataList(_idxY, out4);
        da.SetDataList(_idxZ, out5);
        da.SetDataList(_idxRx, out6);
        da.SetDataList(_idxRy, out7);
        da.SetDataList(_idxRz, out8);
    }

    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.NodalDisplacements_24;
    public override Guid ComponentGuid => new("28D3BBEF-CACD-4D96-8A61-901290234646");
}
