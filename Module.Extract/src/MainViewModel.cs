/*
 * Acts as the extract module's shell. On arrival it builds a fresh module parameter that points
 * back to itself, and on load passes that parameter along with its navigation request to
 * SelectionFunctionView in the Extract_MainView region. Back and home requests are routed through
 * the parameter, which can block going home.
 */
using Module.Base.ViewModel.CommonControl;
using Module.Base;
using Module.Extract.Model;
using Prism.Regions;
using Project.Enums.Control;
using Module.Extract;

namespace Module.Extract
{
    public class MainViewModel : NavigationBarViewModel
    {
        protected override void OnCommandLoaded()
        {
            base.OnCommandLoaded();
            this.AddNavigateParameter(Project.Enums.Control.NavigationParameter.ModuleParameter, ModuleParameter);
            this.RequestNavigate("Extract_MainView", Project.Enums.Control.NavigationName.SelectionFunctionView);
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ModuleParameter = new ExtractModuleParameter();
            ModuleParameter.Feature = "35-005";
            ModuleParameter.NavigationBarVM = this;
            IsShowHomeButton = true;
            IsHomeButtonEnabled = true;
            IsShowBackButton = false;
            TitleKey = "ModuleEntry_Extract_Title";
        }
        protected override void OnCommandBack()
        {
            // Back is handled entirely by the parameter's event; the base back behaviour is not
            // called.
            ModuleParameter.OnGoBackEvent();
        }
        protected override void OnCommandHome()
        {
            if (ModuleParameter.OnRequestCanGoHomeEvent())
            {
                base.OnCommandHome();
            }
        }
    }
}
