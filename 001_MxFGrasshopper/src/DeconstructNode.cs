/*
 * Splits a MatrixFrame node back into its X, Y and Z coordinates and its ID, and also gives the
 * position as a Rhino point. It is the reverse of the node-creation components. It reads one
 * NodeGoo and writes each field of that NodeGoo's value to its own output.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

/// <summary>
/// Here the index fields are for outputs, not inputs, because they are set in RegisterOutputParams.
/// The single input is read by its literal position 0.
/// </summary>
public class DeconstructNode : GH_Component {
    private int _idxX;
    private int _idxY;
    private int _idxZ;
    private int _idxId;
    private int _idxAsPoint;


    public DeconstructNode() : base("Node: Deconstruct", "Node: Deconstruct", "Deconstruct a MatrixFrame node", Defines.MxFrameName, "Deconstruct") { }

    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        pManager.AddParameter(new NodeParam(), "Node", "N", "Node", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        _idxX = pManager.AddNumberParameter("X", "X", "X", GH_ParamAccess.item);
        _idxY = pManager.AddNumberParameter("Y", "Y", "Y", GH_ParamAccess.item);
        _idxZ = pManager.AddNumberParameter("Z", "Z", "Z", GH_ParamAccess.item);
        _idxId = pManager.AddIntegerParameter("ID", "ID", "ID", GH_ParamAccess.item);

        _idxAsPoint = pManager.AddParameter(new Param_Point(), "Point", "Point", "Point", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        NodeGoo nodeGoo = null;
        // With no node on the input, the method returns and every output stays empty.
        if (!da.GetData(0, ref nodeGoo)) return;

        // The point is built from the same coordinates that go to the X, Y and Z outputs. For node
        // (2,0,5), the outputs are 2, 0, 5 and the point (2,0,5).
        Point3d point = new Point3d(nodeGoo.Value.X, nodeGoo.Value.Y, nodeGoo.Value.Z);

        da.SetData(_idxX, nodeGoo.Value.X);
        da.SetData(_idxY, nodeGoo.Value.Y);
        da.SetData(_idxZ, nodeGoo.Value.Z);
        da.SetData(_idxId, nodeGoo.Value.Id);

        // _idxAsPoint is the fifth output, registered after the ID, so its index is 4.
        da.SetData(_idxAsPoint, point);
    }
    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.Node_24;
    public override Guid ComponentGuid => new Guid("11B13872-2631-484E-8B0B-BB48FB8257AF");
}
