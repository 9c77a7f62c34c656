/*
 * Holds one short flag that is written as the XML attribute bCanCalulateAfterLoad.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  public class Analysis
  {
    [XmlAttribute("bCanCalulateAfterLoad")] public short CalculateAfterLoad { get; set; }
  }
}
