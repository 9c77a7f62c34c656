namespace MxFGrasshopper
{
    public enum ModelApiType
    {
        Local,
        Cloud
    }
}
