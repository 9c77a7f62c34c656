/*
 * Splits a MatrixFrame section into its name, material, top material, angle, tension flag,
 * compression flag and ID. It is the reverse of CreateSection and SelectSection. The outputs are
 * listed in the same order as those components' SectionData fields. One SectionGoo is read, and
 * each field of its value is written to its own output.
 */
using Grasshopper.Kernel;
using MxFGrasshopper.Resources;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace MxFGrasshopper;

/// <summary>
/// These indices are set while the outputs are registered. SolveInstance uses them so that each
/// SectionData field goes to the output of the same name.
/// </summary>
public class DeconstructSection : GH_Component {
    private int _idxName;
    private int _idxMaterial;
    private int _idxMaterialT;
    private int _idxAngle;
    private int _idxTension;
    private int _idxCompression;
    private int _idxId;

    public DeconstructSection() : base("Section: Deconstruct", "Section: Deconstruct", "Deconstruct a MatrixFrame section", Defines.MxFrameName, "Deconstruct") { }

    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        pManager.AddParameter(new SectionParam(), "Section", "S", "Section", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        _idxName = pManager.AddTextParameter("Name", "Name", "Section name", GH_ParamAccess.item);
        _idxMaterial = pManager.AddTextParameter("Material", "Material", "Material name", GH_ParamAccess.item);
        _idxMaterialT = pManager.AddTextParameter("Material top", "MaterialT", "Top material name", GH_ParamAccess.item);
        _idxAngle = pManager.AddNumberParameter("Angle", "Angle", "Angle", GH_ParamAccess.item);
        _idxTension = pManager.AddBooleanParameter("Tension", "Tension", "Tension (boolean)", GH_ParamAccess.item);
        _idxCompression = pManager.AddBooleanParameter("Compression", "Compression", "Compression (boolean)", GH_ParamAccess.item);
        _idxId = pManager.AddIntegerParameter("ID", "ID", "Section ID", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        SectionGoo sectionGoo = null;
        // Input 0 is the only input. Without a section the method returns and leaves all seven
        // outputs empty.
        if(!da.GetData(0, ref sectionGoo)) return;
        // SectionData is a class, so this is the same object the incoming goo holds. The method
        // only reads from it, so the upstream section is left unchanged.
        SectionData section = sectionGoo.Value;

        da.SetData(_idxName, section.Name);
        da.SetData(_idxMaterial, section.Material);
        // MaterialT is passed on as stored. A section made by CreateSection or SelectSection
        // without a top material carries an empty string here.
        da.SetData(_idxMaterialT, section.MaterialT);
        da.SetData(_idxAngle, section.Angle);
        da.SetData(_idxTension, section.Tension);
        da.SetData(_idxCompression, section.Compression);
        // The ID comes out exactly as it was set when the section was created, 0 unless one was
        // given.
        da.SetData(_idxId, section.Id);
    }
    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override Bitmap Icon => Resources.Resources.Section_24;
    public override Guid ComponentGuid => new Guid("ECABC366-9460-43AD-913A-8484F3CF8E59");
}
