/*
 * Supplies the plug-in's identity to Grasshopper: version strings derived from the engine info,
 * assembly metadata, and the category icon and symbol registered before loading.
 */
using System;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Brinofen;
using Rhino.Geometry;

namespace MxFGrasshopper.Main
{
    public static class MxFGrasshopperStaticInfo
    {
        /// <summary>
        /// Appends ".0.0" to the engine version number to form the reported plug-in version.
        /// </summary>
        public static readonly string PluginVersion = $"{MxFrameInfo.MxFrameVer}.0.0";
        public static readonly string MxFrameVersion = MxFrameInfo.MxFrameYearStr;
        public static readonly int MxFrameServicePack = MxFrameInfo.MxFrameServicePack;
    }

    public class MxFGrasshopperInfo : GH_AssemblyInfo
    {
        public override string Name => "MatrixFrame";
        public override Bitmap Icon => MxFGrasshopper.Resources.Resources.MxFrame_24;

        public override string Description => $"MatrixFrame {MxFGrasshopperStaticInfo.MxFrameVersion} Grasshopper Add-in";
        /// <summary>
        /// Fixed identifier; it must stay stable for saved documents to resolve this assembly.
        /// </summary>
        public override Guid Id => new Guid("5f9b5cd3-29f6-415f-b69d-835139852e0f");

        public override string AuthorName => "Example Vendor";
        public override string Version => MxFGrasshopperStaticInfo.PluginVersion;
        public override string AuthorContact => "plugins@vendor.example";
    }

    public class MxFGrasshopperCategoryIcon : GH_AssemblyPriority
    {
        /// <summary>
        /// Runs before components load, registering the icon and the 'M' symbol for the tab named
        /// by Defines.MxFrameName; returning Proceed lets loading continue.
        /// </summary>
        public override GH_LoadingInstruction PriorityLoad()
        {
            Instances.ComponentServer.AddCategoryIcon(Defines.MxFrameName, Resources.Resources.MxFrame_16);
            Instances.ComponentServer.AddCategorySymbolName(Defines.MxFrameName, 'M');
            return GH_LoadingInstruction.Proceed;
        }
    }
}
