/*
 * Defines the data that a MatrixFrame support carries, and the Grasshopper wrapper and parameter
 * types that pass supports between components. SupportData holds the six restraint texts, the
 * three rotation angles, an object reference, the distance, the description and the ID. SupportGoo
 * wraps one SupportData. SupportParam is the typed input or output that CreateSupport uses.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System;

namespace MxFGrasshopper;

public class SupportData {
    public string X = "Fixed";
    public string Y = "Fixed";
    public string Z = "Fixed";
    public string Xr = "Fixed";
    public string Yr = "Fixed";
    public string Zr = "Fixed";
    public double AngleXr = 0;
    public double AngleYr = 0;
    public double AngleZr = 0;

    /// <summary>
    /// The object starts as the empty string, not null. Unset supports therefore hold a string
    /// here.
    /// </summary>
    public object Object = "";
    public string Distance = "";
    public string Description = "";

    public int Id;

    public SupportData() { }
    /// <summary>
    /// The full constructor sets every field from its parameter, in declaration order. Its
    /// parameters have no defaults of their own, so a caller must give every value.
    /// </summary>
    public SupportData(string x, string y, string z,
        string xr, string yr, string zr,
        double angleXr, double angleYr, double angleZr,
        object @object, string distance, string description,
        int id) {
            X = x;
            Y = y;
            Z = z;
            Xr = xr;
            Yr = yr;
            Zr = zr;
            AngleXr = angleXr;
            AngleYr = angleYr;
            AngleZr = angleZr;
            Object = @object;
            Distance = distance;
            Description = description;
            Id = id;
        }
}

public class SupportGoo : GH_Goo<SupportData> {
    public SupportGoo() { m_value = null; }
    public SupportGoo(SupportData supportData) { m_value = supportData; }
    /// <summary>
    /// The duplicate wraps the same SupportData instance, because the class is not copied here.
    /// </summary>
    public override IGH_Goo Duplicate() => new SupportGoo(m_value);
    /// <summary>
    /// The label is the same for every support and does not depend on its data.
    /// </summary>
    public override string ToString() => Defines.MxFrameName + ": Support";
    public override bool IsValid => true;
    public override string TypeName => "Support";
    public override string TypeDescription => "Support";
}

public class SupportParam : GH_Param<SupportGoo> {
    public SupportParam() : base(new GH_InstanceDescription("Support", "S", "Support", "MxFrame.Params")) { }
    public override Guid ComponentGuid => new Guid("ee39883a-7b59-4bc4-bb78-9496ded1ae83");
    /// <summary>
    /// Hidden, so it is reached only through component inputs and outputs, never from the toolbar.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.hidden;
}
