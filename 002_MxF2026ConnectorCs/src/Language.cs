/*
 * Maps text identifiers to fixed English strings for messages, toolbar captions and project-type
 * labels. Language.GetString forwards to LanguageUtils.Lng, so both entry points read the same
 * switch table. GetMxFramePTText turns a package-type enum into its label by going through that
 * same lookup. ResourcesIds only holds named integer constants and takes no part in the string
 * lookup.
 */
namespace Brinofen
{
    /// <summary>
    /// Named integer identifiers kept as const fields; callers compile the values in directly, so
    /// changing one requires rebuilding every assembly that uses it.
    /// </summary>
    public sealed class ResourcesIds
    {
        public const int IDI_MATRIXFRAME = 2035;
        public const int IDI_MATRIXTOOLS = 2036;
        public const int IDI_APPLYDATA = 2041;
        public const int IDI_DELETE = 2042;
        public const int IDI_OPEN = 2043;
        public const int IDI_ASSO_MATERIAL = 2044;
        public const int IDI_ASSO_SECTION = 2045;
        public const int IDI_ASSO_LCOMB = 2186;
        public const int IDI_ASSO_LCASE = 2187;
        public const int IDI_MXF_IMPORT = 2046;
        public const int IDI_MXF_EXPORT = 2047;
        public const int IDI_MXF_PROJECTMANAGER = 2048;
        public const int IDI_MXF_ADDPROJECT = 2049;
        public const int IDI_FILE_TYPE_XML = 2056;
        public const int IDI_REPORTS = 2066;
        public const int IDI_RENAME = 2067;
        public const int IDI_UP = 2068;
        public const int IDI_DOWN = 2069;
        public const int IDI_CONVERT_FAMILY = 2070;
        public const int IDI_INFO = 2071;

        public const int IDI_MXF_ANALYSIS = 2196;
        public const int IDI_MXF_ANALYSIS_ADVANCED = 2209;
        public const int IDI_STEEL = 2211;
        public const int IDI_TIMBER = 2213;
        public const int IDI_LOADSGEN = 2199;

        public const int IDI_SUPPORT_FIXED = 2215;
        public const int IDI_SUPPORT_FREEYR = 2216;
        public const int IDI_SUPPORT_FREEXYR = 2217;
        public const int IDI_SUPPORT_FREEZYR = 2218;

        public const int IDI_AUTOTESTER = 2224;

        public const int IDI_CODECHECK_STEEL = 2244;
    }

    public static class Language
    {
        /// <summary>
        /// Forwards to Lng without any other work, so a caller gets the same text whichever of the
        /// two methods it uses.
        /// </summary>
        public static string GetString(string id) => LanguageUtils.Lng(id);
    }

    public sealed class LanguageUtils {
        /// <summary>
        /// Lng matches the whole identifier exactly and case-sensitively in a string switch. A null
        /// argument matches no case and is returned as null through the default branch.
        /// </summary>
        public static string Lng(string lng)
        {
            switch (lng)
            {
                case "IDL_MXDYNAMO_ERROR_LISTLINES":
                    return "listLines must be a list of Line";
                case "IDL_MXDYNAMO_WARNING_LINES_NOTALLEXPORTED":
                    return "Not all lines have been exported (check input)";
                case "IDL_MXDYNAMO_ERROR_IDSNOTSAMELENGTH":
                    return "If a list of IDs is provided, it must have the same length as lines list";
                case "IDL_MXDYNAMO_ERROR_LOADSGENERATIONFAILED":
                    return "Loads generation failed";
                case "IDL_MXDYNAMO_ERROR_CALCULATIONFAILED":
                    return "Calculation failed. Try to calculate the project in MatrixFrame";
                case "IDL_MXDYNAMO_ERROR_OPERATIONDISABLED":
                    return "This operation is not allowed.";
                case "IDL_MXDYNAMO_ERROR_OBJECTCANTBEADDED":
                    return "This object can't be added to the model.";                
                // Each toolbar entry holds two parts split by "\n": a short caption first, then a
                // longer description.
                case "IDL_TOOLBAR_SUPPORT_DEFINITION_FIXED":
                    return "Fixed\nDefine fixed support";
                case "IDL_TOOLBAR_SUPPORT_DEFINITION_YR_ROTATION":
                    return "Free Yr'\nDefine rotation around local Y axis in Support";
                case "IDL_TOOLBAR_SUPPORT_DEFINITION_FREEROTMOVE":
                    return "Horizontal rollers\nDefine free movement in X direction and free rotation around local Y axis in Support";
                case "IDL_TOOLBAR_SUPPORT_DEFINITION_FREEROTMOVE90":
                    return "Vertical rollers\nDefine free movement in Z direction and free rotation around local Y axis in Support";
                case "IDL_MXDYNAMO_ERROR_FAILEDTOSAVEPROJECTFILE":
                    return "Failed to save project file";
                case "IDL_MXDYNAMO_ERROR_FAILEDTOLOADPROJECTFILE":
                    return "Failed to load project file";
                case "IDL_PLUGINS_ERROR_DISABLEDBYDONGLE":
                    return "Parametric design is disabled by dongle protection.";
                // Entries containing {0} are format templates; the caller must fill them with
                // string.Format, otherwise the placeholder is shown as is.
                case "IDL_REVIT_TEMPLATE_NOT_FOUND":
                    return "Template not found at {0}. Select this file manually";
                case "IDL_REVIT_SELECT_TEMPLATE":
                    return "Select a template file called {0}.";
                case "IDL_REVIT_FAILED_TO_CREATE_FAMILY_FOR_PILE":
                    return "Failed to create a family for structural piles";
                case "IDL_REVIT_IMPORT_FAMILY_ADDED":
                    return "A family has been added to the project:";
                case "IDL_REVIT_EXPORT_PHYSICALMATPROPSNOTDEF":
                    return "Physical material properties haven't been defined for material:";

                case "IDL_FILEPATH_IS_INVALID":
                    return "The provided file path is invalid.";

                case "IDL_MXFRAME_NOT_INSTALLED":
                    return "Please install MatrixFrame {0} to use this functionality.";
                case "IDL_MXFRAME_INSTALLATION_REQUIRED":
                    return "🚫 This component requires MatrixFrame to be installed. ";
                case "IDL_GRASSHOPPER_BUTTON_TO_CALC":
                    return "When AutoCalculate is enabled, the model is recalculated after each change. Otherwise, recalculation requires pressing the Run button.";

                case "IDL_NA":
                    return "N/A";
                case "IDL_WARNING_PM_ENTERPROJECTNAME":
                    return "Please enter a project name.";
                case "IDL_WARNING_PM_PROJECTALREADYEXISTS":
                    return "A project named \"{0}\" already exists.";
                case "IDL_PT_1DBEAM":
                    return "1D-Beam";
                case "IDL_PT_2DFRAME":
                    return "2D-Frame";
                case "IDL_PT_2DTRUSS":
                    return "2D-Truss";
                case "IDL_PT_GRILLAGE":
                    return "2D-Grillage";
                case "IDL_PT_3DFRAME":
                    return "3D-Frame";
                case "IDL_PT_3DTRUSS":
                    return "3D-Truss";
                case "IDL_PT_2DPLATE":
                    return "2D-Plate";
                case "IDL_PT_2DWALL":
                    return "2D-Wall";
                case "IDL_PT_3DFULL":
                    return "3D-Full";

                // An unknown identifier comes back unchanged, so "IDL_SOMETHING" yields
                // "IDL_SOMETHING". A missing translation therefore shows the raw key rather than
                // throwing.
                default:
                    return lng;
            }
        }

        /// <summary>
        /// Goes through Language.GetString rather than returning literals, so these labels stay in
        /// step with the IDL_PT_ entries in Lng.
        /// </summary>
        public static string GetMxFramePTText(EMxPackageType eType)
        {
            switch (eType)
            {
                case EMxPackageType.PT_1DBEAM:
                    return Language.GetString("IDL_PT_1DBEAM");
                case EMxPackageType.PT_2DFRAME:
                    return Language.GetString("IDL_PT_2DFRAME");
                case EMxPackageType.PT_2DTRUSS:
                    return Language.GetString("IDL_PT_2DTRUSS");
                case EMxPackageType.PT_GRILLAGE:
                    return Language.GetString("IDL_PT_GRILLAGE");
                case EMxPackageType.PT_3DFRAME:
                    return Language.GetString("IDL_PT_3DFRAME");
                case EMxPackageType.PT_3DTRUSS:
                    return Language.GetString("IDL_PT_3DTRUSS");
                case EMxPackageType.PT_2DPLATE:
                    return Language.GetString("IDL_PT_2DPLATE");
                case EMxPackageType.PT_2DWALL:
                    return Language.GetString("IDL_PT_2DWALL");
                case EMxPackageType.PT_3DFULL:
                    return Language.GetString("IDL_PT_3DFULL");
            }
            // Reached for any enum value without a case above, including values cast from
            // out-of-range integers, so callers get an empty label.
            return "";
        }
    }
}
