/*
 * Turns one analysis results object into parallel lists of internal forces and moments at the
 * beginning and end of each selected member, one row per member per accepted load combination.
 * Registration records parameter positions in the _idx fields, and SolveInstance uses them to read
 * the results, the optional member ids and the optional load case names, and to write fourteen
 * output lists. Unlike the field-based member force extraction, this reads only the member's beg
 * and end values, so there is no inner per-field loop. Every output list gains exactly one value
 * per emitted row, which keeps them aligned by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using static Brinofen.MxFResultsJson;

namespace MxFGrasshopper;

public class ExtractNodalForces : GH_Component
{
    /// <summary>
    /// Positions returned by the input and output managers; inputs and outputs are counted
    /// separately.
    /// </summary>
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
        // Member ids filter which members are reported; together with LoadCases this input is
        // optional so the component still runs on results alone.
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
        var lCases = new List<string>();

        // If no results value arrives, the method exits before any SetDataList call, leaving every
        // output empty.
        if (!da.GetData(_idxInResults, ref results))
            return;

        da.GetDataList(_idxInMembers, members);
        da.GetDataList(_idxInLCases, lCases);

        // The set removes repeated ids, so a member listed twice is still reported once per
        // combination.
        var membersSanitized = members.ToHashSet();
        var lcFilter = new LoadCasesFilter(lCases);
        // An empty Members list means no filtering: every member of every accepted combination
        // produces a row.
        var allMembers = members.Count <= 0;

        var outMembers = new List<int>();
        var outLoadCases = new List<string>();
        var outNxB = new List<double>();
        var outVyB = new List<double>();
        var outVzB = new List<double>();
        var outMxB = new List<double>();
        var outMyB = new List<double>();
        var outMzB = new List<double>();
        var outNxE = new List<double>();
        var outVyE = new List<double>();
        var outVzE = new List<double>();
        var outMxE = new List<double>();
        var outMyE = new List<double>();
        var outMzE = new List<double>();

        var combinations = results.Value.ResultsJson.output.results.combinations;
        // Rows come out grouped by combination and, inside each group, in the stored member order.
        foreach (var lc in combinations)
        {
            if (!lcFilter.PassesFilter(lc))
                continue;

            foreach (var member in lc.members)
            {
                // Ids that are absent from a combination are skipped silently rather than
                // reported.
                if (!allMembers && !membersSanitized.Contains(member.id))
                    continue;

                // Each member contributes a single row here, so Members and LoadCases line up
                // one-to-one with the twelve force lists.
                outMembers.Add(member.id);
                outLoadCases.Add(GhResultsUtils.GetLcName(lc));
                // The six components at beg go to the B outputs and the same six at end go to the
                // E outputs, in the same Nx, Vy, Vz, Mx, My, Mz order as the registered
                // parameters.
                outNxB.Add(member.beg.Nx);
                outVyB.Add(member.beg.Vy);
                outVzB.Add(member.beg.Vz);
                outMxB.Add(member.beg.Mx);
                outMyB.Add(member.beg.My);
                outMzB.Add(member.beg.Mz);
                outNxE.Add(member.end.Nx);
                outVyE.Add(member.end.Vy);
                outVzE.Add(member.end.Vz);
                outMxE.Add(member.end.Mx);
                outMyE.Add(member.end.My);
                outMzE.Add(member.end.Mz);
            }
        }

        // All fourteen lists are the same length when set, so index i in each describes the same
        // member and combination.
        da.SetDataList(_idxMembers, outMembers);
        da.SetDataList(_idxLoadCases, outLoadCases);
        da.SetDataList(_idxNxB, outNxB);
        da.SetDataList(_idxVyB, outVyB);
        da.SetDataList(_idxVzB, outVzB);
        da.SetDataList(_idxMxB, outMxB);
        da.SetDataList(_idxMyB, outMyB);
        da.SetDataList(_idxMzB, outMzB);
        da.SetDataList(_idxNxE, outNxE);
        da.SetDataList(_idxVyE, outVyE);
        da.SetDataList(_idxVzE, outVzE);
        da.SetDataList(_idxMxE, outMxE);
        da.SetDataList(_idxMyE, outMyE);
        da.SetDataList(_idxMzE, outMzE);
    }

    /// <summary>
    /// Secondary exposure places the component in the second group of its panel tab.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.NodalForces_24;
    /// <summary>
    /// Saved definitions refer to the component by this GUID, so it must not change between builds.
    /// </summary>
    public override Guid ComponentGuid => new("F74E58B7-E908-489B-BCA7-B0D6EC73CA3D");
}
