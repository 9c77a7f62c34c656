/*
 * Maps a material's id, description and four optional numeric properties to XML attributes. Each
 * numeric property has a matching Specified flag that XmlSerializer reads to decide whether to
 * write that attribute. The setters raise the flag, so only values that were assigned, in code or
 * while reading a file, are written back.
 */
namespace Brinofen.Xml;

public class Material
{
    public Material()
    {
    }

    public Material(string strDescription)
    {
        Description = strDescription;
    }

    [System.Xml.Serialization.XmlAttribute("id")]
    public int Id { get; set; }

    private double _youngsModulus;
    [System.Xml.Serialization.XmlAttribute("ym")]
    public double YoungsModulus
    {
        get { return _youngsModulus; }
        set { _youngsModulus = value; YoungsModulusSpecified = true; }
    }

    /// <summary>
    /// Setting this to false after assigning YoungsModulus drops the ym attribute from the output
    /// without changing the stored value.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool YoungsModulusSpecified { get; set; }

    private double _poisson;
    [System.Xml.Serialization.XmlAttribute("poison")]
    public double Poisson
    {
        get { return _poisson; }
        set { _poisson = value; PoissonSpecified = true; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool PoissonSpecified { get; set; }

    private double _density;
    [System.Xml.Serialization.XmlAttribute("density")]
    public double Density
    {
        get { return _density; }
        set { _density = value; DensitySpecified = true; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool DensitySpecified { get; set; }

    private double _linExpansion;
    [System.Xml.Serialization.XmlAttribute("ld")]
    public double LinExpansion
    {
        get { return _linExpansion; }
        set { _linExpansion = value; LinExpansionSpecified = true; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool LinExpansionSpecified { get; set; }

    [System.Xml.Serialization.XmlAttribute("descr")]
    public string Description { get; set; } = string.Empty;
}
