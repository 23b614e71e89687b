using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Project.Enums.Data;

namespace Module.Base.Model.DataDisplayed
{
    /// <summary>
    /// One node of the displayed data tree: a category, a group or an item. A node that stands as
    /// a child (IsAsChildren) counts as one item; a group counts the items below it. While a
    /// search or filter narrows Child, the full list is kept in _cacheChild.
    /// </summary>
    public class DataItemBase : ModelBase
    {
        private bool isDeleted;
        private bool isCheckEnabled = true;
        private Action<DataItemBase> checkedChanged;

        protected internal List<DataItemBase> _cacheChild;

        public DataCategory ItemType { get; set; }

        /// <summary>
        /// The record this node shows, handed on when the node is selected for export.
        /// </summary>
        public object OriginalData { get; set; }

        public bool IsDeleted
        {
            get => isDeleted;
            set => SetProperty(ref isDeleted, value);
        }

        public bool IsCheckEnabled
        {
            get => isCheckEnabled;
            set => SetProperty(ref isCheckEnabled, value);
        }

        public bool IsAsChildren { get; set; } = true;

        public DataItemBase Parent { get; set; }

        public ObservableCollection<DataItemBase> Child { get; } = new ObservableCollection<DataItemBase>();

        public string SearchText { get; private set; }

        public int LastListMode { get; private set; }

        public bool IsCanLoadThumbnail { get; set; } = true;

        public bool IsLoadingThumbnail { get; set; }

        public bool IsThumbnailLoaded { get; set; }

        /// <summary>
        /// Every child, also those that a search or filter hides.
        /// </summary>
        protected IEnumerable<DataItemBase> AllChild => (IEnumerable<DataItemBase>)_cacheChild ?? Child;

        public int GetTotalCount()
        {
            return IsAsChildren ? 1 : AllChild.Sum(p => p.GetTotalCount());
        }

        public int GetCheckedCount()
        {
            if (IsAsChildren)
                return IsChecked == true ? 1 : 0;
            return AllChild.Sum(p => p.GetCheckedCount());
        }

        /// <summary>
        /// Checked items below this node; with isDeleted only the deleted ones among them.
        /// </summary>
        public int GetCheckedCount(bool isDeleted)
        {
            return isDeleted ? GetDeletedCount(true) : GetCheckedCount();
        }

        /// <summary>
        /// Deleted items below this node; with isChecked only those that are also checked.
        /// </summary>
        public int GetDeletedCount(bool isChecked = false)
        {
            if (IsAsChildren)
                return IsDeleted && (!isChecked || IsChecked == true) ? 1 : 0;
            return AllChild.Sum(p => p.GetDeletedCount(isChecked));
        }

        public virtual bool IsMatchSearch(string searchText)
        {
            return false;
        }

        /// <summary>
        /// Narrows Child to what matches; an empty text shows every child again.
        /// </summary>
        public void SearchData(string searchText)
        {
            ShowAllData();
            SearchText = searchText;
            if (string.IsNullOrEmpty(searchText))
                return;
            _cacheChild = Child.ToList();
            Child.Clear();
            OnSearchData(searchText);
        }

        protected virtual void OnSearchData(string searchText)
        {
        }

        /// <summary>
        /// Mode 0 shows every child, 1 the existing ones, 2 the deleted ones.
        /// </summary>
        public void FilterData(int mode)
        {
            ShowAllData();
            LastListMode = mode;
            if (mode == 0)
                return;
            _cacheChild = Child.ToList();
            Child.Clear();
            foreach (var item in _cacheChild)
            {
                if (item.IsAsChildren)
                {
                    if (item.IsDeleted == (mode == 2))
                        Child.Add(item);
                    continue;
                }
                item.FilterData(mode);
                if (item.Child.Count > 0)
                    Child.Add(item);
            }
        }

        public void ShowAllData()
        {
            SearchText = "";
            if (_cacheChild != null)
            {
                Child.Clear();
                foreach (var item in _cacheChild)
                    Child.Add(item);
                _cacheChild = null;
            }
            foreach (var item in Child)
                item.ShowAllData();
        }

        public virtual List<object> GetSelectedItem(bool isDeleted = false)
        {
            var result = new List<object>();
            foreach (var item in AllChild)
                result.AddRange(item.GetSelectedItem(isDeleted));
            return result;
        }

        /// <summary>
        /// Hooks the check propagation on this node and every node below it: a check given to a
        /// node passes down to its children and up to its parents.
        /// </summary>
        public void RegistCheckChangedEvent()
        {
            CheckChangedEvent -= OnCheckChanged;
            CheckChangedEvent += OnCheckChanged;
            foreach (var item in AllChild)
                item.RegistCheckChangedEvent();
        }

        public void UnregistCheckChangedEvent()
        {
            CheckChangedEvent -= OnCheckChanged;
            foreach (var item in AllChild)
                item.UnregistCheckChangedEvent();
        }

        /// <summary>
        /// The action is called with this node whenever its check state changes, also when a
        /// change below it changes it.
        /// </summary>
        public void RegistCheckedChangedEvent(Action<DataItemBase> action)
        {
            checkedChanged -= action;
            checkedChanged += action;
            CheckChangedEvent -= OnOwnCheckChanged;
            CheckChangedEvent += OnOwnCheckChanged;
        }

        public void UnregistCheckedChangedEvent(Action<DataItemBase> action)
        {
            checkedChanged -= action;
            if (checkedChanged == null)
                CheckChangedEvent -= OnOwnCheckChanged;
        }

        private void OnOwnCheckChanged(SelectionChagedArg arg)
        {
            checkedChanged?.Invoke(this);
        }

        private void OnCheckChanged(SelectionChagedArg arg)
        {
            if (arg.IsChangeChild)
            {
                foreach (var item in AllChild)
                {
                    if (item.IsCheckEnabled)
                        item.SetChecked(IsChecked, true, true, false);
                }
            }
            if (arg.IsChangeParent)
                Parent?.RefreshCheckedFromChild();
        }

        /// <summary>
        /// A parent is checked when all its checkable children are, unchecked when none is, and
        /// partly checked (null) otherwise.
        /// </summary>
        private void RefreshCheckedFromChild()
        {
            var states = AllChild.Where(p => p.IsCheckEnabled).Select(p => p.IsChecked).Distinct().ToList();
            bool? state = states.Count == 1 ? states[0] : states.Count == 0 ? IsChecked : null;
            if (state != IsChecked)
            {
                SetChecked(state);
                checkedChanged?.Invoke(this);
            }
            Parent?.RefreshCheckedFromChild();
        }
    }
}
