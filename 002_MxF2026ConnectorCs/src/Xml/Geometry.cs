/*
 * An XML record with a prnt link, x, y, z and d values, and ox, oy, oz values, each written as an
 * attribute.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  public class Geometry
  {
    /// <summary>
    /// Every backing field starts at zero, so any attribute missing from the input reads back as 0.
    /// </summary>
    public Geometry() { m_nPrnt = 0; m_dX = m_dY = m_dZ = m_dD = m_doX = m_doY = m_doZ = 0.0; }

    private long m_nPrnt;
    private double m_dX;
    private double m_dY;
    private double m_dZ;
    private double m_dD;
    private double m_doX;
    private double m_doY;
    private double m_doZ;

    /// <summary>
    /// Each property reads and writes its private field directly, so the serializer and callers see
    /// the same storage.
    /// </summary>
    [XmlAttribute] public long prnt { get { return m_nPrnt; } set { m_nPrnt = value; } }
    [XmlAttribute] public double x { get { return m_dX; } set { m_dX = value; } }
    [XmlAttribute] public double y { get { return m_dY; } set { m_dY = value; } }
    [XmlAttribute] public double z { get { return m_dZ; } set { m_dZ = value; } }
    [XmlAttribute] public double d { get { return m_dD; } set { m_dD = value; } }
    [XmlAttribute] public double ox { get { return m_doX; } set { m_doX = value; } }
    [XmlAttribute] public double oy { get { return m_doY; } set { m_doY = value; } }
    [XmlAttribute] public double oz { get { return m_doZ; } set { m_doZ = value; } }
  }
}
