using Module.Base.Enums;
using Project.Enums.Control;

namespace Module.Base.Model.Parameter
{
    /// <summary>
    /// What the guide step page (NavigationParameter.StepGuide) shows: which guide, for which
    /// brand and key layout, and the page to go back to.
    /// </summary>
    public class StepGuideParameter : NavigateParameterBase
    {
        public GuideEnum GuideEnum { get; set; }

        public BrandEnum BrandEnum { get; set; }

        public OperateEnum OperateEnum { get; set; }

        public bool IsExtractModule { get; set; }

        public string PreRegionName { get; set; }

        public NavigationName PreNavigationName { get; set; }
    }
}
