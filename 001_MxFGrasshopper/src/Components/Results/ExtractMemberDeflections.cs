/*
 * Grasshopper component that flattens member deflection results into parallel lists, one entry per
 * member field. SolveInstance walks every combination in the results JSON that passes a
 * LoadCasesFilter built from the LC input, then every member whose id is requested, then each of
 * that member's fields. It appends to all seventeen output lists together, so index i of every
 * output describes the same field. Output order follows the results data (load case, then member,
 * then field), not the order of the Members input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;

namespace MxFGrasshopper;

public class ExtractMemberDeflections : GH_Component
{
  public ExtractMemberDeflections() 
    : base("Member deflections", "Member deflections", "Member deflections", Defines.MxFrameName, "Results")
  {
  }

  /// <summary>
  /// Indices of the three inputs; the fields below hold the output indices, and all are set during
  /// registration.
  /// </summary>
  private int _idxInResults;
  private int _idxInMembers;
  private int _idxInLCases;

  private int _idxMembers;
  private int _idxFields;
  private int _idxLoadCases;
  private int _idxDeflZDist;
  private int _idxDeflZ;
  private int _idxDisplZDist;
  private int _idxDisplZ;
  private int _idxDeflYDist;
  private int _idxDeflY;
  private int _idxDisplYDist;
  private int _idxDisplY;
  private int _idxFieldBeginX;
  private int _idxFieldBeginY;
  private int _idxFieldBeginZ;
  private int _idxFieldEndX;
  private int _idxFieldEndY;
  private int _idxFieldEndZ;

  protected override void RegisterInputParams(GH_InputParamManager pManager)
  {
    _idxInResults = pManager.AddParameter( new ResultsParam(), "Results", "Results", "Results", GH_ParamAccess.item);
    _idxInMembers = pManager.AddIntegerParameter("Members", "Members", "Members", GH_ParamAccess.list);
    _idxInLCases = pManager.AddTextParameter("LC", "LC", "Load cases or load combinations", GH_ParamAccess.list);

    // Both filters are optional, so the component still solves with only Results connected.
    pManager[_idxInMembers].Optional = true;
    pManager[_idxInLCases].Optional = true;
  }

  protected override void RegisterOutputParams(GH_OutputParamManager pManager)
  {
    _idxMembers = pManager.AddIntegerParameter("Members", "Members", "Members", GH_ParamAccess.list);
    _idxFields = pManager.AddIntegerParameter("Fields", "Fields", "Fields", GH_ParamAccess.list);
    _idxLoadCases = pManager.AddTextParameter("LoadCases", "LoadCases", "LoadCases", GH_ParamAccess.list);
    
    _idxDeflZDist = pManager.AddNumberParameter("DeflZDist", "DeflZDist", "DeflZDist [m]", GH_ParamAccess.list); 
    _idxDeflZ = pManager.AddNumberParameter("DeflZ", "DeflZ", "DeflZ [mm]", GH_ParamAccess.list); 
    _idxDisplZDist = pManager.AddNumberParameter("DisplZDist", "DisplZDist", "DisplZDist [m]", GH_ParamAccess.list); 
    _idxDisplZ = pManager.AddNumberParameter("DisplZ", "DisplZ", "DisplZ [mm]", GH_ParamAccess.list);
    
    _idxDeflYDist = pManager.AddNumberParameter("DeflYDist", "DeflYDist", "DeflYDist [m]", GH_ParamAccess.list); 
    _idxDeflY = pManager.AddNumberParameter("DeflY", "DeflY", "DeflY [mm]", GH_ParamAccess.list); 
    _idxDisplYDist = pManager.AddNumberParameter("DisplYDist", "DisplYDist", "DisplYDist [m]", GH_ParamAccess.list); 
    _idxDisplY = pManager.AddNumberParameter("DisplY", "DisplY", "DisplY [mm]", GH_ParamAccess.list);
    
    _idxFieldBeginX = pManager.AddNumberParameter("FieldBeginX", "FieldBeginX", "FieldBeginX [mm]", GH_ParamAccess.list);
    _idxFieldBeginY = pManager.AddNumberParameter("FieldBeginY", "FieldBeginY", "FieldBeginY [mm]", GH_ParamAccess.list);
    _idxFieldBeginZ = pManager.AddNumberParameter("FieldBeginZ", "FieldBeginZ", "FieldBeginZ [mm]", GH_ParamAccess.list);
    _idxFieldEndX = pManager.AddNumberParameter("FieldEndX", "FieldEndX", "FieldEndX [mm]", GH_ParamAccess.list);
    _idxFieldEndY = pManager.AddNumberParameter("FieldEndY", "FieldEndY", "FieldEndY [mm]", GH_ParamAccess.list);
    _idxFieldEndZ = pManager.AddNumberParameter("FieldEndZ", "FieldEndZ", "FieldEndZ [mm]", GH_ParamAccess.list);
  }

  protected override void SolveInstance(IGH_DataAccess da)
  {
    ResultsGoo res = null;
    var members = new List<int>();
    var lCases = new List<string>();
    // Without Results nothing is computed and every output stays empty.
    if (!da.GetData(_idxInResults, ref res)) return;
    
    da.GetDataList(_idxInMembers, members);
    da.GetDataList(_idxInLCases, lCases);
    // The hash set drops duplicate ids, so asking for member 5 twice still yields its rows once.
    var membersSanitized = members.ToHashSet();
    var lcFilter = new LoadCasesFilter(lCases);
    // An empty or unconnected Members input selects every member rather than none.
    bool allMembers = members.Count <= 0;
    var outMembers = new List<int>();
    var outFields = new List<int>();
    var outLoadCases = new List<string>();
    var deflxZDist = new List<double>();
    var deflxZ = new List<double>();
    var displxZDist = new List<double>();
    var displxZ = new List<double>();
    var deflxYDist = new List<double>();
    var deflxY = new List<double>();
    var displxYDist = new List<double>();
    var displxY = new List<double>();
    var fieldBeginX = new List<double>();
    var fieldBeginY = new List<double>();
    var fieldBeginZ = new List<double>();
    var fieldEndX = new List<double>();
    var fieldEndY = new List<double>();
    var fieldEndZ = new List<double>();
    
    var memberData = res.Value.ResultsJson.output.results.combinations;
    foreach (var lc in memberData)
    {
      if(!lcFilter.PassesFilter(lc)) continue;
      foreach (var member in lc.members)
      {
        if ( allMembers || membersSanitized.Contains(member.id) )
        {
          // Field numbers are 1-based and restart for each member in each load case: a member with
          // three fields in two passing cases gives Fields 1, 2, 3, 1, 2, 3.
          int fieldId = 0;
          foreach (var field in member.fields)
          {
            outMembers.Add(member.id);
            outFields.Add(++fieldId);
            outLoadCases.Add(lc.GetLcName());
            // A field without Z or Y results contributes 0.0 to those four columns instead of
            // being skipped, which keeps the lists aligned. Positions along the member stay in
            // metres, while deflections and displacements are scaled; for example, Defl 0.0125 m
            // becomes 12.5 mm.
            deflxZDist.Add(field.Z?.Deflx ?? 0.0);
            deflxZ.Add((field.Z?.Defl ?? 0.0) * 1000); // m to mm
            displxZDist.Add(field.Z?.Displx ?? 0.0);
            displxZ.Add((field.Z?.Displ ?? 0.0) * 1000); // m to mm
            deflxYDist.Add(field.Y?.Deflx ?? 0.0);
            deflxY.Add((field.Y?.Defl ?? 0.0) * 1000); // m to mm
            displxYDist.Add(field.Y?.Displx ?? 0.0);
            displxY.Add((field.Y?.Displ ?? 0.0) * 1000); // m to mm
            // Begin and end coordinates are scaled by 1000 as well, matching the [mm] labels of
            // the FieldBegin and FieldEnd outputs.
            fieldBeginX.Add(field.beg.X * 1000);
            fieldBeginY.Add(field.beg.Y * 1000);
            fieldBeginZ.Add(field.beg.Z * 1000);
            fieldEndX.Add(field.end.X * 1000);
            fieldEndY.Add(field.end.Y * 1000);
            fieldEndZ.Add(field.end.Z * 1000);
          }
        }
      }
    }
    
    // All lists have the same length, one entry per emitted field.
    da.SetDataList(_idxMembers, outMembers);
    da.SetDataList(_idxFields, outFields);
    da.SetDataList(_idxLoadCases, outLoadCases);
    da.SetDataList(_idxDeflZDist, deflxZDist);
    da.SetDataList(_idxDeflZ, deflxZ);
    da.SetDataList(_idxDisplZDist, displxZDist);
    da.SetDataList(_idxDisplZ, displxZ);
    da.SetDataList(_idxDeflYDist, deflxYDist);
    da.SetDataList(_idxDeflY, deflxY);
    da.SetDataList(_idxDisplYDist, displxYDist);
    da.SetDataList(_idxDisplY, displxY);
    da.SetDataList(_idxFieldBeginX, fieldBeginX);
    da.SetDataList(_idxFieldBeginY, fieldBeginY);
    da.SetDataList(_idxFieldBeginZ, fieldBeginZ);
    da.SetDataList(_idxFieldEndX, fieldEndX);
    da.SetDataList(_idxFieldEndY, fieldEndY);
    da.SetDataList(_idxFieldEndZ, fieldEndZ);
  }
  

  /// <summary>
  /// Provides an Icon for every component that will be visible in the User Interface.
  /// Icons need to be 24x24 pixels.
  /// </summary>
  protected override System.Drawing.Bitmap Icon => Resources.Resources.MemberDeflections_24;

  public override GH_Exposure Exposure => GH_Exposure.secondary;

  /// <summary>
  /// Each component must have a unique Guid to identify it. 
  /// It is vital this Guid doesn't change otherwise old ghx files 
  /// that use the old ID will partially fail during loading.
  /// </summary>
  public override Guid ComponentGuid => new ("ffbbe2ad-77e6-4e9d-9433-9fc172a68215");
}
