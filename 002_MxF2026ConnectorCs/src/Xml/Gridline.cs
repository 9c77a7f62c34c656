/*
 * An XML record for one gridline: a point, a description, a direction code and a type, which
 * defaults to 1.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  public class Gridline
  {
    public Gridline() { }

    public Gridline(double dX, double dY, double dZ, string sDescr, int nDir)
    {
      x = dX;
      y = dY;
      z = dZ;
      descr = sDescr;
      dir = nDir;
    }

    /// <summary>
    /// The direction values run DIRX = 1, DIRY = 2, DIRZ = 3. Unset is -1, which is the default of
    /// dir.
    /// </summary>
    public enum EGDIR
    {
      EGD_UNDEF = -1,
      EGD_DIRX = 1,
      EGD_DIRY,
      EGD_DIRZ
    }

    [XmlAttribute] public double x { get; set; }
    [XmlAttribute] public double y { get; set; }
    [XmlAttribute] public double z { get; set; }
    [XmlAttribute] public string descr { get; set; } = string.Empty;
    [XmlAttribute] public int dir { get; set; } = (int)EGDIR.EGD_UNDEF;
    [XmlAttribute] public int type { get; set; } = 1;
  }
}
