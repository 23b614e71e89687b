using Module.PasswordManager.Model;
using Project.Structure.SEnum;
using NavigationName = Project.Enums.Control.NavigationName;
using NavigationParameter = Project.Enums.Control.NavigationParameter;

namespace Module.PasswordManager.ViewModel
{
    /// <summary>The password manager's frame: a new module parameter on each load, then the introduction.</summary>
    public class MainViewModel : Base.ViewModel.Module.NavigationBase<ParameterPasswordManager>
    {
        protected override void OnLoaded()
        {
            ModuleParameter = new ParameterPasswordManager();
            AddNavigateParameter(NavigationParameter.ModuleParameter, ModuleParameter);
            RequestNavigate(RegionName.PasswordManager, NavigationName.PasswordManagerIntroduction, NavigationAnimationType.None);
        }
    }
}
