using Prism.Mvvm;

namespace Module.Base.ViewModel.Common.Inherit
{
    /// <summary>One line of a module's description: its resource key and the text shown for it.</summary>
    public class DescriptionNodeModel : BindableBase
    {
        private string _text;

        public DescriptionNodeModel(string key)
        {
            Key = key;
        }

        public string Key { get; }

        public string Text { get => _text; set => SetProperty(ref _text, value); }
    }
}
