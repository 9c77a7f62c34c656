/*
 * Grasshopper component that reverses CreateLoad: it reads one LoadGoo from its only input and
 * writes each LoadData field to its own output. RegisterOutputParams stores the output indices in
 * fields, and SolveInstance uses them.
 */
using System;
using Grasshopper.Kernel;

namespace MxFGrasshopper;

public class DeconstructLoad : GH_Component
{
  public DeconstructLoad() 
    : base("Load: Deconstruct", "Load: Deconstruct", "Deconstruct a MatrixFrame Load", Defines.MxFrameName, "Deconstruct")
  {
  }
  
  /// <summary>
  /// Registers all the input parameters for this component.
  /// </summary>
  protected override void RegisterInputParams(GH_InputParamManager pManager)
  {
    pManager.AddParameter( new LoadParam() ,"Load", "L", "Load", GH_ParamAccess.item);
  }
  
  private int _idxType;
  private int _idxValueBegin;
  private int _idxValueEnd;
  private int _idxDistBegin;
  private int _idxDistEnd;
  private int _idxDirection;
  private int _idxBaseObj;
  private int _idxLCase;
  private int _idxGenerated;
  private int _idxId;
  
  /// <summary>
  /// Value begin and Value end are registered as text outputs while the fields are doubles, so
  /// Grasshopper passes them on as text; the other outputs keep the field's type.
  /// </summary>
  protected override void RegisterOutputParams(GH_OutputParamManager pManager)
  {
    _idxType = pManager.AddTextParameter("Type", "Type", "Load type", GH_ParamAccess.item);
    _idxValueBegin = pManager.AddTextParameter("Value begin", "ValueBegin", "Value begin", GH_ParamAccess.item);
    _idxValueEnd = pManager.AddTextParameter("Value end", "ValueEnd", "Value end", GH_ParamAccess.item);
    _idxDistBegin = pManager.AddTextParameter("Distance begin", "DistanceBegin", "Distance begin", GH_ParamAccess.item);
    _idxDistEnd = pManager.AddTextParameter("Distance end", "DistanceEnd", "Distance end", GH_ParamAccess.item);
    _idxDirection = pManager.AddTextParameter("Direction", "Direction", "Direction", GH_ParamAccess.item);
    _idxBaseObj = pManager.AddGenericParameter("Base object", "BaseObject", "Base object", GH_ParamAccess.item);
    _idxLCase = pManager.AddGenericParameter("Load case", "LoadCase", "Load case", GH_ParamAccess.item);
    _idxGenerated = pManager.AddBooleanParameter("Generated", "Generated", "Generated (default: false)", GH_ParamAccess.item);
    _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item);
  }

  protected override void SolveInstance(IGH_DataAccess da)
  {
    LoadGoo loadGoo = null;
    // With no load on the input, the method returns before setting any output, so all outputs stay
    // empty for this iteration.
    if( !da.GetData(0, ref loadGoo) )return;
    var loadData = loadGoo.Value;
    
    // Fields are copied as stored, so Base object and Load case carry whatever node, member or
    // load case object LoadData holds, including null when none was found.
    da.SetData(_idxType, loadData.Type);
    da.SetData(_idxValueBegin, loadData.ValueBegin);
    da.SetData(_idxValueEnd, loadData.ValueEnd);
    da.SetData(_idxDistBegin, loadData.DistBegin);
    da.SetData(_idxDistEnd, loadData.DistEnd);
    da.SetData(_idxDirection, loadData.Direction);
    da.SetData(_idxBaseObj, loadData.BaseObj);
    da.SetData(_idxLCase, loadData.LCase);
    da.SetData(_idxGenerated, loadData.Generated);
    da.SetData(_idxId, loadData.Id);
  }

  public override GH_Exposure Exposure => GH_Exposure.secondary;

  protected override System.Drawing.Bitmap Icon => Resources.Resources.Load_24;
  public override Guid ComponentGuid => new Guid("da0dacb2-62c1-44c9-8932-c5ca3301ef27");
}
