/*
 * Holds one calculated load value as an XML element whose six properties are all written as
 * attributes named exactly after the properties; its string attributes start empty rather than
 * null.
 */
namespace Brinofen.Xml;

public class LoadCalc
{
    // attributes
    [System.Xml.Serialization.XmlAttribute]
    public int page { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public string key { get; set; } = string.Empty;

    [System.Xml.Serialization.XmlAttribute]
    public string descr { get; set; } = string.Empty;

    [System.Xml.Serialization.XmlAttribute]
    public string calc { get; set; } = string.Empty;

    [System.Xml.Serialization.XmlAttribute]
    public double val { get; set; }

    [System.Xml.Serialization.XmlAttribute]
    public int st { get; set; }

    public LoadCalc()
    {
    }
}
