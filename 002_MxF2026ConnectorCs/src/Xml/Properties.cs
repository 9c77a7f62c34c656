/*
 * The root mxp element, holding one LGen child whose content LoadGen writes itself.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Brinofen.Xml
{
  [XmlRoot("mxp")]
  public class Properties
  {
    [XmlIgnore] public const string TagName = "mxp";

    [XmlElement("LGen")] public LoadGen LoadGen { get; set; } = new LoadGen();
  }
}
