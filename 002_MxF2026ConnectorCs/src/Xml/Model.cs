/*
 * Serializes the whole model to and from files under an mxf root element that holds project,
 * structure and optional mxp properties. GetStructureXML and LoadStructure move only the Structure
 * part through a string, renaming its root tag between "structure" and "Structure" on the way out
 * and back.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Brinofen.Xml;

[XmlRoot("mxf")]
public class Model
{

    [XmlElement("project")]
    public Project Project { get; set; } = new Project();

    [XmlElement("structure")]
    public Structure Structure { get; set; } = new Structure();

    [XmlElement("mxp")]
    public Properties Properties { get; set; }

    [XmlIgnore]
    public const string TagName = "mxf";

    /// <summary>
    /// Saves the model.
    /// </summary>
    public bool Save(string strFile)
    {
        XmlSerializer xSerializer = new(GetType());
        using StreamWriter writer = new(strFile);
        xSerializer.Serialize(writer, this);
        writer.Close();

        return true;
    }

    /// <summary>
    /// Loads the model.
    /// </summary>
    public static Model Load(string strFile)
    {
        try
        {
            XmlSerializer xSerializer = new(typeof(Model));
            using FileStream fileStream = new(strFile, FileMode.Open);
            using TextReader reader = new StreamReader(fileStream);
            return xSerializer.Deserialize(reader) as Model;
        }
        catch
        {
            return null;
        }
    }

    public string GetStructureXML()
    {
        XmlSerializer xSerializer = new(Structure.GetType());
        StringWriter sw = new();
        XmlSerializerNamespaces xmlNamespaces = new();
        XmlWriterSettings xwriterSettings = new();
        xwriterSettings.Indent = true;
        xwriterSettings.OmitXmlDeclaration = true;
        // An empty prefix and namespace stop the serializer from adding xsi and xsd declarations
        // to the root.
        xmlNamespaces.Add("", "");
        XmlWriter xwriter = XmlWriter.Create(sw, xwriterSettings);
        xSerializer.Serialize(xwriter, Structure, xmlNamespaces);
        string strXML = sw.ToString();
        // Only exact, attribute-free tags are rewritten, and the swap in LoadStructure undoes it.
        strXML = strXML.Replace("<Structure>", "<structure>").Replace("</Structure>", "</structure>");
        return strXML;
    }

    public static bool LoadStructure(string strXML, out Structure structure)
    {
        strXML = strXML.Replace("<structure>", "<Structure>");
        strXML = strXML.Replace("</structure>", "</Structure>");
        XmlSerializer xSerializer = new(typeof(Structure));

        try
        {
            structure = (Structure)xSerializer.Deserialize(new StringReader(strXML));
        }
        catch (Exception)
        {
            structure = null;
            return false;
        }

        return true;
    }
}
