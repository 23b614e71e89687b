/*
 * Hosts the cleaning module's navigation bar. On navigation it creates the CleanModuleParameter
 * that the module's pages share, and on command load it opens the home page inside the
 * Clean_MainView region. Back and Home are handed to that shared parameter.
 */
using Module.Base.ViewModel.CommonControl;
using Prism.Regions;
using Project.Enums.Control;
using Core.Tracing.Enum;
using Module.Clean.Model;

namespace Module.Clean
{
    public class MainViewModel : NavigationBarViewModel
    {
        protected override void OnCommandLoaded()
        {
            base.OnCommandLoaded();
            // Attaches the shared parameter to the navigation, so the home page can read it once
            // it is shown.
            AddNavigateParameter(NavigationParameter.ModuleParameter, ModuleParameter);
            RequestNavigate("Clean_MainView", NavigationName.CleanHomeView);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            ModuleParameter = new CleanModuleParameter
            {
                NavigationBarVM = this,
                TrackingEventCategory = EventCategory.Clean,
            };
            ModuleParameter.Feature = "35-007";
            IsShowHomeButton = true;
            IsHomeButtonEnabled = true;
            IsShowBackButton = false;
            TitleKey = "ModuleEntry_Clean_Title";
        }

        protected override void OnCommandBack()
        {
            // Back does not navigate here; it calls the parameter's OnGoBackEvent instead.
            ModuleParameter.OnGoBackEvent();
        }

        protected override void OnCommandHome()
        {
            // Home goes ahead only when OnRequestCanGoHomeEvent returns true; a false result keeps
            // the user inside the module.
            if (ModuleParameter.OnRequestCanGoHomeEvent())
            {
                base.OnCommandHome();
            }
        }

    }

}
