// Written from the callers: each member is one the code names.
namespace Project.Enums.Control
{
    public enum NavigationParameter
    {
        ContentParameter,
        DataDisplayedVM,
        Extract,
        ExtractModeSelectIndex,
        FunctorType,
        Global_NavigateContext,
        GuideNavigation,
        GuideParameter,
        GuideParamter,
        InjectData,
        MainWindowModuleBase,
        ModeSelectIndex,
        ModuleParameter,
        MyParameter,
        NaviParameter,
        Parameter,
        ParentsViewModel,
        PREVIOUS_DATA,
        PreviousSelectIndex,
        Recover,
        Repair,
        StepGuide,
        WorkingParameter
    }
}
