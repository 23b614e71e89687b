using Module.Base.Model.Parameter;
using Prism.Regions;
using Project.Enums.Control;

namespace Module.Base.ViewModel.CommonControl.Guide.Step
{
    /// <summary>
    /// The step page of the guides (NavigationName.GuideStepPage, opened as ContentUrl inside the
    /// flash, recovery and wipe guides): it shows the guide that NavigationParameter.StepGuide names,
    /// for the phone's brand and keys. The repository's resources hold no step texts.
    /// </summary>
    public class GuideStepViewModel : Module.ModuleBase
    {
        private StepGuideParameter stepParameter;

        public StepGuideParameter StepParameter
        {
            get => stepParameter;
            private set => SetProperty(ref stepParameter, value);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            StepParameter = GetNavigateParameterValue<StepGuideParameter>(NavigationParameter.StepGuide);
        }
    }
}
