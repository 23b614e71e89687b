namespace Project.Structure.SEnum
{
    /// <summary>
    /// Screen regions pages are navigated into.
    /// </summary>
    public enum RegionName
    {
        ModuleRegion,
        ModuleWindow,
        PasswordManager
    }
}
