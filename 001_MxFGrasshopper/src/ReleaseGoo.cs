/*
 * Defines the data that a MatrixFrame member release carries, and the Grasshopper wrapper and
 * parameter types that let that data travel along wires. ReleaseGoo holds one ReleaseData.
 * ReleaseParam is the typed input or output that components use to pass ReleaseGoo. CreateRelease
 * fills these types.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System;

namespace MxFGrasshopper;

public class ReleaseData {
    public string N = "Fixed";
    public string Vy = "Fixed";
    public string Vz = "Fixed";
    public string Mx = "Fixed";
    public string My = "Fixed";
    public string Mz = "Fixed";
    /// <summary>
    /// Pos starts as "0" here, but CreateRelease overwrites it with its input default "L" when it
    /// is not connected.
    /// </summary>
    public string Pos = "0";

    public int Id;
}

/// <summary>
/// IsValid is always true, even when the value is null. The text shown for a release is fixed and
/// does not depend on the release data.
/// </summary>
public class ReleaseGoo : GH_Goo<ReleaseData> {
    public ReleaseGoo() { m_value = null; }
    public ReleaseGoo(ReleaseData releaseData) { m_value = releaseData; }
    /// <summary>
    /// ReleaseData is a class, so the duplicate wraps the same instance rather than a copy. A
    /// change made through one goo shows through the other.
    /// </summary>
    public override IGH_Goo Duplicate() => new ReleaseGoo(m_value);
    public override string ToString() => Defines.MxFrameName + ": Release";
    public override bool IsValid => true;
    public override string TypeName => "Release";
    public override string TypeDescription => "Release";
}

public class ReleaseParam : GH_Param<ReleaseGoo> {
    public ReleaseParam() : base(new GH_InstanceDescription("Release", "R", "Release", "MxFrame.Params")) { }
    public override Guid ComponentGuid => new Guid("e2d3de60-3e19-455d-af6b-8e796913f760");
    /// <summary>
    /// A hidden exposure keeps the parameter off the toolbar. It appears only as a component's
    /// input or output.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.hidden;
}
