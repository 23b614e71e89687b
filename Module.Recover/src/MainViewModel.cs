/*
 * Runs the recover module's navigation bar. On arrival it builds a fresh RecoverModuleParameter
 * that points back at this view model. Once loaded, it passes that parameter to the selection page
 * as injected data and navigates the module's region there. Back and Home presses are routed
 * through the parameter, so the page being shown decides what Back does and whether Home may
 * proceed.
 */
using Module.Base.Model.Parameter;
using Module.Base.ViewModel.CommonControl;
using Module.Recover.Model;
using Project.Enums.Control;
using Prism.Commands;
using Prism.Regions;
using Resource;

namespace Module.Recover
{
    public class MainViewModel : NavigationBarViewModel
    {
        protected override void OnCommandLoaded()
        {
            // OnCommandLoaded reads ModuleParameter, which is only assigned in OnNavigatedTo.
            base.OnCommandLoaded();

            // 設定參數
            this.AddNavigateParameter(NavigationParameter.InjectData, this.ModuleParameter);

            // Direct Navigate
            this.RequestNavigate(NavigationName.Recover_MainView.ToString(), NavigationName.Recover_Analysis_SelectionFunctionView);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // A new parameter object is created on every arrival, so state from an earlier visit
            // is dropped.
            this.ModuleParameter = new RecoverModuleParameter();
            this.ModuleParameter.NavigationBarVM = this;
            this.ModuleParameter.Feature = "35-004";
            this.IsShowHomeButton = true;
            this.IsHomeButtonEnabled = true;
            this.IsShowBackButton = false;
            this.IsBackButtonEnabled = false;
            this.TitleKey = "ModuleEntry_Recover_Title";
        }

        protected override void OnCommandBack()
        {
            this.ModuleParameter.OnGoBackEvent();
        }

        protected override void OnCommandHome()
        {
            // Home proceeds only when the parameter's handler returns true.
            if (this.ModuleParameter.OnRequestCanGoHomeEvent())
            {
                base.OnCommandHome();
            }
        }
    }
}
