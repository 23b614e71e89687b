/*
 * Base for the guide pages: on every navigation it reads the StepGuide navigation parameter into
 * GuideParameter.
 */
using Module.Base.Model.Parameter;
using Prism.Regions;
using Project.Enums.Control;
using Utilities;

namespace Module.Base.ViewModel.CommonControl.Guide
{
    /// <summary>
    /// 引导的基础类
    /// </summary>
    public class GuideViewModelBase : ViewModel.Module.ModuleBase
    {
        /// <summary>
        /// 引导的参数
        /// </summary>
        protected GuideParameter GuideParameter;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Subclasses read GuideParameter only after calling base.OnNavigatedTo, so it must be
            // filled here first.
            GuideParameter = this.GetNavigateParameterValue<GuideParameter>(NavigationParameter.StepGuide);
        }
    }
}
