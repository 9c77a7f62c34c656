/*
 * Defines a shape point record and the Structure method that adds it. When every stored value
 * already matches an existing shape, the method returns that shape's id instead of adding a new
 * one.
 */
using System.Xml.Serialization;

namespace Brinofen.Xml
{
	public class Shape
    {
        public Shape()
        {
            // Every field is set here, so a default-built shape has a non-null val for the string
            // comparison in AddShape.
            id = prnt = 0L;
            x = y = 0.0;
            glx = gly = glz = 0.0;
            val = string.Empty;
        }

        [XmlAttribute] public long id { get; set; }
        [XmlAttribute] public long prnt { get; set; }
        [XmlAttribute] public double x { get; set; }
        [XmlAttribute] public double y { get; set; }
        [XmlAttribute] public double glx { get; set; }
        [XmlAttribute] public double gly { get; set; }
        [XmlAttribute] public double glz { get; set; }
        [XmlAttribute] public string val { get; set; }
	}

    public partial class Structure
    {
        /// <summary>
        /// Add the shape to the structure
        /// </summary>
        /// <param name="shape">Structure shape</param>
        /// <param name="nID">Global shape number</param>
        /// <returns>The ID ot the shape (new or the existing same one)</returns>
        public long AddShape(Shape shape, long nID = 0)
        {
            // Local x and y match within AlmostEquals tolerance, while parent, global coordinates
            // and val must match exactly. When a match is found, a caller-supplied nID is not
            // recorded anywhere.
            var foundShape = ListShapes.Find(a => a.prnt.Equals(shape.prnt) && a.x.AlmostEquals(shape.x) && a.y.AlmostEquals(shape.y) && a.glx.Equals(shape.glx) && a.gly.Equals(shape.gly) && a.glz.Equals(shape.glz) && a.val.Equals(shape.val));
            if (foundShape != null) return foundShape.id;

            ListShapes.Add(shape);
            // Without a positive id, the shape's id is the new list count; for example, the second
            // shape added gets 2.
            shape.id = nID <= 0L ? ListShapes.Count : nID;

            return shape.id;
        }
    }
}
