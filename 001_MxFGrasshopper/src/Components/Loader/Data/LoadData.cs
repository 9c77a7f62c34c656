/*
 * Plain holder for one load's attributes, filled either from component inputs or, through
 * ExtractFrom, from a Brinofen Load and its Structure. The field initialisers give the same
 * defaults as CreateLoad's inputs.
 */
using Brinofen;
using Brinofen.Xml;

namespace MxFGrasshopper;

public class LoadData
{
  public string Type = "q";
  public double ValueBegin;
  public double ValueEnd;
  public string DistBegin = "0.000";
  public string DistEnd = "L";
  public string Direction = "Z";
  public object BaseObj;
  public object LCase;
  public bool Generated;
  public int Id;
  
  public LoadData(){}
  public LoadData(string type, double valueBegin, double valueEnd, string distBegin, string distEnd, string direction, 
                  object baseObj, object lCase, bool generated, int id)
  {
    Type = type;
    ValueBegin = valueBegin;
    ValueEnd = valueEnd;
    DistBegin = distBegin;
    DistEnd = distEnd;
    Direction = direction;
    BaseObj = baseObj;
    LCase = lCase;
    Generated = generated;
    Id = id;
  }
  
  /// <summary>
  /// Converts a Brinofen Load by reverse-looking up its type and direction codes, which fall back
  /// to an empty string when absent from TypeR or DirectionR, and by resolving its ids to objects
  /// in the structure.
  /// </summary>
  public static LoadData ExtractFrom(Load mxLoad, Structure structure)
  {
    // GET FIELDS
    var loadType = Brinofen.StructureDef.Loads.TypeR.TryGetValue((Load.ELoadType)mxLoad.t, out var typeName) ? typeName : "";
    var valueBegin = StructureUtils.ParseLoadValue(mxLoad.ValueBegin, structure.ListLCalcs, 3);
    var valueEnd = StructureUtils.ParseLoadValue(mxLoad.ValueEnd, structure.ListLCalcs, 3);
    var distBegin = mxLoad.Placement.GetPosBeginStr(3);
    var distEnd = mxLoad.Placement.GetPosEndStr(3);
    var direction = Brinofen.StructureDef.Loads.DirectionR.TryGetValue((Load.ELoadsDirection)mxLoad.d, out var directionName) ? directionName : "";
    // The ES_NODE bit of nStyle picks the list searched for nBase: nodes when the bit is set,
    // members otherwise. List.Find yields null when no id matches, as it does for lCase below.
    var baseObj = (mxLoad.Placement.nStyle & (int)Placement.EStyle.ES_NODE) != 0 ? (object)structure.ListNodes.Find(x => x.id == mxLoad.Placement.nBase) : structure.ListMembers.Find(x => x.id == mxLoad.Placement.nBase);
    var lCase = structure.ListLCases.Find(x => x.id == mxLoad.lc);

    // Generated is true only when r equals 1.
    return new LoadData(loadType,
      valueBegin,
      valueEnd,
      distBegin,
      distEnd, 
      direction,
      baseObj,
      lCase,
      mxLoad.r == 1,
      mxLoad.id);
  }
}
