using System.Collections.Generic;
using System.Windows.Media;
using Module.Base.Model;
using Module.Base.ViewModel.Module;
using Prism.Commands;
using Prism.Regions;

namespace Module.Base.ViewModel.Common.Inherit
{
    /// <summary>
    /// A module's introduction page: title, description lines, picture and the button that starts the module's work,
    /// each taken from the resources under the keys the page names.
    /// </summary>
    public abstract class ModuleDescriptionViewModelBase<T> : NavigationBase<T> where T : ModuleParameter
    {
        private string _title, _node, _buttonText;
        private ImageSource _functionImage;
        private List<DescriptionNodeModel> _descriptionNodes;

        protected ModuleDescriptionViewModelBase()
        {
            NextCommand = new DelegateCommand(OnClickNext);
        }

        protected virtual string TitleKey => "";
        protected virtual string NodeKey => "";
        protected virtual string ButtonTextKey => "";
        protected virtual string FunctionImageKey => "";

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Node { get => _node; set => SetProperty(ref _node, value); }
        public string ButtonText { get => _buttonText; set => SetProperty(ref _buttonText, value); }
        public ImageSource FunctionImage { get => _functionImage; set => SetProperty(ref _functionImage, value); }
        public List<DescriptionNodeModel> DescriptionNodes { get => _descriptionNodes; set => SetProperty(ref _descriptionNodes, value); }
        public DelegateCommand NextCommand { get; }

        protected virtual List<DescriptionNodeModel> CreateDescriptionNodes() => new List<DescriptionNodeModel>();

        protected abstract void OnClickNext();

        protected override void OnEnterView(NavigationContext navigationContext)
        {
            base.OnEnterView(navigationContext);
            Title = GetResourceStringValue(TitleKey);
            Node = GetResourceStringValue(NodeKey);
            ButtonText = GetResourceStringValue(ButtonTextKey);
            FunctionImage = string.IsNullOrEmpty(FunctionImageKey) ? null : GetResourceImageValue(FunctionImageKey);
            var nodes = CreateDescriptionNodes();
            nodes.ForEach(n => n.Text = GetResourceStringValue(n.Key));
            DescriptionNodes = nodes;
            // The devices already attached are connected now, so the next click finds the current one.
            Service.iOSSupport.DeviceManager.Instance().Start();
        }
    }
}
