/*
 * Declares where a model is calculated (locally or in the cloud) and a module identifier.
 */
namespace MxFGrasshopper
{
    public enum ModelApiType
    {
        Local,
        Cloud
    }

    public enum MxFModuleEnum
    {
        GrasshopperPlugIn = 46
    }
}
