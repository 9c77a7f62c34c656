/*
 * The mxsteel root, holding a list of member elements with steel check results for each member.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  [XmlRoot("mxsteel")]
  public class SteelCC
  {
    /// <summary>
    /// The list starts empty, not null. Each entry becomes one member element.
    /// </summary>
    [XmlElement("member")] public List<Member> Members { get; set; } = new List<Member>();

    /// <summary>
    /// For each check, a bool says whether a result exists and a double holds its unity check
    /// value. uc sits apart from the individual checks.
    /// </summary>
    public class Member
    {
      [XmlAttribute] public int memberID { get; set; }

      [XmlAttribute] public bool crossAvailable { get; set; }
      [XmlAttribute] public double crossUC { get; set; }

      [XmlAttribute] public bool latbAvailable { get; set; }
      [XmlAttribute] public double latbUC { get; set; }

      [XmlAttribute] public bool buckAvailable { get; set; }
      [XmlAttribute] public double buckUC { get; set; }

      [XmlAttribute] public bool stabAvailable { get; set; }
      [XmlAttribute] public double stabUC { get; set; }

      [XmlAttribute] public bool deflWMaxAvailable { get; set; }
      [XmlAttribute] public double deflWMaxUC { get; set; }

      [XmlAttribute] public bool deflW23Available { get; set; }
      [XmlAttribute] public double deflW23UC { get; set; }

      [XmlAttribute] public bool fireAvailable { get; set; }
      [XmlAttribute] public double fireUC { get; set; }

      [XmlAttribute] public double uc { get; set; }
    }

    /// <summary>
    /// Single checks are bits 1 to 32. Steel_All_Buckling is 2|4 = 6, Steel_All_Buckling_Cross is
    /// 7, Steel_All_Buckling_Torsion is 14, and Steel_All_Buckling_Cross_Torsion is 15.
    /// </summary>
    [Flags]
    public enum ECheck
    {
      Steel_None_Check = 0,
      Steel_Cross_Check = 1,
      Steel_LatBuckling_Check = 2,
      Steel_Buckling_Check = 4,
      Steel_Torsion_Check = 8,
      Steel_Deflections_Check = 16,
      Steel_Fire_Check = 32,

      Steel_All_Buckling = Steel_LatBuckling_Check | Steel_Buckling_Check,
      Steel_All_Buckling_Cross = Steel_Cross_Check | Steel_All_Buckling,
      Steel_All_Buckling_Torsion = Steel_All_Buckling | Steel_Torsion_Check,
      Steel_All_Buckling_Cross_Torsion = Steel_Cross_Check | Steel_All_Buckling_Torsion,
      /// <summary>
      /// 55 = 32 + 16 + 4 + 2 + 1, so this value covers every single check except
      /// Steel_Torsion_Check (8).
      /// </summary>
      Steel_All_Check = 55
    }
  }
}
