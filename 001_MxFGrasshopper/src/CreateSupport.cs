/*
 * Builds a MatrixFrame support from thirteen inputs. There are six restraint texts, one for each
 * translation X, Y, Z and each rotation Xr, Yr, Zr, and each defaults to "Fixed". There are also
 * three numeric rotation angles, a generic object reference, a distance text, a description and an
 * ID. Every value is read into one SupportData, which is sent out as a SupportGoo. No input is
 * checked or converted beyond what Grasshopper does for the parameter type.
 */
using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

public class CreateSupport : GH_Component {
    private int _idxX;
    private int _idxY;
    private int _idxZ;
    private int _idxXr;
    private int _idxYr;
    private int _idxZr;
    private int _idxAngleXr;
    private int _idxAngleYr;
    private int _idxAngleZr;
    /// <summary>
    /// Object is the one generic input and the only one without a default value. SupportData.Object
    /// is typed object so that it can hold whatever is wired in.
    /// </summary>
    private int _idxObject;
    private int _idxDistance;
    private int _idxDescription;
    private int _idxId;

    public CreateSupport() : base("Support: Create", "Support", "Create a MatrixFrame support", Defines.MxFrameName, "Create structure") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        _idxX = pManager.AddTextParameter("X", "X", "X", GH_ParamAccess.item, "Fixed");
        _idxY = pManager.AddTextParameter("Y", "Y", "Y", GH_ParamAccess.item, "Fixed");
        _idxZ = pManager.AddTextParameter("Z", "Z", "Z", GH_ParamAccess.item, "Fixed");
        _idxXr = pManager.AddTextParameter("Xr", "Xr", "Xr", GH_ParamAccess.item, "Fixed");
        _idxYr = pManager.AddTextParameter("Yr", "Yr", "Yr", GH_ParamAccess.item, "Fixed");
        _idxZr = pManager.AddTextParameter("Zr", "Zr", "Zr", GH_ParamAccess.item, "Fixed");
        _idxAngleXr = pManager.AddNumberParameter("AngleXr", "AngleXr", "AngleXr", GH_ParamAccess.item, 0);
        _idxAngleYr = pManager.AddNumberParameter("AngleYr", "AngleYr", "AngleYr", GH_ParamAccess.item, 0);
        _idxAngleZr = pManager.AddNumberParameter("AngleZr", "AngleZr", "AngleZr", GH_ParamAccess.item, 0);
        _idxObject = pManager.AddGenericParameter("Object", "Object", "Object", GH_ParamAccess.item);
        // Distance is read as text, not as a number, so whatever string is given is passed through
        // to SupportData unchanged.
        _idxDistance = pManager.AddTextParameter("Distance", "Distance", "Distance", GH_ParamAccess.item, "");
        _idxDescription = pManager.AddTextParameter("Description", "Description", "Description", GH_ParamAccess.item, "");
        _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item, 0);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        pManager.AddParameter(new SupportParam(), "Support", "S", "Support", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        // The SupportData starts with the same defaults as the inputs. So a value that can't be
        // read leaves the support "Fixed", with zero angles and empty strings.
        SupportData support = new SupportData();
        
        da.GetData(_idxX, ref support.X);
        da.GetData(_idxY, ref support.Y);
        da.GetData(_idxZ, ref support.Z);
        da.GetData(_idxXr, ref support.Xr);
        da.GetData(_idxYr, ref support.Yr);
        da.GetData(_idxZr, ref support.Zr);
        da.GetData(_idxAngleXr, ref support.AngleXr);
        da.GetData(_idxAngleYr, ref support.AngleYr);
        da.GetData(_idxAngleZr, ref support.AngleZr);
        // SupportData.Object is an object field, so GetData fills it with whatever value
        // Grasshopper gives for the generic input. If nothing is read, it keeps its initial value
        // "".
        da.GetData(_idxObject, ref support.Object);
        da.GetData(_idxDistance, ref support.Distance);
        da.GetData(_idxDescription, ref support.Description);
        da.GetData(_idxId, ref support.Id);

        // Index 0 is the single Support output.
        da.SetData(0, new SupportGoo(support));
    }
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override Bitmap Icon => Resources.Resources.Support_24;
    public override Guid ComponentGuid => new Guid("b61a8c46-7881-49a2-ae78-d0704309d305");
}
