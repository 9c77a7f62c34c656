/*
 * Builds a MatrixFrame member release from six text inputs and a position. The six inputs are N,
 * Vy, Vz, Mx, My and Mz, one per force or moment component, and each defaults to "Fixed". The
 * values are read into one ReleaseData and sent out as a ReleaseGoo. The text is copied as given:
 * no value is checked against a fixed set of words.
 */
using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

/// <summary>
/// Each index field holds the position that RegisterInputParams returned for its input.
/// SolveInstance uses these positions to read each value into the matching ReleaseData field.
/// </summary>
public class CreateRelease : GH_Component {
    private int _idxN;
    private int _idxVy;
    private int _idxVz;
    private int _idxMx;
    private int _idxMy;
    private int _idxMz;
    private int _idxPos;
    private int _idxId;

    public CreateRelease() : base("Release: Create", "Release", "Create a MatrixFrame release", Defines.MxFrameName, "Create structure") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        _idxN = pManager.AddTextParameter("N", "N", "N", GH_ParamAccess.item, "Fixed");
        _idxVy = pManager.AddTextParameter("Vy", "Vy", "Vy", GH_ParamAccess.item, "Fixed");
        _idxVz = pManager.AddTextParameter("Vz", "Vz", "Vz", GH_ParamAccess.item, "Fixed");
        _idxMx = pManager.AddTextParameter("Mx", "Mx", "Mx", GH_ParamAccess.item, "Fixed");
        _idxMy = pManager.AddTextParameter("My", "My", "My", GH_ParamAccess.item, "Fixed");
        _idxMz = pManager.AddTextParameter("Mz", "Mz", "Mz", GH_ParamAccess.item, "Fixed");
        // The Pos input defaults to "L", while a bare ReleaseData starts with Pos "0". Because
        // GetData returns this default when the input is unconnected, releases made here get "L"
        // unless a wire or typed value says otherwise.
        _idxPos = pManager.AddTextParameter("Pos", "Pos", "Position on member", GH_ParamAccess.item, "L");
        _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item, 0);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        pManager.AddParameter(new ReleaseParam(), "Release", "R", "Release", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        ReleaseData release = new ReleaseData();
        // The return values of these GetData calls are ignored. A field keeps its ReleaseData
        // initializer only when no value, not even the input's default, can be read.
        da.GetData(_idxN, ref release.N);
        da.GetData(_idxVy, ref release.Vy);
        da.GetData(_idxVz, ref release.Vz);
        da.GetData(_idxMx, ref release.Mx);
        da.GetData(_idxMy, ref release.My);
        da.GetData(_idxMz, ref release.Mz);
        da.GetData(_idxPos, ref release.Pos);
        da.GetData(_idxId, ref release.Id);

        // A new ReleaseData is created on each solve, so releases made by separate solves never
        // share one data object.
        da.SetData(0, new ReleaseGoo(release));
    }
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override Bitmap Icon => Resources.Resources.Release_24;
    public override Guid ComponentGuid => new Guid("381A69C9-BFA6-4589-A68D-7EEE2146A47E");
}
