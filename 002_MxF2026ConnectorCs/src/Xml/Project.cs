/*
 * Groups the analysis and header elements under project; both start as new empty objects.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Brinofen.Xml;

public class Project
{
    [XmlElement("analysis")]
    public Analysis Analysis { get; set; } = new Analysis();

    [XmlElement("header")]
    public Header Header { get; set; } = new Header();

    [XmlIgnore]
    public const string TagName = "project";
}
