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
        GuideParamter,
        MainWindowModuleBase,
        ModeSelectIndex,
        ModuleParameter,
        MyParameter,
        Parameter,
        ParentsViewModel,
        PreviousSelectIndex,
        Repair,
        StepGuide,
        WorkingParameter,
        // Names under which the recover pages hand on the values that the pages read as Parameter and StepGuide.
        InjectData = Parameter,
        Recover = Parameter,
        NaviParameter = Parameter,
        PREVIOUS_DATA = Parameter,
        GuideParameter = StepGuide
    }
}
