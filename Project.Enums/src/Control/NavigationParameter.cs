// Written from the callers: each member is one the code names.
namespace Project.Enums.Control
{
    public enum NavigationParameter
    {
        DataDisplayedVM,
        Extract,
        ExtractModeSelectIndex,
        FunctorType,
        Global_NavigateContext,
        MainWindowModuleBase,
        ModeSelectIndex,
        Parameter,
        PreviousSelectIndex,
        StepGuide,

        // Names under which the callers hand on the values that the pages read as Parameter and StepGuide.
        ContentParameter = Parameter,
        ModuleParameter = Parameter,
        GuideNavigation = StepGuide,
        GuideParamter = StepGuide,
        Repair = StepGuide,
        InjectData = Parameter,
        Recover = Parameter,
        NaviParameter = Parameter,
        PREVIOUS_DATA = Parameter,
        GuideParameter = StepGuide,
        // Joined by the Extract module.
        MyParameter = StepGuide,
        WorkingParameter = StepGuide,
    }
}
