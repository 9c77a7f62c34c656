/*
 * Holds a node's coordinates and integer ID. ExtractFrom copies them from a Node and casts its id
 * to int.
 */
using Brinofen.Xml;

namespace MxFGrasshopper
{
    public class NodeData
    {
        public double X;
        public double Y;
        public double Z;
        public int Id;

        public NodeData()
        {
        }

        public NodeData(double x, double y, double z, int id)
        {
            X = x;
            Y = y;
            Z = z;
            Id = id;
        }

        public static NodeData ExtractFrom(Node node)
        {
            return new NodeData(node.x, node.y, node.z, (int)node.id);
        }
    }
}
