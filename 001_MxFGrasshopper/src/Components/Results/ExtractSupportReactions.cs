/*
 * Grasshopper component that lists support reactions from a results object, one entry per selected
 * support per passing load case. SolveInstance filters combinations through a LoadCasesFilter
 * built from the LC input and filters supports by id. It then appends to all nine output lists
 * together, so index i of each describes the same reaction. The Object output maps each support id
 * to a base object id through the results' SupportsBase lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using static Brinofen.MxFResultsJson;

namespace MxFGrasshopper;

public class ExtractSupportReactions : GH_Component
{
	public ExtractSupportReactions() 
    : base("Support reactions", "Support reactions", "Support reactions", Defines.MxFrameName, "Results")
	{
	}
  
  private int _idxInResults;
  private int _idxInSupports;
  private int _idxInLCases;
  
  private int _idxSupports;
  private int _idxLoadCases;
  private int _idxObject;
  private int _idxX;
  private int _idxY;
  private int _idxZ;
  private int _idxMx;
  private int _idxMy;
  private int _idxMz;

  protected override void RegisterInputParams(GH_InputParamManager pManager)
  {
    _idxInResults = pManager.AddParameter( new ResultsParam(), "Results", "Results", "Results", GH_ParamAccess.item);
    _idxInSupports = pManager.AddIntegerParameter("Supports", "Supports", "Supports", GH_ParamAccess.list);
    _idxInLCases = pManager.AddTextParameter("LC", "LC", "Load cases or load combinations", GH_ParamAccess.list);
    
    // Both filters are optional; only Results must be connected.
    pManager[_idxInSupports].Optional = true;
    pManager[_idxInLCases].Optional = true;
  }

  protected override void RegisterOutputParams(GH_OutputParamManager pManager)
  {
    _idxSupports = pManager.AddIntegerParameter("Supports", "Supports", "Supports", GH_ParamAccess.list);
    _idxLoadCases = pManager.AddTextParameter("LC", "LC", "LC", GH_ParamAccess.list);
    _idxObject = pManager.AddIntegerParameter("Object", "Object", "Object", GH_ParamAccess.list);
    _idxX = pManager.AddNumberParameter("X", "X", "X [kN]", GH_ParamAccess.list);
    _idxY = pManager.AddNumberParameter("Y", "Y", "Y [kN]", GH_ParamAccess.list);
    _idxZ = pManager.AddNumberParameter("Z", "Z", "Z [kN]", GH_ParamAccess.list);
    _idxMx = pManager.AddNumberParameter("Mx", "Mx", "Mx [kNm]", GH_ParamAccess.list);
    _idxMy = pManager.AddNumberParameter("My", "My", "My [kNm]", GH_ParamAccess.list);
    _idxMz = pManager.AddNumberParameter("Mz", "Mz", "Mz [kNm]", GH_ParamAccess.list);
  }

  protected override void SolveInstance(IGH_DataAccess da)
  {
    ResultsGoo res = null;
    var supports = new List<int>();
    var lCases = new List<string>();
    if ( !da.GetData(_idxInResults, ref res) ) return;
    
    da.GetDataList(_idxInSupports, supports);
    da.GetDataList(_idxInLCases, lCases);
    // Duplicate ids collapse in the set, and an empty or unconnected Supports input selects every
    // support.
    var supportsSanitized = supports.ToHashSet();
    var lcFilter = new LoadCasesFilter(lCases);
    bool allSupports = supports.Count <= 0;
    var outSupports = new List<int>();
    var outLoadCases = new List<string>();
    var outObjects = new List<int>();
    var outX = new List<double>();
    var outY = new List<double>();
    var outZ = new List<double>();
    var outMx = new List<double>();
    var outMy = new List<double>();
    var outMz = new List<double>();

    var supportData = res.Value.ResultsJson.output.results.combinations;
    foreach (var lc in supportData)
    {
      if(!lcFilter.PassesFilter(lc)) continue;
      foreach (var support in lc.supports)
      {
        if ( allSupports || supportsSanitized.Contains(support.id) )
        {
          outSupports.Add(support.id);
          outLoadCases.Add(lc.GetLcName());
          // When the support id is missing from SupportsBase, TryGetValue leaves objId at its
          // type's default; that value is still cast and added, so Object stays aligned with the
          // other lists.
          res.Value.SupportsBase.TryGetValue(support.id, out var objId);
          outObjects.Add((int)objId);
          // Reaction values are copied without scaling; the output labels give them as kN and kNm.
          outX.Add(support.X);
          outY.Add(support.Y);
          outZ.Add(support.Z);
          outMx.Add(support.Mx);
          outMy.Add(support.My);
          outMz.Add(support.Mz);
        }
      }
    }
    
    // Output order follows the combinations and the supports inside each, not the order of the
    // Supports input.
    da.SetDataList(_idxSupports, outSupports);
    da.SetDataList(_idxLoadCases, outLoadCases);
    da.SetDataList(_idxObject, outObjects);
    da.SetDataList(_idxX, outX);
    da.SetDataList(_idxY, outY);
    da.SetDataList(_idxZ, outZ);
    da.SetDataList(_idxMx, outMx);
    da.SetDataList(_idxMy, outMy);
    da.SetDataList(_idxMz, outMz);
  }
  
  /// <summary>
  /// Provides an Icon for every component that will be visible in the User Interface.
  /// Icons need to be 24x24 pixels.
  /// </summary>
  protected override System.Drawing.Bitmap Icon => Resources.Resources.SupportReactions_24;

  public override GH_Exposure Exposure => GH_Exposure.secondary;

  /// <summary>
  /// Each component must have a unique Guid to identify it. 
  /// It is vital this Guid doesn't change otherwise old ghx files 
  /// that use the old ID will partially fail during loading.
  /// </summary>
  public override Guid ComponentGuid => new ("b2e6d4d8-6d13-48fe-8c02-78bd09693568");
}
