using Module.Base.ViewModel.Module;
using Module.Recover.Model;
using Prism.Regions;

namespace Module.Recover.ViewModel.Analysis.Deep.Root
{
    /// <summary>
    /// Base of the deep recovery root check pages (checking, not rooted, rooting, failed): each reads the
    /// recover parameter that the flow hands on.
    /// </summary>
    abstract class DRRootProcessViewModelBase : ModuleBase
    {
        protected RecoverModuleParameter _recoverModuleParameter;

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            _recoverModuleParameter = (RecoverModuleParameter)ModuleParameter;
        }
    }
}
