/*
 * Builds a MatrixFrame node from three numeric coordinates and an integer ID, and also outputs the
 * matching Rhino point. Every input has a default of 0, so an unconnected input still gives a
 * value. The coordinates are read into one NodeData, which is then wrapped in a NodeGoo for the
 * "Node" output.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

/// <summary>
/// The four index fields are set once, when the inputs are registered, and SolveInstance reads them
/// back. Adding or reordering inputs therefore needs no change in SolveInstance.
/// </summary>
public class CreateNode : GH_Component {
    private int _idxX;
    private int _idxY;
    private int _idxZ;
    private int _idxId;

    public CreateNode() : base("Node: Create", "Node", "Create a MatrixFrame node", Defines.MxFrameName, "Create structure") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        _idxX = pManager.AddNumberParameter("X", "X", "X", GH_ParamAccess.item, 0);
        _idxY = pManager.AddNumberParameter("Y", "Y", "Y", GH_ParamAccess.item, 0);
        _idxZ = pManager.AddNumberParameter("Z", "Z", "Z", GH_ParamAccess.item, 0);
        _idxId = pManager.AddIntegerParameter("ID", "ID", "ID", GH_ParamAccess.item, 0);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        pManager.AddParameter(new NodeParam(), "Node", "N", "Node", GH_ParamAccess.item);
        pManager.AddParameter(new Param_Point(), "Point", "P", "Point", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        NodeData node = new NodeData();
        // GetData is given a field of NodeData by ref, so X, Y, Z and Id must stay fields. C# does
        // not allow a property to be passed by ref.
        da.GetData(_idxX, ref node.X);
        da.GetData(_idxY, ref node.Y);
        da.GetData(_idxZ, ref node.Z);
        da.GetData(_idxId, ref node.Id);

        NodeGoo nodeGoo = new NodeGoo(node);
        // The point is built from the same three values the node holds, so node 1,2,3 also gives
        // the point (1,2,3). The point is only a Rhino view of the node's location.
        Point3d point = new Point3d(node.X, node.Y, node.Z);

        // The outputs are set by literal index, so 0 and 1 must follow the order used in
        // RegisterOutputParams: Node first, then Point.
        da.SetData(0, nodeGoo);
        da.SetData(1, point);
    }
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override Bitmap Icon => Resources.Resources.Node_24;
    public override Guid ComponentGuid => new Guid("0A3A54FE-144C-4F76-9982-1EAABD4927F4");
}
