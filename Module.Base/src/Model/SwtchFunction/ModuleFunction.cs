/*
 * Bindable function button. Its text comes from a resource key and is reloaded on every
 * LanguageChanged event. Its enabled state follows FunctionButtonEnabledChanged<bool>, except
 * while the button is selected. Both subscriptions are made in the constructor, which then loads
 * the text once so Text has a value before any language change.
 */
using CommonServiceLocator;
using Prism.Events;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Project.Events.Language;
using System;
using System.Windows.Media;

namespace Module.Base.Model.SwtchFunction
{
    public class ModuleFunction : ModelBase
    {
        public NavigationName ModuleType { get; private set; }
        private ImageSource imageNormal;
        public ImageSource ImageNormal { get => imageNormal; set { SetProperty(ref imageNormal, value); } }
        private ImageSource imageHover;
        public ImageSource ImageHover { get => imageHover; set { SetProperty(ref imageHover, value); } }
        private ImageSource imageDisabled;
        public ImageSource ImageDisabled { get => imageDisabled; set { SetProperty(ref imageDisabled, value); } }
        private string _textKey;
        private string text;
        public string Text { get => text; private set { SetProperty(ref text, value); } }
        private bool isEnabled = true;
        public bool IsEnabled { get => isEnabled; set { SetProperty(ref isEnabled, value); } }
        public ModuleFunction(string textKey, NavigationName moduleType)
        {
            _textKey = textKey;
            ModuleType = moduleType;
            // ModelBase's constructor subscribes its own empty virtual OnLanguageChanged, not the
            // private method below. This subscription is the one that refreshes Text.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<LanguageChanged>().Subscribe(OnLanguageChanged);
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<FunctionButtonEnabledChanged<bool>>().Subscribe(OnSelectionChanged);
            OnLanguageChanged();
        }

        private void OnSelectionChanged(bool obj)
        {
            // A selected button keeps its current IsEnabled. For example, a false event leaves an
            // enabled selected button enabled.
            if (IsSelected) return;
            IsEnabled = obj;
        }

        private void OnLanguageChanged()
        {
            Text = Resource.Utilities.ResourceManager.GetResourceValue(_textKey);
        }
    }
}
