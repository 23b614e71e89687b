/*
 * Base for bindable items that carry a selected flag and a tri-state check flag. Each flag raises
 * a Changing event before the stored value changes and a Changed event after it. Both events carry
 * a SelectionChagedArg built from the item and two direction flags. SetSelected and SetChecked
 * change a flag with events off by default and both direction flags lowered, then set all three
 * back to true. Plain property sets from bindings therefore fire events with both directions on.
 * Each instance subscribes OnLanguageChanged through the service locator at construction, so the
 * locator must already be configured.
 */
using CommonServiceLocator;
using Prism.Events;
using Prism.Mvvm;
using Project.Events.Language;
using System;

namespace Module.Base.Model
{
    public abstract class ModelBase : BindableBase
    {
        /// <summary>
        /// 当选中状态改变后，给该事件传入的参数
        /// </summary>
        public event Action<SelectionChagedArg> SelectionChangingEvent;
        public event Action<SelectionChagedArg> SelectionChangedEvent;
        public event Action<SelectionChagedArg> CheckChangingEvent;
        public event Action<SelectionChagedArg> CheckChangedEvent;
        private bool isSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // An equal value returns early, so neither the events nor PropertyChanged fire
                // when nothing changes.
                if (value == isSelected)
                    return;
                // Changing handlers still see the old value, because GetArg passes this before
                // SetProperty stores the new one.
                if (IsCanActivatingEvent)
                    SelectionChangingEvent?.Invoke(GetArg());
                SetProperty(ref isSelected, value);
                if (IsCanActivatingEvent)
                    SelectionChangedEvent?.Invoke(GetArg());
            }
        }

        /// <summary>
        /// 是否能调用事件
        /// </summary>
        protected bool IsCanActivatingEvent { get; set; } = true;

        /// <summary>
        /// These flags are copied into every SelectionChagedArg. They are true except during a
        /// SetSelected or SetChecked call.
        /// </summary>
        bool _isChangeChild = true;
        bool _isChangeParent = true;
        private bool? isChecked = false;
        /// <summary>
        /// 是否勾选
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Null counts as a distinct value here, so going from false to null is a change
                // and fires both events.
                if (value == isChecked)
                    return;
                if (IsCanActivatingEvent)
                    CheckChangingEvent?.Invoke(GetArg());
                SetProperty(ref isChecked, value);
                if (IsCanActivatingEvent)
                    CheckChangedEvent?.Invoke(GetArg());
            }
        }

        public ModelBase()
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<LanguageChanged>().Subscribe(OnLanguageChanged);
        }

        /// <summary>
        /// 语言改变时触发，主要是绑定界面上语言使用
        /// </summary>
        public virtual void OnLanguageChanged()
        {
        }

        private SelectionChagedArg GetArg()
        {
            return new SelectionChagedArg { Data = this, IsChangeChild = _isChangeChild, IsChangeParent = _isChangeParent };
        }
        /// <summary>
        /// 设置IsSelected属性
        /// </summary>
        /// <param name="isSelected"> 是否选中 </param>
        /// <param name="isPublishEvent"> 是否发布状态改变事件 </param>
        public void SetSelected(bool isSelected, bool isPublishEvent = false, bool isChangeChild = false, bool isChangeParent = false)
        {
            // The three fields are set before the property assignment so that GetArg reads them.
            // For example, SetSelected(true, true, true, false) fires both events with
            // IsChangeChild true and IsChangeParent false. SetSelected(true) with the defaults
            // changes the value silently.
            IsCanActivatingEvent = isPublishEvent;
            _isChangeChild = isChangeChild;
            _isChangeParent = isChangeParent;
            IsSelected = isSelected;
            IsCanActivatingEvent = true;
            _isChangeChild = true;
            _isChangeParent = true;
        }
        /// <summary>
        /// 设置IsChecked属性
        /// </summary>
        /// <param name="isChecked"> 是否选中 </param>
        /// <param name="isPublishEvent"> 是否发布状态改变事件 </param>
        public void SetChecked(bool? isChecked, bool isPublishEvent = false, bool isChangeChild = false, bool isChangeParent = false)
        {
            IsCanActivatingEvent = isPublishEvent;
            _isChangeParent = isChangeParent;
            _isChangeChild = isChangeChild;
            IsChecked = isChecked;
            IsCanActivatingEvent = true;
            _isChangeChild = true;
            _isChangeParent = true;
        }
    }

    /// <summary>
    /// Event payload: the item whose flag changed, and whether the change should spread to children
    /// and to parents. The flags are only passed along here, not acted on.
    /// </summary>
    public class SelectionChagedArg
    {
        public ModelBase Data { get; set; }
        public bool IsHandled { get; set; }
        public bool IsChangeChild { get; set; }
        public bool IsChangeParent { get; set; }
    }
}
