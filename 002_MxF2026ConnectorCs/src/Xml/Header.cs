/*
 * A project header whose properties map to short XML attribute names such as projname and projnr.
 * All strings start empty, so they are never null unless a caller sets them.
 */
using Brinofen.StructureDef;
using System.Xml.Serialization;

namespace Brinofen.Xml
{
  public class Header
  {
    /// <summary>
    /// A constant holding the element name "header". XmlIgnore keeps it out of the written
    /// attributes.
    /// </summary>
    [XmlIgnore] public const string TagName = "header";

    [XmlAttribute("projtype")] public int ProjectType { get; set; } = 1;
    [XmlAttribute("projname")] public string ProjectName { get; set; } = string.Empty;
    [XmlAttribute("engineer")] public string Engineer { get; set; } = string.Empty;
    [XmlAttribute("projnr")] public string ProjectNr { get; set; } = string.Empty;
    [XmlAttribute("part")] public string Part { get; set; } = string.Empty;
    [XmlAttribute("clientname")] public string ClientName { get; set; } = string.Empty;
    [XmlAttribute("references")] public string References { get; set; } = string.Empty;
    [XmlAttribute("comments")] public string Comments { get; set; } = string.Empty;
    /// <summary>
    /// The default is taken from the CodesDef.Defaults lookup under the NenEn key, so it follows
    /// whatever that table holds.
    /// </summary>
    [XmlAttribute("codes")] public string Codes { get; set; } = CodesDef.Defaults[CodesDef.GeneralCode.NenEn];
  }
}
