/*
 * Builds a MatrixFrame section from a section name, a material, an optional top material, a
 * rotation angle, tension and compression flags, and an ID. Name and material are required, so
 * without either of them the component gives no output. The other inputs are marked optional and
 * fall back to their defaults or to SectionData's initial values. The result is wrapped in a
 * SectionGoo. DeconstructSection or any other SectionParam input can take it.
 */
using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

public class CreateSection : GH_Component {
    private int _idxName;
    private int _idxMaterial;
    private int _idxMaterialT;
    private int _idxAngle;
    private int _idxTension;
    private int _idxCompression;
    private int _idxId;

    public CreateSection() : base("Section: Create", "Section", "Create a MatrixFrame section", Defines.MxFrameName, "Create structure") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        // The defaults "HE240A" and "S235" match those in SelectSection.GetDefaultDlgData, so both
        // components start from the same section.
        _idxName = pManager.AddTextParameter("Name", "Name", "Section name", GH_ParamAccess.item, "HE240A");
        _idxMaterial = pManager.AddTextParameter("Material", "Material", "Material name", GH_ParamAccess.item, "S235");
        _idxMaterialT = pManager.AddTextParameter("Material top", "MaterialT", "Top material name", GH_ParamAccess.item, "");
        _idxAngle = pManager.AddNumberParameter("Angle", "Angle", "Angle", GH_ParamAccess.item, 0);
        _idxTension = pManager.AddBooleanParameter("Tension", "Tension", "Tension (boolean)", GH_ParamAccess.item, true);
        _idxCompression = pManager.AddBooleanParameter("Compression", "Compression", "Compression (boolean)", GH_ParamAccess.item, true);
        _idxId = pManager.AddIntegerParameter("ID", "ID", "Section ID", GH_ParamAccess.item, 0);

        // Marking these inputs optional lets Grasshopper solve the component while they have no
        // data. Name and Material are left required on purpose, because SolveInstance stops
        // without them.
        pManager[_idxMaterialT].Optional = true;
        pManager[_idxAngle].Optional = true;
        pManager[_idxTension].Optional = true;
        pManager[_idxCompression].Optional = true;
        pManager[_idxId].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        pManager.AddParameter(new SectionParam(), "Section", "S", "Section", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        SectionData section = new SectionData();
        // When Name or Material can't be read, the method returns early and leaves the output
        // empty. It does not emit a section that lacks a name or material.
        if(!da.GetData(_idxName, ref section.Name)) return;
        if(!da.GetData(_idxMaterial, ref section.Material)) return;
        // The results of these optional reads are ignored. A missing value leaves the SectionData
        // initializer in place: Angle 0, Tension and Compression true, Id 0.
        da.GetData(_idxMaterialT, ref section.MaterialT);
        da.GetData(_idxAngle, ref section.Angle);
        da.GetData(_idxTension, ref section.Tension);
        da.GetData(_idxCompression, ref section.Compression);
        da.GetData(_idxId, ref section.Id);

        SectionGoo sectionGoo = new SectionGoo(section);

        // Index 0 is the single Section output.
        da.SetData(0, sectionGoo);
    }
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override Bitmap Icon => Resources.Resources.Section_24;
    public override Guid ComponentGuid => new Guid("BC3D2662-66FB-4004-B5B0-856AE8C200BC");
}
