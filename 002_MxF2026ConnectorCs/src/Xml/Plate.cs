/*
 * Holds only a plate id, written as an attribute, starting at 0.
 */
namespace Brinofen.Xml;

public class Plate
{
    public Plate()
    {
        id = 0;
    }

    // attributes
    [System.Xml.Serialization.XmlAttribute]
    public long id { get; set; }
}
