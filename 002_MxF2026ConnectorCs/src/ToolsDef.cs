/*
 * Integer codes shared by the connector code. The association kinds are passed to Tools.VerifyName
 * and the document type codes are probed by ToolsUtils.GetToolsDocInfos. The module numbers are
 * checked through Tools.DongleIsModule; for example, ProjectManager.LoadXML loads type 11 projects
 * as type 1 when ModuleConsultant is absent.
 */
namespace Brinofen
{
    public sealed class ToolsDef
    {
        //	app type
        public const int AppTekla = 0;
        public const int AppRevit = 1;

        //	data type for name verify
        public const int AssociationSection = 0;
        public const int AssociationMaterial = 1;
        public const int AssociationLoadComb = 2;
        public const int AssociationLoadCase = 3;

        //	document type
        public const int SteelEdtCross = 2000;
        public const int SteelEdtStability = 2001;
        public const int TimberEdtCross = 3000;
        public const int TimberEdtStability = 3001;
        public const int MasonryEdtCore = 4000;
        public const int MasonryEdtWall = 4001;
        public const int MasonryEdtColumn = 4002;
        public const int MasonryEdtOplegek = 4003;
        public const int MasonryEdtOpleged = 4004;

        //	this dongle is needed for mxtools
        public const short ModuleConsultant = 3;

        //	all other modules
        public const short ModuleParametricDesign = 46;
        public const short ModuleExcel = 47;
        public const short ModuleMxFrameApi = 50;
        public const short ModuleMxToolsApi = 51;
        public const short ModuleImportExportMxf = 110;
        public const short ModuleImportExportXmlTools = 113;
        public const short ModuleProjectBrowser = 450;
        public const short ModuleAnalyticalLineGenerator = 451;

        /// <summary>
        /// Each value is a distinct power of two, so any set of them can be ORed into one value
        /// without the bits overlapping.
        /// </summary>
        public const short InfoDlgKomo = 1;
        public const short InfoDlgOgl = 2;
        public const short InfoDlgReports = 4;
        public const short InfoDlgVoloView = 8;
        public const short InfoDlgSourceGrid = 16;
    };
}
