/*
 * Wraps a NodeData so it can pass between Grasshopper components. IsValid reports true even for a
 * null value, and ToString gives a fixed label.
 */
using Grasshopper.Kernel.Types;
namespace MxFGrasshopper
{
    public class NodeGoo : GH_Goo<NodeData>
    {

        public NodeGoo()
        {
            this.m_value = null;
        }
        public NodeGoo(NodeData nodeData)
        {
            this.m_value = nodeData;
        }

        /// <summary>
        /// The copy wraps the same NodeData instance, so coordinate changes through one wrapper
        /// show in the other.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new NodeGoo(this.m_value);
        }

        public override string ToString()
        {
            return Defines.MxFrameName + ": Node";
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override string TypeName
        {
            get { return "Node"; }
        }

        public override string TypeDescription
        {
            get { return "Node"; }
        }
    }
}
