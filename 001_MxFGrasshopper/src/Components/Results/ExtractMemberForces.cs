/*
 * Turns one analysis results object into flat, parallel Grasshopper lists of member forces, with
 * one row for each field of each selected member in each load combination that the filter accepts.
 * RegisterInputParams and RegisterOutputParams store parameter positions in the _idx fields, and
 * SolveInstance later reads and writes through those same positions, so the fields hold meaningful
 * values only after registration has run. SolveInstance walks combinations, then members, then
 * fields, and appends exactly one value to every output list per field, so index i in each list
 * describes the same row. Missing My or Vz groups are written as 0 rather than skipped, which
 * keeps the lists aligned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel;
using static Brinofen.MxFResultsJson;

namespace MxFGrasshopper;

public class ExtractMemberForces : GH_Component
{
    /// <summary>
    /// Positions returned by the input and output managers; the two sides are numbered separately,
    /// so _idxInResults and _idxMembers can hold the same number.
    /// </summary>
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
        // Results is a single required item, while the Members and LoadCases lists are marked
        // optional below so the component can solve with only results connected.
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
        var lCases = new List<string>();

        // With no results value the method returns before any SetDataList call, so every output
        // stays empty for this solution.
        if (!da.GetData(_idxInResults, ref results))
            return;

        da.GetDataList(_idxInMembers, members);
        da.GetDataList(_idxInLCases, lCases);

        // The hash set collapses duplicate ids, so listing member 5 twice still gives its rows
        // only once per combination; an empty Members input sets allMembers and turns the id check
        // off.
        var membersSanitized = members.ToHashSet();
        var lcFilter = new LoadCasesFilter(lCases);
        var allMembers = members.Count <= 0;

        var outMembers = new List<int>();
        var outFields = new List<int>();
        var outLoadCases = new List<string>();
        var outMyB = new List<double>();
        var outMyMax = new List<double>();
        var outXMyMax = new List<double>();
        var outMyE = new List<double>();
        var outXMy0A = new List<double>();
        var outXMy0B = new List<double>();
        var outNxMax = new List<double>();
        var outVzB = new List<double>();
        var outVzMax = new List<double>();
        var outVzE = new List<double>();

        // Outer order is combination first, so all rows for combination A come before any rows for
        // combination B, and members appear in the order the results store them.
        var combinations = results.Value.ResultsJson.output.results.combinations;
        foreach (var lc in combinations)
        {
            if (!lcFilter.PassesFilter(lc))
                continue;

            foreach (var member in lc.members)
            {
                // A requested id that does not occur in a combination simply produces no rows; it
                // raises no warning.
                if (!allMembers && !membersSanitized.Contains(member.id))
                    continue;

                // Field numbering restarts at 1 for each member within each combination, so a
                // member with three fields yields Fields 1, 2, 3 again in every accepted
                // combination.
                var fieldId = 0;

                foreach (var field in member.fields)
                {
                    outMembers.Add(member.id);
                    outFields.Add(++fieldId);
                    // The combination name is repeated on every field row so that each row can be
                    // matched to its combination by index alone.
                    outLoadCases.Add(GhResultsUtils.GetLcName(lc));
                    // When My is null, all six My-based outputs receive 0 for that row; this looks
                    // the same as a real zero moment but keeps the list lengths equal.
                    outMyB.Add(field.My?.b ?? 0);
                    outMyMax.Add(field.My?.max ?? 0);
                    outXMyMax.Add(field.My?.maxx ?? 0);
                    outMyE.Add(field.My?.e ?? 0);
                    outXMy0A.Add(field.My?.x01 ?? 0);
                    outXMy0B.Add(field.My?.x02 ?? 0);
                    // NxMax is read directly with no null fallback, unlike the My and Vz groups.
                    outNxMax.Add(field.NxMax);
                    outVzB.Add(field.Vz?.b ?? 0);
                    outVzMax.Add(field.Vz?.max ?? 0);
                    outVzE.Add(field.Vz?.e ?? 0);
                }
            }
        }

        // All thirteen lists are set together and are always the same length, so downstream
        // components can pair them by index.
        da.SetDataList(_idxMembers, outMembers);
        da.SetDataList(_idxFields, outFields);
        da.SetDataList(_idxLoadCases, outLoadCases);
        da.SetDataList(_idxMyB, outMyB);
        da.SetDataList(_idxMyMax, outMyMax);
        da.SetDataList(_idxXMyMax, outXMyMax);
        da.SetDataList(_idxMyE, outMyE);
        da.SetDataList(_idxXMy0A, outXMy0A);
        da.SetDataList(_idxXMy0B, outXMy0B);
        da.SetDataList(_idxNxMax, outNxMax);
        da.SetDataList(_idxVzB, outVzB);
        da.SetDataList(_idxVzMax, outVzMax);
        da.SetDataList(_idxVzE, outVzE);
    }

    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.MemberForces_24;
    /// <summary>
    /// Grasshopper identifies the component in saved definitions by this GUID, so changing it stops
    /// existing files from finding this component.
    /// </summary>
    public override Guid ComponentGuid => new("F6D4D7E3-3EF8-4605-9C98-2A574BE3B979");
}
