/*
 * Builds a MatrixFrame node from a Rhino point and an integer ID. The point's X, Y and Z are
 * copied into a new NodeData, which is wrapped in a NodeGoo as the only output. Unlike the
 * coordinate version, the point input has no default value.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

public class CreateNodeByPoint : GH_Component {
    private int _idxPoint;
    private int _idxId;

    public CreateNodeByPoint() : base("Node: Create by point", "Node", "Create a MatrixFrame node by point", Defines.MxFrameName, "Create structure") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        _idxPoint = pManager.AddParameter(new Param_Point(), "Point", "Point", "Point", GH_ParamAccess.item);
        _idxId = pManager.AddIntegerParameter("ID", "ID", "ID", GH_ParamAccess.item, 0);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        pManager.AddParameter(new NodeParam(), "Node", "N", "Node", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        NodeData node = new NodeData();
        Point3d point = new Point3d();
        // If no point arrives, the method returns before anything is set, so the Node output stays
        // empty and no node at the origin is made.
        if(!da.GetData(_idxPoint, ref point)) return;
        node.X = point.X;
        node.Y = point.Y;
        node.Z = point.Z;
        // The ID input defaults to 0, so an unconnected ID gives a node with ID 0.
        da.GetData(_idxId, ref node.Id);


        NodeGoo nodeGoo = new NodeGoo(node);

        // Index 0 is the single Node output registered in RegisterOutputParams.
        da.SetData(0, nodeGoo);
    }
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override Bitmap Icon => Resources.Resources.Node_24;
    public override Guid ComponentGuid => new Guid("3272C08B-1995-4880-8A68-4880B78D934A");
}
