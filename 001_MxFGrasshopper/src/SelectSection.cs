/*
 * Sets up a section component whose section, material, top material, angle and tension and
 * compression flags come from a dialog data object (DlgData), not from input wires. Only the ID is
 * a wire input. SolveInstance copies the current DlgData into a new SectionData on every solve.
 * Write stores the six dialog values in the Grasshopper file as one string joined with '|', and
 * Read splits that string and restores them. Custom attributes are installed for the component's
 * canvas display.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using MxFGrasshopper.Resources;
using MxFGrasshopper.UI;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Brinofen;

namespace MxFGrasshopper;

public class SelectSection : GH_Component
{
    private int _idxId;
    /// <summary>
    /// Each instance gets its own Data object from GetDefaultDlgData, so two SelectSection
    /// components never share dialog state.
    /// </summary>
    public Brinofen.SectionDlgDef.Data DlgData = GetDefaultDlgData();

    public SelectSection() : base("Section: Select", "S", "Select a MatrixFrame section. Saved data: section, material, top material, angle, tension, compression.", Defines.MxFrameName, "Create structure") { }

    public override void CreateAttributes()
    {
        // This replaces Grasshopper's default component attributes with SelectSectionAttributes,
        // which is given this component.
        m_attributes = new SelectSectionAttributes(this);
    }

    protected override void RegisterInputParams(GH_InputParamManager pManager) {
        _idxId = pManager.AddIntegerParameter("ID", "ID", "ID (default: 0)", GH_ParamAccess.item, 0);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
        pManager.AddParameter(new SectionParam(), "Section", "Section", "Section", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess da) {
        SectionData sectionData = new SectionData();
        da.GetData(_idxId, ref sectionData.Id);

        sectionData.Name = DlgData.section;
        sectionData.Material = DlgData.material;
        // A null top material becomes "", so SectionData.MaterialT is never null when it leaves
        // this component.
        sectionData.MaterialT = DlgData.material_top ?? "";
        sectionData.Angle = DlgData.angle;
        sectionData.Tension = DlgData.tension;
        sectionData.Compression = DlgData.compression;

        da.SetData(0, new SectionGoo(sectionData));
    }

    /// <summary>
    /// The six values are written in a fixed order. Read depends on the same order and count.
    /// </summary>
    public override bool Write(GH_IWriter writer) {
        var items = new List<string>
        {
            DlgData.section,
            DlgData.material,
            DlgData.material_top,
            Brinofen.Utils.ToStringIc(DlgData.angle),
            Brinofen.Utils.ToStringIc(DlgData.tension),
            Brinofen.Utils.ToStringIc(DlgData.compression)
        };
        // string.Join writes a null entry, such as a null material_top, as an empty string between
        // separators. A '|' inside a name would add an extra item.
        string serialized = string.Join("|", items);
        writer.SetString("props", serialized);
        // The base call must still run so that Grasshopper saves the component's own state
        // alongside "props".
        return base.Write(writer);
    }
    public override bool Read(GH_IReader reader) {
        string serialized = "";
        // If there is no "props" entry or it is empty, DlgData keeps its current value and only
        // the base state is read.
        if(!reader.TryGetString("props", ref serialized) || string.IsNullOrEmpty(serialized)) return base.Read(reader);
        string[] items = serialized.Split('|');
        // The data is restored only when there are exactly six items. Any other count, for example
        // from a name that contains '|', leaves DlgData unchanged.
        if(items.Length == 6) {
            DlgData = new Brinofen.SectionDlgDef.Data {
                section = items[0],
                material = items[1],
                material_top = items[2]
            };
            // A value that fails to parse leaves that field as the new Data object had it. The
            // whole record is not rejected.
            if(Brinofen.Utils.TryParseIc(items[3], out double angle)) DlgData.angle = angle;
            if(bool.TryParse(items[4], out bool tension)) DlgData.tension = tension;
            if(bool.TryParse(items[5], out bool compression)) DlgData.compression = compression;
        }

        return base.Read(reader);
    }

    /// <summary>
    /// These defaults match CreateSection's input defaults: HE240A, S235, no top material, angle 0,
    /// and both flags true.
    /// </summary>
    private static Brinofen.SectionDlgDef.Data GetDefaultDlgData() {
        return new Brinofen.SectionDlgDef.Data {
            section = "HE240A",
            material = "S235",
            material_top = "",
            angle = 0,
            tension = true,
            compression = true
        };
    }

    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override Bitmap Icon => Resources.Resources.SelectSection_24;
    public override Guid ComponentGuid => new Guid("a4844526-1f8e-4807-8335-3921d566e340");
}
