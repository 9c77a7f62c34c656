using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using static Brinofen.MxFResultsJson;

namespace MxFGrasshopper;

public class ExtractMemberForces : GH_Component
{
    private int _idxInResults;
    private int _idxInMembers;
    private int _idxInLCases;
    private int _idxMembers;
    private int _idxFields;
    private int _idxLoadCases;
    private int _idxMyB;
    private int _idxMyMax;
    private int _idxXMyMax;
    private int _idxMyE;
    private int _idxXMy0A;
    private int _idxXMy0B;
    private int _idxNxMax;
    private int _idxVzB;
    private int _idxVzMax;
    private int _idxVzE;

    public ExtractMemberForces()
        : base("Member forces", "Member forces", "Member forces", Defines.MxFrameName, "Results") { }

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
        _idxFields = pManager.AddIntegerParameter(
            "Fields",
            "Fields",
            "Fields",
            GH_ParamAccess.list
        );
        _idxLoadCases = pManager.AddTextParameter(
            "LoadCases",
            "LoadCases",
            "LoadCases",
            GH_ParamAccess.list
        );
        _idxMyB = pManager.AddNumberParameter(
            "MyB",
            "MyB",
            "MyB [kNm]",
            GH_ParamAccess.list
        );
        _idxMyMax = pManager.AddNumberParameter(
            "MyMax",
            "MyMax",
            "MyMax [kNm]",
            GH_ParamAccess.list
        );
        _idxXMyMax = pManager.AddNumberParameter(
            "XMyMax",
            "XMyMax",
            "XMyMax [m]",
            GH_ParamAccess.list
        );
        _idxMyE = pManager.AddNumberParameter(
            "MyE",
            "MyE",
            "MyE [kNm]",
            GH_ParamAccess.list
        );
        _idxXMy0A = pManager.AddNumberParameter(
            "XMy0A",
            "XMy0A",
            "XMy0A [m]",
            GH_ParamAccess.list
        );
        _idxXMy0B = pManager.AddNumberParameter(
            "XMy0B",
            "XMy0B",
            "XMy0B [m]",
            GH_ParamAccess.list
        );
        _idxNxMax = pManager.AddNumberParameter(
            "NxMax",
            "NxMax",
            "NxMax [kN]",
            GH_ParamAccess.list
        );
        _idxVzB = pManager.AddNumberParameter(
            "VzB",
            "VzB",
            "VzB [kN]",
            GH_ParamAccess.list
        );
        _idxVzMax = pManager.AddNumberParameter(
            "VzMax",
            "VzMax",
            "VzMax [kN]",
            GH_ParamAccess.list
        );
        _idxVzE = pManager.AddNumberParameter(
            "VzE",
            "VzE",
            "VzE [kN]",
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
        var out2 = new List<int>();
        var out3 = new List<string>();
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

                var val = 0;

                var mbrFlds = mbr.fields;
                foreach (var fld in mbrFlds)
                {
                    out1.Add(mbr.id);
                    out2.Add(++val);
                    out3.Add(GhResultsUtils.GetLcName(lc));
                    out4.Add(fld.My?.b ?? 0);
                    out5.Add(fld.My?.max ?? 0);
                    out6.Add(fld.My?.maxx ?? 0);
                    out7.Add(fld.My?.e ?? 0);
                    out8.Add(fld.My?.x01 ?? 0);
                    out9.Add(fld.My?.x02 ?? 0);
                    out10.Add(fld.NxMax);
                    out11.Add(fld.Vz?.b ?? 0);
                    out12.Add(fld.Vz?.max ?? 0);
                    out13.Add(fld.Vz?.e ?? 0);
                }
            }
        }

        da.SetDataList(_idxMembers, out1);
        da.SetDataList(_idxFields, out2);
        da.SetDataList(_idxLoadCases, out3);
        da.SetDataList(_idxMyB, out4);
        da.SetDataList(_idxMyMax, out5);
        da.SetDataList(_idxXMyMax, out6);
        da.SetDataList(_idxMyE, out7);
        da.SetDataList(_idxXMy0A, out8);
        da.SetDataList(_idxXMy0B, out9);
        da.SetDataList(_idxNxMax, out10);
        da.SetDataList(_idxVzB, out11);
        da.SetDataList(_idxVzMax, out12);
        da.SetDataList(_idxVzE, out13);
    }

    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.MemberForces_24;
    public override Guid ComponentGuid => new("F6D4D7E3-3EF8-4605-9C98-2A574BE3B979");
}
