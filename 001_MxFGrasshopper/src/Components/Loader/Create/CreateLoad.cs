/*
 * Grasshopper component that collects the attributes of one structural load from ten inputs into a
 * LoadData and emits it, wrapped in a LoadGoo, on its single output. RegisterInputParams stores
 * each input's index in a field. SolveInstance and CreateConnectedParams both look inputs up
 * through those fields, so they rely on registration having run first. When the component is added
 * in the Loaded document context, it also fills drop-down value lists for the Type and Direction
 * inputs from the Brinofen load definitions and records them as one undo step.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Brinofen;
using MxFGrasshopper.Components;

namespace MxFGrasshopper;

public class CreateLoad : GH_Component
{
  public CreateLoad() 
    : base("Load: Create", "Load", "Create a MatrixFrame Load", Defines.MxFrameName, "Create structure")
  {
  }
  
  /// <summary>
  /// Fills one drop-down list per keyed input, Type first and then Direction, with every key of the
  /// matching Brinofen table. Each list is appended to addedObjs so the caller can record it for
  /// undo. Each item's expression is the key wrapped in double quotes, so the list passes the key
  /// on as text; for example, key Z yields the string Z.
  /// </summary>
  private void CreateConnectedParams(GH_Document document, List<IGH_DocumentObject> addedObjs)
  {
    OnDisplayExpired(true);
    {
      var input = Params.Input[_idxType];
      var list = ComponentUtils.CreateItemList(document, input, GH_ValueListMode.DropDown, -90, 0);
      foreach(var sLoadType in Brinofen.StructureDef.Loads.Type.Keys)
        list.ListItems.Add(new GH_ValueListItem(sLoadType, "\"" + sLoadType + "\""));
      addedObjs.Add(list);
    }
    {
      var input = Params.Input[_idxDirection];
      var list = ComponentUtils.CreateItemList(document, input, GH_ValueListMode.DropDown, -90, 0);
      foreach(var sDir in Brinofen.StructureDef.Loads.Direction.Keys)
        list.ListItems.Add(new GH_ValueListItem(sDir, "\"" + sDir + "\""));
      addedObjs.Add(list);
    }
  }

  public override void AddedToDocument(GH_Document document)
  {
    // Outside the Loaded context the component is added without value lists; base.AddedToDocument
    // runs on both paths.
    if (document.Context != GH_DocumentContext.Loaded) { base.AddedToDocument(document); return; }
    var addedObjs = new List<IGH_DocumentObject>();
    CreateConnectedParams(document, addedObjs);
    // Recording all created lists in one event lets a single undo remove them together.
    document.UndoUtil.RecordAddObjectEvent("Add inputs of " + Name, addedObjs);
    base.AddedToDocument(document);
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
  /// These defaults match LoadData's field initialisers, so an unconnected input and a fresh
  /// LoadData give the same value; Base object and Load case have no default.
  /// </summary>
  protected override void RegisterInputParams(GH_InputParamManager pManager)
  {
    _idxType = pManager.AddTextParameter("Type", "Type", "Load type", GH_ParamAccess.item, "q");
    _idxValueBegin = pManager.AddNumberParameter("Value begin", "ValueBegin", "Value begin", GH_ParamAccess.item, 0.0);
    _idxValueEnd = pManager.AddNumberParameter("Value end", "ValueEnd", "Value end", GH_ParamAccess.item, 0.0);
    _idxDistBegin = pManager.AddTextParameter("Distance begin", "DistanceBegin", "Distance begin", GH_ParamAccess.item, "0.000");
    _idxDistEnd = pManager.AddTextParameter("Distance end", "DistanceEnd", "Distance end", GH_ParamAccess.item, "L");
    _idxDirection = pManager.AddTextParameter("Direction", "Direction", "Direction", GH_ParamAccess.item, "Z");
    _idxBaseObj = pManager.AddGenericParameter("Base object", "BaseObject", "Member, node or their ID", GH_ParamAccess.item);
    _idxLCase = pManager.AddGenericParameter("Load case", "LoadCase", "Load case or it's ID", GH_ParamAccess.item);
    _idxGenerated = pManager.AddBooleanParameter("Generated", "Generated", "Generated (default: false)", GH_ParamAccess.item, false);
    _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item, 0);
  }
  
  protected override void RegisterOutputParams(GH_OutputParamManager pManager)
  {
    pManager.AddParameter( new LoadParam() ,"Load", "L", "Load", GH_ParamAccess.item);
  }

  protected override void SolveInstance(IGH_DataAccess da)
  {
    var loadData = new LoadData();
    // When an input yields no data, GetData leaves the ref field untouched, so it keeps its
    // LoadData initial value.
    da.GetData(_idxType, ref loadData.Type);
    da.GetData(_idxValueBegin, ref loadData.ValueBegin);
    da.GetData(_idxValueEnd, ref loadData.ValueEnd);
    da.GetData(_idxDistBegin, ref loadData.DistBegin);
    da.GetData(_idxDistEnd, ref loadData.DistEnd);
    da.GetData(_idxDirection, ref loadData.Direction);
    da.GetData(_idxBaseObj, ref loadData.BaseObj);
    da.GetData(_idxLCase, ref loadData.LCase);
    da.GetData(_idxGenerated, ref loadData.Generated);
    da.GetData(_idxId, ref loadData.Id);
    
    da.SetData(0, new LoadGoo(loadData));
  }

  public override GH_Exposure Exposure => GH_Exposure.secondary;

  protected override System.Drawing.Bitmap Icon => Resources.Resources.Load_24;
  public override Guid ComponentGuid => new Guid("3d1be476-ab51-4829-8e0a-ea05b9065539");
}
