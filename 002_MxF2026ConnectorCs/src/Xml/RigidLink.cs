/*
 * Holds a rigid link's three offset coordinates and its id as XML attributes;
 * Structure.AddRigidLink assigns the id from the list count or a given number.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
    public class RigidLink
    {
        public RigidLink() { }

        public RigidLink(double dX, double dY, double dZ)
        {
            x = dX;
            y = dY;
            z = dZ;
        }

        [XmlAttribute] public int id { get; set; }
        [XmlAttribute] public double x { get; set; }
        [XmlAttribute] public double y { get; set; }
        [XmlAttribute] public double z { get; set; }
    }
}
