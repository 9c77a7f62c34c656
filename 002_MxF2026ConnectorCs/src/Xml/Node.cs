/*
 * Holds a node's id and x, y, z coordinates as XML attributes; the coordinate constructor and
 * Initialize set only the position and leave id unchanged.
 */
namespace Brinofen.Xml;

public class Node
{
    // attributes
    [System.Xml.Serialization.XmlAttribute]
    public long id { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public double x { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public double y { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public double z { get; set; }

    public Node()
    {
    }

    public Node(double x, double y, double z)
    {
        Initialize(x, y, z);
    }

    public void Initialize(double x, double y, double z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}
