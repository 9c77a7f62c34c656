/*
 * Parameter type carrying LoadGoo, used as CreateLoad's output and DeconstructLoad's input; hidden
 * exposure keeps it off the toolbar.
 */
using System;
using Grasshopper.Kernel;

namespace MxFGrasshopper;

public class LoadParam : GH_Param<LoadGoo>
{
  public LoadParam()
    : base(new GH_InstanceDescription("Load", "L", "Load", "MxFrame.Params"))
  { }
  
  public override Guid ComponentGuid => new Guid("87235712-8dd8-4c35-8607-d849fc46d42f");
  public override GH_Exposure Exposure => GH_Exposure.hidden;
}
