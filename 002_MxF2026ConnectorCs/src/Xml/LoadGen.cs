/*
 * Builds the LGen part of the XML: load-generation switches, wind input, load-combination
 * settings, and contour element lists written as raw attribute text. LoadGen owns one System, one
 * Wind and one LComb, all created in its constructor. The Set methods copy one value into both
 * System and LComb so the two stay equal. WriteXml serializes the three objects in a fixed order,
 * each with its own XmlSerializer, and then appends the imposed and plain contour elements as
 * hand-built tags. Wind keeps four WindSide records in an array and exposes each field as a flat
 * Side0_ to Side3_ attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Brinofen.StructureDef;

namespace Brinofen.Xml
{
  /// <summary>
  /// Implements IXmlSerializable, so XmlSerializer calls WriteXml instead of reading the attributes
  /// on these members.
  /// </summary>
  public class LoadGen : IXmlSerializable
  {
    [XmlIgnore] public const string TagName = "LGen";

    /// <summary>
    /// WriteXml serializes each of these with a serializer for its own type. Each element therefore
    /// takes its type's name: System, Wind and LComb.
    /// </summary>
    [XmlElement("System")] public System system { get; set; }
    [XmlElement("Wind")] public Wind wind { get; set; }
    [XmlElement("LComb")] public LComb lcomb { get; set; }

    /// <summary>
    /// Creates all three parts up front, so the Set methods and WriteXml can use them without null
    /// checks.
    /// </summary>
    public LoadGen()
    {
      system = new System();
      wind = new Wind();
      lcomb = new LComb();
    }

    /// <summary>
    /// Writes the value to System.nBuildingType and LComb.nBuildingType in one chained assignment,
    /// keeping the two equal.
    /// </summary>
    public void SetBuildingType(int nVal)
    {
      system.nBuildingType = lcomb.nBuildingType = nVal;
    }
    /// <summary>
    /// The SLS reference time goes to both System.nPeriodSLS and LComb.nRefTimeSLS.
    /// </summary>
    public void SetRefTimeSLS(int nVal)
    {
      system.nPeriodSLS = lcomb.nRefTimeSLS = nVal;
    }
    /// <summary>
    /// The ULS reference time goes to both System.nPeriodULS and LComb.nRefTimeULS.
    /// </summary>
    public void SetRefTimeULS(int nVal)
    {
      system.nPeriodULS = lcomb.nRefTimeULS = nVal;
    }

    /// <summary>
    /// XmlIgnore keeps these lists away from attribute handling. WriteXml emits them as raw text
    /// through their own Serialize methods.
    /// </summary>
    [XmlIgnore] public ContourElements ContourElems = new ContourElements();
    [XmlIgnore] public ContourElementsImposed ContourElemsImposed = new ContourElementsImposed();

    #region Types/Enums

#pragma warning disable 1591

    /// <summary>
    /// The values are 0 to 3 in declaration order. SetGenOnlyLCombs stores DeleteLCombs (3) in
    /// System.nLoadsDelAction.
    /// </summary>
    public enum ELoadDelAction
    {
      KeepAll,
      DeleteGen,
      DeleteAll,
      DeleteLCombs
    }

    /// <summary>
    /// The classes run RC1 = 1, RC2 = 2, RC3 = 3.
    /// </summary>
    public enum EReliabilityClass { RC1 = 1, RC2, RC3 }

    /// <summary>
    /// The values are explicit and not in ascending order, so the numbers, not the declaration
    /// order, define each type.
    /// </summary>
    public enum EBuildingType {
      CC3        = 206, MONUMENT   = 204,   HIGHRISE = 213,
      VITAL      = 222, HOSPITAL   = 214,   CONCERT  = 215,
      LARGEPUBLIC= 216, CC2        = 203,   RESIDENTIAL=217,
      OFFICE     = 218, PUBLIC     = 219,   INDUSTRIAL3=220,
      CC1        = 211, AGRICULTURAL=202,   GREENHOUSE=212,
      FAMILYHOUSE= 221, INDUSTRIAL12=205,   TEMPORARY = 200
    }

    /// <summary>
    /// NONE is -1, and the rest count up from A_FLOORS = 0. Inserting a member shifts every later
    /// value.
    /// </summary>
    public enum EImposedLoadCat {
      NONE           = -1, 
      A_FLOORS           ,   A_STAIRS      ,  A_BALCONIES  ,
      B                  ,   C1_STANDARD   ,  C1_SCHOOLS   ,
      C2_STANDARD        ,   C2_SCHOOLS    ,  C3           ,
      C4                 ,   C5            ,  D1           ,
      D2                 ,   E2            ,  E1_SHOPS     ,
      E1_LIBRARIES       ,   E1_OTHERS     ,  F            ,
      G_MEDIUM           ,   G_BIG         ,  H            ,
      IA_FLOORS          ,   IA_STAIRS     ,  IA_BALCONIES ,  
      IB                 ,   IC1           ,  IC2          ,
      IC3                ,   IC4           ,  IC5          ,
      ID1                ,   ID2           ,  K            ,
      K_HC1              ,   K_HC2         ,  ROOFUNDERGROUND, 
      USERDEF_FLOOR      ,   USERDEF_ROOF
    }

    public enum EWindSide { Left, Right, Front, Back }
    public enum EWindRoofRoughness { Smooth, Rough, VeryRough }
    public enum EWindTerrainCat { Coast, Flat, Unbuild, Build, City }
    /// <summary>
    /// ERT_COUNT is 0x1b (27), which equals the number of values declared before it, from
    /// ERT_UNDEFINED (0) to ERT_POLE (26).
    /// </summary>
    public enum ERoofType {
      ERT_UNDEFINED         = 0x00000000,
      ERT_FLAT              = 0x00000001,
      ERT_MONOPITCH         = 0x00000002,
      ERT_DUOPITCH          = 0x00000003,
      ERT_HIPPED            = 0x00000004,
      ERT_MULTISPAN         = 0x00000005,
      ERT_WALL              = 0x00000006,
      ERT_VAULTED           = 0x00000007,
      ERT_CANOPY            = 0x00000008,
      ERT_SAWTOOTH          = 0x00000009,
      ERT_PITCHED           = 0x0000000a,
      ERT_CYLINDRICAL       = 0x0000000b,
      ERT_ABUTTING          = 0x0000000c,
      ERT_PROJECTIONS       = 0x0000000d,
      ERT_OVERHANGING       = 0x0000000e,
      ERT_FLATSHARPEAVES    = 0x0000000f,
      ERT_FLATWITHPARAPETS  = 0x00000010,
      ERT_FLATCURVEDEAVES   = 0x00000011,
      ERT_FLATMANSARDEAVES  = 0x00000012,
      ERT_MONOPITCHCANOPY   = 0x00000013,
      ERT_DUOPITCHCANOPY    = 0x00000014,
      ERT_GABLED            = 0x00000015,
      ERT_PARABOLIC         = 0x00000016,
      ERT_VALLEYGUTTER      = 0x00000017,
      ERT_SLIDINGOFF_BLOWINGUP= 0x00000018,
      ERT_PORCH               = 0x00000019,
      ERT_POLE                = 0x0000001a,
      ERT_COUNT               = 0x0000001b
    }

    public static class ECsCdAnnex
    {
      public const string Empty = "";
      public const string B = "B";
      public const string C = "C";
    }

    #endregion

#pragma warning restore 1591

    #region System

    /// <summary>
    /// Written as the System element. The short members act as 0/1 switches for which load kinds
    /// get generated.
    /// </summary>
    public class System
    {
      [XmlAttribute] public short bDeadLoads { get; set; }
      [XmlAttribute] public short bImposedLoads { get; set; }
      [XmlAttribute] public short bWindLoads { get; set; }
      [XmlAttribute] public short bSnowLoads { get; set; }
      [XmlAttribute] public short bMovingLoads { get; set; }
      [XmlAttribute] public short bBucklingLoads { get; set; }

      [XmlAttribute] public short bLoadsCombinations { get; set; }
      [XmlAttribute] public short nLoadsDelAction { get; set; }

      [XmlAttribute] public short bRenumberLoadsAfterLG { get; set; }
      [XmlAttribute] public int nFramesCount { get; set; }

      [XmlAttribute] public int nBuildingType { get; set; }
      [XmlAttribute] public int nPeriodULS { get; set; }
      [XmlAttribute] public int nPeriodSLS { get; set; }
      /// <summary>
      /// Defaults to 1.0 rather than zero.
      /// </summary>
      [XmlAttribute] public double dSystemLength { get; set; } = 1.0;

      /// <summary>
      /// Turns off every load generator, enables only load combinations, and sets the delete action
      /// to DeleteLCombs (3).
      /// </summary>
      public void SetGenOnlyLCombs()
      {
        bDeadLoads = bImposedLoads = bWindLoads = 
          bSnowLoads = bMovingLoads = bBucklingLoads = 0;
        
        bLoadsCombinations = 1;
        nLoadsDelAction = (int)ELoadDelAction.DeleteLCombs;
      }
    }

    #endregion

    #region Wind

    /// <summary>
    /// Plain public fields for one wind side. C0 starts at 1, while the other fields start at zero.
    /// </summary>
    public class WindSide
    {
      public short On;
      public short Overpressure;
      public short Underpressure;
      public double AvWidth;
      public double SysWidth;
      public double C0 = 1d;
      public int Openings;
    }

    /// <summary>
    /// Written as the Wind element. The four sides are kept in Sides and flattened into prefixed
    /// attributes.
    /// </summary>
    public class Wind
    {
      [XmlAttribute("AboveGround")] public double AboveGround { get; set; }
      [XmlAttribute("Region")] public int Region { get; set; }
      [XmlAttribute("TerrainCat")] public int TerrainCat { get; set; }
      [XmlAttribute("Roughness")] public int Roughness { get; set; }
      [XmlAttribute("CsCd_CsCdAnnx")] public string CsCdAnnx { get; set; } = "";

      /// <summary>
      /// The array is readonly and always holds four instances, so the Side0 to Side3 properties
      /// can index it without null checks.
      /// </summary>
      [XmlIgnore] public readonly WindSide[] Sides = new WindSide[] { new WindSide(), new WindSide(), new WindSide(), new WindSide()};

      [XmlAttribute("Origin")] public double Origin { get; set; }
      [XmlAttribute("CsCd_CsCdOne")] public short CsCdOne { get; set; }

      /// <summary>
      /// Each SideN property reads or writes field N of Sides. Serializing and deserializing
      /// therefore go through the array.
      /// </summary>
      [XmlAttribute("Side0_bOn")] public short Side0On { get { return Sides[0].On; } set { Sides[0].On = value; } }
      [XmlAttribute("Side0_bOverpressure")] public short Side0Overpressure { get { return Sides[0].Overpressure; } set { Sides[0].Overpressure = value; } }
      [XmlAttribute("Side0_bUnderpressure")] public short Side0Underpressure { get { return Sides[0].Underpressure; } set { Sides[0].Underpressure = value; } }
      [XmlAttribute("Side0_dAvWidth")] public double Side0AvWidth { get { return Sides[0].AvWidth; } set { Sides[0].AvWidth = value; } }
      [XmlAttribute("Side0_dSysWidth")] public double Side0SysWidth { get { return Sides[0].SysWidth; } set { Sides[0].SysWidth = value; } }
      [XmlAttribute("Side0_C0")] public double Side0C0 { get { return Sides[0].C0; } set { Sides[0].C0 = value; } }
      [XmlAttribute("Side0_dOpenings")] public int Side0Openings { get { return Sides[0].Openings; } set { Sides[0].Openings = value; } }
      /// <summary>
      /// The side angle is fixed at 0. XmlSerializer only writes properties that have a setter, so
      /// the empty setter lets the attribute appear while discarding any value read in.
      /// </summary>
      [XmlAttribute("Side0_nAngle")] public int Side0Angle { get { return 0; } set { } }

      [XmlAttribute("Side1_bOn")] public short Side1On { get { return Sides[1].On; } set { Sides[1].On = value; } }
      [XmlAttribute("Side1_bOverpressure")] public short Side1Overpressure { get { return Sides[1].Overpressure; } set { Sides[1].Overpressure = value; } }
      [XmlAttribute("Side1_bUnderpressure")] public short Side1Underpressure { get { return Sides[1].Underpressure; } set { Sides[1].Underpressure = value; } }
      [XmlAttribute("Side1_dAvWidth")] public double Side1AvWidth { get { return Sides[1].AvWidth; } set { Sides[1].AvWidth = value; } }
      [XmlAttribute("Side1_dSysWidth")] public double Side1SysWidth { get { return Sides[1].SysWidth; } set { Sides[1].SysWidth = value; } }
      [XmlAttribute("Side1_C0")] public double Side1C0 { get { return Sides[1].C0; } set { Sides[1].C0 = value; } }
      [XmlAttribute("Side1_dOpenings")] public int Side1Openings { get { return Sides[1].Openings; } set { Sides[1].Openings = value; } }
      /// <summary>
      /// Fixed at 180, so read values are ignored.
      /// </summary>
      [XmlAttribute("Side1_nAngle")] public int Side1Angle { get { return 180; } set { } }

      [XmlAttribute("Side2_bOn")] public short Side2On { get { return Sides[2].On; } set { Sides[2].On = value; } }
      [XmlAttribute("Side2_bOverpressure")] public short Side2Overpressure { get { return Sides[2].Overpressure; } set { Sides[2].Overpressure = value; } }
      [XmlAttribute("Side2_bUnderpressure")] public short Side2Underpressure { get { return Sides[2].Underpressure; } set { Sides[2].Underpressure = value; } }
      [XmlAttribute("Side2_dAvWidth")] public double Side2AvWidth { get { return Sides[2].AvWidth; } set { Sides[2].AvWidth = value; } }
      [XmlAttribute("Side2_dSysWidth")] public double Side2SysWidth { get { return Sides[2].SysWidth; } set { Sides[2].SysWidth = value; } }
      [XmlAttribute("Side2_C0")] public double Side2C0 { get { return Sides[2].C0; } set { Sides[2].C0 = value; } }
      [XmlAttribute("Side2_dOpenings")] public int Side2Openings { get { return Sides[2].Openings; } set { Sides[2].Openings = value; } }
      /// <summary>
      /// Fixed at 270, so read values are ignored.
      /// </summary>
      [XmlAttribute("Side2_nAngle")] public int Side2Angle { get { return 270; } set { } }

      [XmlAttribute("Side3_bOn")] public short Side3On { get { return Sides[3].On; } set { Sides[3].On = value; } }
      [XmlAttribute("Side3_bOverpressure")] public short Side3Overpressure { get { return Sides[3].Overpressure; } set { Sides[3].Overpressure = value; } }
      [XmlAttribute("Side3_bUnderpressure")] public short Side3Underpressure { get { return Sides[3].Underpressure; } set { Sides[3].Underpressure = value; } }
      [XmlAttribute("Side3_dAvWidth")] public double Side3AvWidth { get { return Sides[3].AvWidth; } set { Sides[3].AvWidth = value; } }
      [XmlAttribute("Side3_dSysWidth")] public double Side3SysWidth { get { return Sides[3].SysWidth; } set { Sides[3].SysWidth = value; } }
      [XmlAttribute("Side3_C0")] public double Side3C0 { get { return Sides[3].C0; } set { Sides[3].C0 = value; } }
      [XmlAttribute("Side3_dOpenings")] public int Side3Openings { get { return Sides[3].Openings; } set { Sides[3].Openings = value; } }
      /// <summary>
      /// Fixed at 90, so read values are ignored.
      /// </summary>
      [XmlAttribute("Side3_nAngle")] public int Side3Angle { get { return 90; } set { } }
    }

    #endregion
    #region LComb

    /// <summary>
    /// Written as the LComb element. nBuildingType and the reference times are kept in step with
    /// System by the LoadGen setters.
    /// </summary>
    public class LComb
    {
      [XmlAttribute] public string aRuleSet { get; set; } = string.Empty;
      [XmlAttribute] public int nSafetyClass { get; set; }
      [XmlAttribute] public int nBuildingType { get; set; }
      [XmlAttribute] public int nRefTimeSLS { get; set; }
      [XmlAttribute] public int nRefTimeULS { get; set; }
    }

    #endregion

    #region Contour elements

    /// <summary>
    /// nType is never assigned, so it stays 0, and nStyle stays -1. Only nBaseID comes from the
    /// caller.
    /// </summary>
    public class ElementSID
    {
      readonly int nBaseID;
      readonly int nType;
      readonly int nStyle = -1;

      public ElementSID(int nBaseID)
      {
        this.nBaseID = nBaseID;
      }
      /// <summary>
      /// Produces attribute text, not XML nodes. For example, base ID 7 at index 2 gives
      /// Elem2_SID_nID ="7" Elem2_SID_nStyle="-1" Elem2_SID_nType="0".
      /// </summary>
      public string Encode(int nIndex)
      {
        string name = Name(nIndex);
        return string.Format("{0}_SID_nID =\"{1}\" {2}_SID_nStyle=\"{3}\" {4}_SID_nType=\"{5}\"",
          name,
          nBaseID, 
          name,
          nStyle,
          name,
          nType
          );
      }
      public string Name(int nIndex) { return string.Format("Elem{0}", nIndex); }
    }

    /// <summary>
    /// One roof contour element: its ElementSID attributes plus the nRoofSnow and nRoofWind values.
    /// </summary>
    public class ContourElement
    {
      readonly ElementSID elemSID;
      public int nRoofSnow;
      public int nRoofWind;

      public ContourElement()
      {
        elemSID = null;
      }

      public ContourElement(ElementSID elemSID)
      {
        this.elemSID = elemSID;
      }

      /// <summary>
      /// Needs the ElementSID from the second constructor. With the parameterless one, elemSID is
      /// null and this call throws.
      /// </summary>
      public string Encode(int nIndex)
      {
        string name = elemSID.Name(nIndex);
        return string.Format("{0} {1}_nRoofSnow=\"{2}\" {3}_nRoofWind=\"{4}\"",
          elemSID.Encode(nIndex),
          name,
          nRoofSnow,
          name,
          nRoofWind
          );
      }
    }

    /// <summary>
    /// Collects contour elements in insertion order. The list position becomes the ElemN prefix in
    /// the output.
    /// </summary>
    public class ContourElements
    {
      private List<ContourElement> elems = new List<ContourElement>();

      /// <summary>
      /// Elements are separated by spaces, and the tag ends with the element count. An empty list
      /// gives &lt;ContourElem_ nElements="0" /&gt;.
      /// </summary>
      public string Serialize()
      {
        string result = "<ContourElem_ ";
        for (int i = 0; i < elems.Count; i++)
          result += elems[i].Encode(i) + " ";
        result += string.Format("nElements=\"{0}\" />", elems.Count);
        return result;
      }

      public void Add(ContourElement el) { elems.Add(el); }
    }

    /// <summary>
    /// One imposed-load contour element. Category, level and field all start at -1, and -1 for
    /// nCategory equals EImposedLoadCat.NONE.
    /// </summary>
    public class ContourElementImposed
    {
      readonly ElementSID elemSID;
      public int nCategory = -1;
      public int nLevel = -1;
      public int nField = -1;

      public ContourElementImposed()
      {
        elemSID = null;
      }

      public ContourElementImposed(ElementSID elemSID)
      {
        this.elemSID = elemSID;
      }

      /// <summary>
      /// Requires a category of at least 0 and a level and field of at least 1, so a default
      /// instance is invalid. Neither Add nor Serialize calls it.
      /// </summary>
      public bool IsValid() { 
        return nCategory >= 0 && nLevel >= 1 && nField >= 1; 
      }

      /// <summary>
      /// nLevel is written under the attribute name nFloor, and nCategory under nImposedCategory.
      /// </summary>
      public string Encode(int nIndex)
      {
        string name = elemSID.Name(nIndex);
        return string.Format("{0} {1}_nField=\"{2}\" {3}_nFloor=\"{4}\" {5}_nImposedCategory=\"{6}\"",
          elemSID.Encode(nIndex),
          name,
          nField,
          name,
          nLevel,
          name,
          nCategory
          );
      }
    }

    public class ContourElementsImposed
    {
      private List<ContourElementImposed> elems = new List<ContourElementImposed>();

      /// <summary>
      /// Same layout as ContourElements.Serialize, with the tag ContourElem_Imposed_. Indices start
      /// at 0 for each list separately.
      /// </summary>
      public string Serialize()
      {
        string result = "<ContourElem_Imposed_ ";
        for (int i = 0; i < elems.Count; i++)
          result += elems[i].Encode(i) + " ";
        result += string.Format("nElements=\"{0}\" />", elems.Count);
        return result;
      }

      public void Add(ContourElementImposed el) { elems.Add(el); }
    }

    #endregion

    #region IXmlSerializable Members

    /// <summary>
    /// Mapping the empty prefix to the empty namespace stops each child serializer from adding xsi
    /// and xsd namespace declarations.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
      var ns = new XmlSerializerNamespaces();
      ns.Add("", "");

      var systemSerializer = new XmlSerializer(typeof(System));
      var windSerializer = new XmlSerializer(typeof(Wind));
      var lcombSerializer = new XmlSerializer(typeof(LComb));

      // The output order is fixed: System, Wind, LComb, then the imposed contour tag, then the
      // plain contour tag.
      systemSerializer.Serialize(writer, system, ns);
      windSerializer.Serialize(writer, wind, ns);
      lcombSerializer.Serialize(writer, lcomb, ns);

      // WriteRaw writes the strings unescaped, so the text built by Serialize lands in the output
      // exactly as formed.
      writer.WriteRaw(ContourElemsImposed.Serialize());
      writer.WriteRaw(ContourElems.Serialize());
    }

    public void ReadXml(XmlReader reader)
    { }

    public XmlSchema GetSchema()
    {
      return null;
    }
    #endregion
  }
}
