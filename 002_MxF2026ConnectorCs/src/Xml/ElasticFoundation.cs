/*
 * An XML record holding an id, a te value, and two stiffnesses Cz and Cy, each with a begin (_b)
 * and an end (_e) value.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  public class ElasticFoundation
  {
    public ElasticFoundation() { }
    /// <summary>
    /// Sets the begin and end values to the same number. For example, (5, 2) gives Cz_b = Cz_e = 5
    /// and Cy_b = Cy_e = 2.
    /// </summary>
    public ElasticFoundation(double dCz, double dCy)
    {
      Cz_b = Cz_e = dCz;
      Cy_b = Cy_e = dCy;
    }

    [XmlAttribute] public long id { get; set; }
    [XmlAttribute] public double Cz_b { get; set; }
    [XmlAttribute] public double Cz_e { get; set; }
    [XmlAttribute] public double Cy_b { get; set; }
    [XmlAttribute] public double Cy_e { get; set; }
    [XmlAttribute] public short te { get; set; }
  }
}
