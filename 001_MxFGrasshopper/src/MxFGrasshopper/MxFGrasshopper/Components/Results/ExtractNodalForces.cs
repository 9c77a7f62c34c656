using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using static Brinofen.MxFResultsJson;

namespace MxFGrasshopper;

public class ExtractNodalForces : GH_Component
{
    private int _idxInResults;
    private int _idxInMembers;
    private int _idxInLCases;
    private int _idxMembers;
    private int _idxLoadCases;
    private int _idxNxB;
    private int _idxVyB;
    private int _idxVzB;
    private int _idxMxB;
    private int _idxMyB;
    private int _idxMzB;
    private int _idxNxE;
    private int _idxVyE;
    private int _idxVzE;
    private int _idxMxE;
    private int _idxMyE;
    private int _idxMzE;

    public ExtractNodalForces()
        : base("Nodal forces", "Nodal forces", "Nodal forces", Defines.MxFrameName, "Results") { }

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
        _idxInResults = pManager.AddParameter(
            new ResultsParam(),
            RegisterNames.Results.Name,
            RegisterNames.Results.NickName,
            RegisterNames.Results.Description,
            GH_ParamAccess.item
        );
        _idxInMembers = pManager.AddIntegerParameter(
            RegisterNames.Members.Name,
            RegisterNames.Members.NickName,
            RegisterNames.Members.Description,
            GH_ParamAccess.list
        );
        _idxInLCases = pManager.AddTextParameter(
            RegisterNames.LC.Name,
            RegisterNames.LC.NickName,
            RegisterNames.LC.Description,
            GH_ParamAccess.list
        );
        pManager[_idxInMembers].Optional = true;
        pManager[_idxInLCases].Optional = true;
    }

    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
        _idxMembers = pManager.AddIntegerParameter(
            "Members",
            "Members",
            "Members",
            GH_ParamAccess.list
        );
        _idxLoadCases = pManager.AddTextParameter(
            "LoadCases",
            "LoadCases",
            "LoadCases",
            GH_ParamAccess.list
        );
        _idxNxB = pManager.AddNumberParameter(
            "NxB",
            "NxB",
            "NxB [kN]",
            GH_ParamAccess.list
        );
        _idxVyB = pManager.AddNumberParameter(
            "VyB",
            "VyB",
            "VyB [kN]",
            GH_ParamAccess.list
        );
        _idxVzB = pManager.AddNumberParameter(
            "VzB",
            "VzB",
            "VzB [kN]",
            GH_ParamAccess.list
        );
        _idxMxB = pManager.AddNumberParameter(
            "MxB",
            "MxB",
            "MxB [kNm]",
            GH_ParamAccess.list
        );
        _idxMyB = pManager.AddNumberParameter(
            "MyB",
            "MyB",
            "MyB [kNm]",
            GH_ParamAccess.list
        );
        _idxMzB = pManager.AddNumberParameter(
            "MzB",
            "MzB",
            "MzB [kNm]",
            GH_ParamAccess.list
        );
        _idxNxE = pManager.AddNumberParameter(
            "NxE",
            "NxE",
            "NxE [kN]",
            GH_ParamAccess.list
        );
        _idxVyE = pManager.AddNumberParameter(
            "VyE",
            "VyE",
            "VyE [kN]",
            GH_ParamAccess.list
        );
        _idxVzE = pManager.AddNumberParameter(
            "VzE",
            "VzE",
            "VzE [kN]",
            GH_ParamAccess.list
        );
        _idxMxE = pManager.AddNumberParameter(
            "MxE",
            "MxE",
            "MxE [kNm]",
            GH_ParamAccess.list
        );
        _idxMyE = pManager.AddNumberParameter(
            "MyE",
            "MyE",
            "MyE [kNm]",
            GH_ParamAccess.list
        );
        _idxMzE = pManager.AddNumberParameter(
            "MzE",
            "MzE",
            "MzE [kNm]",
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

        da.GetDataList(_idxInMembers, members);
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
        var out9 = new List<double>();
        var out10 = new List<double>();
        var out11 = new List<double>();
        var out12 = new List<double>();
        var out13 = new List<double>();
        var out14 = new List<double>();

        var lCs2 = results.Value.ResultsJson.output.results.combinations;
        foreach (var lc in lCs2)
        {
            if (!lCsFilter.PassesFilter(lc))
                continue;

            var lcMbrs = lc.members;
            foreach (var mbr in lcMbrs)
            {
                if (!mbrsAll && !mbrAlls.Contains(mbr.id))
                    continue;

                out1.Add(mbr.id);
                out2.Add(GhResultsUtils.GetLcName(lc));
                out3.Add(mbr.beg.Nx);
                out4.Add(mbr.beg.Vy);
                out5.Add(mbr.beg.Vz);
                out6.Add(mbr.beg.Mx);
                out7.Add(mbr.beg.My);
                out8.Add(mbr.beg.Mz);
                out9.Add(mbr.end.Nx);
                out10.Add(mbr.end.Vy);
                out11.Add(mbr.end.Vz);
                out12.Add(mbr.end.Mx);
                out13.Add(mbr.end.My);
                out14.Add(mbr.end.Mz);
            }
        }

        da.SetDataList(_idxMembers, out1);
        da.SetDataList(_idxLoadCases, out2);
        da.SetDataList(_idxNxB, out3);
        da.SetDataList(_idxVyB, out4);
        da.SetDataList(_idxVzB, out5);
        da.SetDataList(_idxMxB, out6);
        da.SetDataList(_idxMyB, out7);
        da.SetDataList(_idxMzB, out8);
        da.SetDataList(_idxNxE, out9);
        da.SetDataList(_idxVyE, out10);
        da.SetDataList(_idxVzE, out11);
        da.SetDataList(_idxMxE, out12);
        da.SetDataList(_idxMyE, out13);
        da.SetDataList(_idxMzE, out14);
    }

    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.NodalForces_24;
    public override Guid ComponentGuid => new("F74E58B7-E908-489B-BCA7-B0D6EC73CA3D");
}
