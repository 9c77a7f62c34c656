/*
 * The mxtimber root, holding a list of member elements with timber check results for each member.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  [XmlRoot("mxtimber")]
  public class TimberCC
  {
    /// <summary>
    /// The list starts empty, not null. Each entry becomes one member element.
    /// </summary>
    [XmlElement("member")] public List<Member> Members { get; set; } = new List<Member>();

    /// <summary>
    /// Each check has an availability flag and a unity check value. There are no buckling or fire
    /// fields here, unlike the steel member.
    /// </summary>
    public class Member
    {
      [XmlAttribute] public int memberID { get; set; }

      [XmlAttribute] public bool crossAvailable { get; set; }
      [XmlAttribute] public double crossUC { get; set; }

      [XmlAttribute] public bool latbAvailable { get; set; }
      [XmlAttribute] public double latbUC { get; set; }

      [XmlAttribute] public bool stabAvailable { get; set; }
      [XmlAttribute] public double stabUC { get; set; }

      [XmlAttribute] public bool deflWMaxAvailable { get; set; }
      [XmlAttribute] public double deflWMaxUC { get; set; }

      [XmlAttribute] public bool deflW23Available { get; set; }
      [XmlAttribute] public double deflW23UC { get; set; }

      [XmlAttribute] public double uc { get; set; }
    }

    [Flags]
    public enum ECheck
    {
      /// <summary>
      /// Unlike the steel enum, the no-check value is 1, a real bit, rather than 0.
      /// </summary>
      E_NO_CHECK                      = 1,
      E_CROSS_CHECK                   = 2,
      E_LATERAL_BUCKLING_CHECK        = 4,
      E_BUCKLING_CHECK                = 8,
      E_DEFLECTIONS_CHECK             = 16,

      /// <summary>
      /// The full check equals 2|4|8|16 = 30, so it does not include E_NO_CHECK.
      /// </summary>
      E_FULL_CHECK                    = E_CROSS_CHECK|E_LATERAL_BUCKLING_CHECK|E_BUCKLING_CHECK|E_DEFLECTIONS_CHECK
    }
  }
}
