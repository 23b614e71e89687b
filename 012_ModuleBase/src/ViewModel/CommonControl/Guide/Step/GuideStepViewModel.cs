using System.Collections.ObjectModel;
using Module.Base.Model.Parameter;
using Prism.Regions;
using Project.Enums.Control;

namespace Module.Base.ViewModel.CommonControl.Guide.Step
{
    /// <summary>
    /// The step page of the guides (NavigationName.GuideStepPage, opened as ContentUrl inside the
    /// flash, recovery and wipe guides): it shows the steps of the guide that
    /// NavigationParameter.StepGuide names, for the phone's brand and keys. Step n of a guide is
    /// the resource "Guide_{guide}_{brand}_{keys}_Step{n}", then "Guide_{guide}_{keys}_Step{n}"
    /// for every brand, n counting from 1 until a step has no text.
    /// </summary>
    public class GuideStepViewModel : Module.ModuleBase
    {
        private string title;

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public ObservableCollection<string> Steps { get; } = new ObservableCollection<string>();

        public StepGuideParameter StepParameter { get; private set; }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            StepParameter = GetNavigateParameterValue<StepGuideParameter>(NavigationParameter.StepGuide);
            Steps.Clear();
            if (StepParameter == null)
                return;
            string guide = StepParameter.GuideEnum.ToString();
            string keys = StepParameter.OperateEnum.ToString();
            Title = GetResourceValue($"Guide_{guide}_Title");
            string prefix = $"Guide_{guide}_{StepParameter.BrandEnum}_{keys}_Step";
            if (string.IsNullOrEmpty(GetResourceValue(prefix + 1)))
                prefix = $"Guide_{guide}_{keys}_Step";
            for (int n = 1; ; n++)
            {
                string step = GetResourceValue(prefix + n);
                if (string.IsNullOrEmpty(step))
                    break;
                Steps.Add(step);
            }
        }

        public override void OnGoBackEvent()
        {
            RequestNavigate(StepParameter.PreRegionName, StepParameter.PreNavigationName);
        }
    }
}
