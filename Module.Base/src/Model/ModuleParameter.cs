using Module.Base.Model.Parameter;
using Prism.Mvvm;

namespace Module.Base.Model
{
    /// <summary>
    /// The state the pages of an iOS module share (NavigationParameter.ModuleParameter), with its navigation bar.
    /// </summary>
    public class ModuleParameter : ModuleParameterBase
    {
        public NavigationBarProperty NavigationBarProperty { get; } = new NavigationBarProperty();
    }

    /// <summary>What the navigation bar shows and allows on the page on show.</summary>
    public class NavigationBarProperty : BindableBase
    {
        private string _title;
        private bool _isShowBackButton, _isShowHomeButton, _isBackButtonEnabled = true, _isHomeButtonEnabled = true;

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public bool IsShowBackButton { get => _isShowBackButton; set => SetProperty(ref _isShowBackButton, value); }
        public bool IsShowHomeButton { get => _isShowHomeButton; set => SetProperty(ref _isShowHomeButton, value); }
        public bool IsBackButtonEnabled { get => _isBackButtonEnabled; set => SetProperty(ref _isBackButtonEnabled, value); }
        public bool IsHomeButtonEnabled { get => _isHomeButtonEnabled; set => SetProperty(ref _isHomeButtonEnabled, value); }
    }
}
