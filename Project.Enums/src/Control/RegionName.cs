// Written from the callers: region names the views are navigated into; each value is the region's name.
namespace Project.Enums.Control
{
    public static class RegionName
    {
        public const string Extract_DataDisplayed_GoogleCloud = "Extract_DataDisplayed_GoogleCloud";
        public const string Extract_DataDisplayed_WhatsApp = "Extract_DataDisplayed_WhatsApp";
        public const string Extract_SwitchFunction = "Extract_SwitchFunction";
    }

    public static class CRegionName
    {
        public const string Extract_DataDisplayed_AndroidBackup = "Extract_DataDisplayed_AndroidBackup";
        public const string Extract_SwitchFunction = "Extract_SwitchFunction";
    }

    public static class RegionNames
    {
        public const string Repair_MainView = "Repair_MainView";
    }

    public static class Region_Repair
    {
        public const string Repair_MainView_Name = "Repair_MainView";
    }

    public static class RecoverConstant
    {
        public const string Recover_SwitchFunction = "Recover_SwitchFunction";
        public const string Shell_MainView = "Shell_MainView";
    }

    public static class NavigationTable
    {
        public const string Extract_SwitchFunction = "Extract_SwitchFunction";
        public const string Recover_SwitchFunction = "Recover_SwitchFunction";
    }

    public static class NavigationConstant
    {
        public const string ExtractSwitchFunctionRegion = "Extract_SwitchFunction";
    }
}
