/*
 * Defines the data that a MatrixFrame section carries, and the Grasshopper wrapper and parameter
 * types that pass it between components. CreateSection and SelectSection fill SectionData, wrap it
 * in a SectionGoo and emit it through a SectionParam. DeconstructSection reads it back.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System;

namespace MxFGrasshopper;

public class SectionData {
    public string Name = "";
    public string Material = "";
    public string MaterialT = "";
    public double Angle = 0;
    public bool Tension = true;
    /// <summary>
    /// Tension and Compression start true. A section built without these inputs therefore takes
    /// both tension and compression.
    /// </summary>
    public bool Compression = true;

    public int Id = 0;
}

public class SectionGoo : GH_Goo<SectionData> {
    public SectionGoo() { m_value = null; }
    public SectionGoo(SectionData sectionData) { m_value = sectionData; }
    /// <summary>
    /// The new goo refers to the same SectionData instance, because SectionData is a class and is
    /// not copied here.
    /// </summary>
    public override IGH_Goo Duplicate() => new SectionGoo(m_value);
    /// <summary>
    /// The label joins the name and material with no space. For example, name "HE240A" and material
    /// "S235" give "HE240A(S235)".
    /// </summary>
    public override string ToString() => m_value.Name + "(" + m_value.Material + ")";
    public override bool IsValid => true;
    public override string TypeName => "Section";
    public override string TypeDescription => "Section";
}

public class SectionParam : GH_Param<SectionGoo> {
    public SectionParam() : base(new GH_InstanceDescription("Section", "S", "Section", "MxFrame.Params")) { }
    public override Guid ComponentGuid => new Guid("d3ca1bf2-bc87-4aec-8481-c9ec9470539e");
    /// <summary>
    /// Hidden, so it shows only as a component input or output, never as a standalone toolbar
    /// parameter.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.hidden;
}
