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
        GuideParameter,
        InjectData,
        MainWindowModuleBase,
        ModeSelectIndex,
        NaviParameter,
        Parameter,
        ParentsViewModel,
        PREVIOUS_DATA,
        PreviousSelectIndex,
        Recover,
        StepGuide,

        // Names under which the callers hand on the values that the pages read as Parameter and StepGuide.
        ContentParameter = Parameter,
        ModuleParameter = Parameter,
        GuideNavigation = StepGuide,
        GuideParamter = StepGuide,
        Repair = StepGuide,
        // The Extract pages' names for the guide parameter they hand on.
        MyParameter = StepGuide,
        WorkingParameter = StepGuide
    }
}
