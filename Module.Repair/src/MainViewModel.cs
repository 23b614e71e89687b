/*
 * Hosts the repair module's navigation bar and shell. It builds a RepairModuleParameter that holds
 * a reference back to this bar, so later pages can toggle its back and home buttons. It hands that
 * parameter to the home page it loads into the Repair_MainView region. Back is delegated to the
 * parameter's go-back event, and home proceeds only when the parameter's can-go-home request
 * returns true.
 */
using Module.Base.ViewModel.CommonControl;
using Prism.Regions;
using System;
using Project.Enums.Control;
using Module.Base.Model.Parameter;
using Module.Repair.Model;

namespace Module.Repair
{
    public class MainViewModel : NavigationBarViewModel
    {
        protected override void OnCommandLoaded()
        {
            base.OnCommandLoaded();
            // The parameter is added before RequestNavigate so that it travels with the navigation
            // to the home page.
            this.AddNavigateParameter(NavigationParameter.ModuleParameter, this.ModuleParameter);
            this.RequestNavigate(RegionNames.Repair_MainView, NavigationName.Repair_Home);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            RepairModuleParameter repairModuleParameter = new RepairModuleParameter();
            repairModuleParameter.NavigationBarVM = this;
            repairModuleParameter.TrackingEventCategory = Core.Tracing.Enum.EventCategory.Module_Repair;
            this.ModuleParameter = repairModuleParameter;
            this.ModuleParameter.Feature = "35-002";
            this.IsShowHomeButton = true;
            this.IsHomeButtonEnabled = true;
            this.IsShowBackButton = false;
            this.TitleKey = "ModuleEntry_Repair_Title";
        }

        protected override void OnCommandBack()
        {
            this.ModuleParameter.OnGoBackEvent();
        }

        protected override void OnCommandHome()
        {
            // A false answer leaves the user on the current page.
            if(this.ModuleParameter.OnRequestCanGoHomeEvent())
            {
                base.OnCommandHome();
            }
        }
    }
}
