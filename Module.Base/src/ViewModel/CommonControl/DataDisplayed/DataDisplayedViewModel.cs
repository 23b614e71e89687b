/*
 * Abstract base view model for a screen that lists data in checkable categories, with search,
 * filtering and thumbnails loaded in the background. A subclass calls ResetProperty, fills
 * CategoryItems, then calls LoadDataFinished, which computes counts, hooks category events on the
 * main thread and selects a category. OnSelectCategoryChanged then navigates the display region to
 * that category's view, rebuilds DataItems through the ListDataMode setter and queues the first
 * thumbnails. Every check change goes back through SetSelectionTip, which recounts all categories,
 * rebuilds the clickable tip and enables the export commands. Thumbnail loading shares a stack and
 * two flags between the UI thread and one worker loop, and navigating away sets the stop flag.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Events.FunctionButton;
using Module.Base.Model;
using Module.Base.Model.DataDisplayed;
using Module.Base.ViewModel.Module;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utilities.Config;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.ThreadOperation;
using Utilities.WPF.UI;
using Project.Enums.Data;

namespace Module.Base.ViewModel.CommonControl.DataDisplayed
{
    /// <summary>
    /// Subclasses implement the three export handlers and OnNavigatedToNew, and may override
    /// OnLoadAttachment to load a thumbnail; OnNavigatedTo is sealed so its setup always runs
    /// before the subclass hook.
    /// </summary>
    public abstract class DataDisplayedViewModel : ModuleBase
    {
        private String dataDisplayedRegionName;
        /// <summary>
        /// 110 is only the starting size; OnSelectCategoryChanged sets both sizes to 110 for audio
        /// and to 120 for every other category.
        /// </summary>
        private double itemWidth = 110;
        private double itemHeight = 110;
        private DataCategoryBase categoryRoot;
        private DataCategoryBase selectedCategory;
        private DataItemBase selectedItem;
        private bool isShowToDevice;
        private bool isShowToPC = true;
        private bool isShowToTrash;
        private bool isToDeviceEnabled = false;
        private bool isToPCEnabled = false;
        private bool isToTrashEnabled = false;
        private bool isLoadingData;
        /// <summary>
        /// Starts true and becomes false only when SetDataItems or OnSelectCategoryChanged finds a
        /// selected category with no children.
        /// </summary>
        private bool isHasData = true;
        private String loadingTip;
        private TextBlock selectionTip;
        private String searchText;
        private bool _isShowGridView = true;
        private bool _showSwitchListViewBtn = false;
        private bool isShowSearch;
        /// <summary>
        /// Mode 0 is the value a search resets to, written straight to this field so that
        /// OnFilterData does not run.
        /// </summary>
        private int listDataMode = 0;
        private bool isShowFilterData;
        /// <summary>
        /// The three counts below describe only the selected category and are filled by
        /// GetCurrentDataCount.
        /// </summary>
        private Double totalCount;
        private Double normalCount;
        private Double deletedCount;

        /// <summary>
        /// The selected counts cover all categories and are filled at the end of SetSelectionTip,
        /// with normal = selected minus deleted-selected.
        /// </summary>
        protected Double SelectedNormalCount { get; private set; }

        protected Double SelectedDeletedCount { get; private set; }

        protected Double SelectedTotalCount { get; private set; }
        /// <summary>
        /// The root category lives as long as the view model; ResetProperty only clears its
        /// children, so the check handler attached here stays valid across reloads.
        /// </summary>
        public DataDisplayedViewModel()
        {
            WaitLoadThumbnailList = new ConcurrentStack<DataItemBase>();
            CategoryRoot = new DataCategoryBase(DataCategory.视图上下文, false);
            CategoryItems = new ObservableCollection<DataCategoryBase>();
            DataItems = new ObservableCollection<DataItemBase>();

            CommandToPC = new DelegateCommand(OnCommandToPC);
            CommandToTrash = new DelegateCommand(OnCommandToTrash);
            CommandToDevice = new DelegateCommand(OnCommandToDevice);
            ItemsClickCommand = new DelegateCommand<object>(OnItemsClickCommand);
            ScrollChangedEvent = new DelegateCommand<object>(OnScrollChangedEvent);

            SearchTextChangedEvent = new DelegateCommand<object>(OnSearchTextChangedEvent);
            CategoryRoot.CheckChangedEvent += CategoryRoot_CheckChangedEvent;
        }

        /// <summary>
        /// Pushes the root's checked state down to each child whose checkbox is enabled, so
        /// categories with no items stay unchecked, then refreshes the tip so counts and button
        /// states follow.
        /// </summary>
        private void CategoryRoot_CheckChangedEvent(SelectionChagedArg obj)
        {
            foreach (var item in ((DataItemBase)obj.Data).Child)
            {
                if (item.IsCheckEnabled == true)
                {
                    item.SetChecked(obj.Data.IsChecked, true, true, false);
                }
            }

            SetSelectionTip();
        }

        public virtual void OnItemsClickCommand(object obj)
        {
            ExportType = obj.ToString();
        }

        public double ItemWidth { get => itemWidth; set => SetProperty(ref itemWidth, value); }
        public double ItemHeight { get => itemHeight; set => SetProperty(ref itemHeight, value); }
        public String ExportType { get; set; }
        public String DataDisplayedRegionName { get => dataDisplayedRegionName; set => SetProperty(ref dataDisplayedRegionName, value); }
        public DataCategoryBase CategoryRoot { get => categoryRoot; set => SetProperty(ref categoryRoot, value); }
        public DataCategoryBase SelectedCategory { get => selectedCategory; set => SetProperty(ref selectedCategory, value); }
        public DataItemBase SelectedItem { get => selectedItem; set => SetProperty(ref selectedItem, value); }
        public ObservableCollection<DataItemBase> DataItems { get; private set; }
        public ObservableCollection<DataCategoryBase> CategoryItems { get; private set; }
        public bool IsShowToDevice { get => isShowToDevice; set => SetProperty(ref isShowToDevice, value); }
        public bool IsShowToPC { get => isShowToPC; set => SetProperty(ref isShowToPC, value); }
        public bool IsShowToTrash { get => isShowToTrash; set => SetProperty(ref isShowToTrash, value); }
        public bool IsToDeviceEnabled { get => isToDeviceEnabled; set => SetProperty(ref isToDeviceEnabled, value); }
        public bool IsToPCEnabled { get => isToPCEnabled; set => SetProperty(ref isToPCEnabled, value); }
        public bool IsToTrashEnabled { get => isToTrashEnabled; set => SetProperty(ref isToTrashEnabled, value); }
        public bool IsLoadingData { get => isLoadingData; set => SetProperty(ref isLoadingData, value); }
        public bool IsHasData { get => isHasData; set => SetProperty(ref isHasData, value); }
        public string LoadingTip { get => loadingTip; set => SetProperty(ref loadingTip, value); }
        public TextBlock SelectionTip { get => selectionTip; set => SetProperty(ref selectionTip, value); }
        public String SearchText { get => searchText; set => SetProperty(ref searchText, value); }
        public bool IsShowGridView { get => _isShowGridView; set => SetProperty(ref _isShowGridView, value); }
        public bool ShowSwitchListViewBtn { get => _showSwitchListViewBtn; set => SetProperty(ref _showSwitchListViewBtn, value); }
        public bool IsShowSearch { get => isShowSearch; set => SetProperty(ref isShowSearch, value); }
        /// <summary>
        /// SetProperty's result is ignored, so assigning any value, even the current one, always
        /// reapplies the filter and rebuilds DataItems.
        /// </summary>
        public Int32 ListDataMode
        {
            get { return listDataMode; }
            set
            {
                SetProperty(ref listDataMode, value);
                OnFilterData(value);
            }
        }
        public bool IsShowFilterData { get => isShowFilterData; set => SetProperty(ref isShowFilterData, value); }
        public Double TotalCount { get => totalCount; set => SetProperty(ref totalCount, value); }
        public Double NormalCount { get => normalCount; set => SetProperty(ref normalCount, value); }
        public Double DeletedCount { get => deletedCount; set => SetProperty(ref deletedCount, value); }
        public DelegateCommand CommandToPC { get; set; }
        public DelegateCommand CommandToDevice { get; set; }
        public DelegateCommand CommandToTrash { get; set; }
        public DelegateCommand<object> ItemsClickCommand { get; set; }
        public DelegateCommand<object> SearchTextChangedEvent { get; set; }
        public DelegateCommand<object> ScrollChangedEvent { get; set; }
        public DelegateCommand<object> CommandDoubleClick { get; set; }

        public abstract void OnCommandToPC();
        public abstract void OnCommandToTrash();
        public abstract void OnCommandToDevice();

        public event Action DataItemsChangedEvent;
        /// <summary>
        /// Setting the stop flag makes the worker loop clear its pending stack at its next pop;
        /// tasks already handed to the semaphore still finish.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _isStopLoadThunbnial = true;

            base.OnNavigatedFrom(navigationContext);
        }
        /// <summary>
        /// Function buttons are disabled on every arrival. When the navigation is into the display
        /// region itself, which this class targets in OnSelectCategoryChanged, it returns early, so
        /// OnNavigatedToNew runs only for navigation to the screen itself.
        /// </summary>
        public sealed override void OnNavigatedTo(NavigationContext navigationContext)
        {
            _isStopLoadThunbnial = false;

            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);
            base.OnNavigatedTo(navigationContext);
            if (navigationContext.NavigationService.Region.Name == dataDisplayedRegionName)
            {
                return;
            }
            OnNavigatedToNew(navigationContext);
        }
        public abstract void OnNavigatedToNew(NavigationContext navigationContext);

        /// <summary>
        /// Events are removed first because clearing CategoryItems afterwards would leave no way to
        /// reach the old categories and unhook them; IsLoadingData stays true until
        /// LoadDataFinished.
        /// </summary>
        protected virtual void ResetProperty()
        {
            UnregistCategorySelectionChangeEvent();
            IsLoadingData = true;
            SelectedCategory = null;
            SelectedItem = null;
            SelectionTip = null;
            IsToPCEnabled = false;
            IsToDeviceEnabled = false;
            CategoryRoot.IsCheckEnabled = false;
            CategoryRoot.IsChecked = false;
            CategoryRoot.Child.Clear();
            DataItems.Clear();
            CategoryItems.Clear();
            SearchText = "";
        }
        /// <summary>
        /// Each category's ItemCount is the sum of its children's totals, and its checkbox is
        /// enabled only when that sum is above zero; e.g. counts 0 and 5 leave the first disabled,
        /// the second enabled and the root enabled. An already-selected category is re-applied,
        /// otherwise the first category is selected.
        /// </summary>
        protected void LoadDataFinished()
        {
            // Handler registration is posted to the main thread, so it may run after the loop
            // below on the calling thread.
            FunctionInvoke.InvokeByMainThread(() =>
            {
                RegistCategorySelectionChangeEvent();
            });
            foreach (var item in CategoryItems)
            {
                item.IsLoadingData = false;
                item.ItemCount = item.Child.Sum((p) => p.GetTotalCount());
                item.IsCheckEnabled = item.ItemCount > 0;
            }

            CategoryRoot.IsCheckEnabled = CategoryItems.FirstOrDefault(p => p.IsCheckEnabled) != null;

            var defaultCategory = CategoryItems.FirstOrDefault((p) => p.IsSelected == true);
            if (defaultCategory != null)
            {
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    OnSelectCategoryChanged(defaultCategory);
                });
            }
            else if (CategoryItems.Any())
            {
                // Only IsSelected is set here; the category's contents are shown through
                // Category_SelectionChangedEvent once handlers are attached.
                CategoryItems.First().IsSelected = true;
                IsShowSearch = CategoryItems.First().ItemCount > 0;
            }

            FunctionInvoke.InvokeByMainThread(() =>
            {
                SetSelectionTip();
            });
            IsLoadingData = false;
        }


        /// <summary>
        /// With virtualization the panel only holds containers that have been created, so a wheel
        /// scroll queues thumbnails for the items around the visible area that are neither loading
        /// nor loaded.
        /// </summary>
        private void OnScrollChangedEvent(object obj)
        {
            MouseWheelEventArgs arg = obj as MouseWheelEventArgs;
            if (arg != null)
            {
                ListView list = arg.Source as ListView;
                if (list != null)
                {
                    VirtualizingPanel panel = list.FindVisualChild<VirtualizingPanel>();
                    List<DataItemBase> items = new List<DataItemBase>();
                    if (panel != null)
                    {
                        foreach (var item in panel.Children)
                        {
                            ListViewItem listItem = item as ListViewItem;
                            if (listItem != null)
                            {
                                DataItemBase data = listItem.DataContext as DataItemBase;
                                if (data != null)
                                {
                                    if (data.IsLoadingThumbnail == false && data.IsThumbnailLoaded == false)
                                    {
                                        items.Add(data);
                                    }
                                }
                            }
                        }
                        LoadThumbnail(items);

                    }
                }
            }
        }
        /// <summary>
        /// Concurrent because the UI thread pushes while the worker thread pops; popping is
        /// last-in-first-out, so the last item in a request is loaded first.
        /// </summary>
        private ConcurrentStack<DataItemBase> WaitLoadThumbnailList;
        /// <summary>
        /// Allows only one worker loop at a time: set on the UI thread before it starts and cleared
        /// by the worker when it ends.
        /// </summary>
        private bool isLoadingThumbnial;
        protected bool _isStopLoadThunbnial;
        /// <summary>
        /// An empty request leaves the pending stack alone. Any other request replaces what is
        /// pending, so only the latest visible items wait while already dispatched tasks carry on;
        /// a running worker picks up the new pushes, otherwise a new one starts.
        /// </summary>
        private void LoadThumbnail(List<DataItemBase> list)
        {
            if (list.Count == 0)
            {
                return;
            }

            WaitLoadThumbnailList.Clear();
            GC.Collect();
            list.ForEach((p) =>
            {
                WaitLoadThumbnailList.Push(p);
            });



            if (isLoadingThumbnial == false)
            {
                isLoadingThumbnial = true;

                FunctionInvoke.InvokeByThread(() =>
                {
                    DataItemBase data = null;
                    SemaphoreTool tool;
                    // The category is read once when the worker starts, so its semaphore setting,
                    // (0,1) for WhatsApp photo and video and (0,4) for the rest, applies to the
                    // whole run.
                    switch (selectedCategory.CategoryType)
                    {
                        case DataCategory.WhatsApp_Data_Photo:
                        case DataCategory.WhatsApp_Data_Video:
                            tool = new SemaphoreTool(0,1);
                            break;
                        default:
                            tool = new SemaphoreTool(0, 4);
                            break;
                    }
                    // The outer loop drains the stack, then polls every 500 ms while tasks are
                    // running and nothing new has arrived, and repeats until the stack is empty
                    // and all tasks have finished.
                    do
                    {
                    while (WaitLoadThumbnailList.TryPop(out data))
                    {
                        // After a stop the remaining items are dropped, but the outer loop still
                        // waits for dispatched tasks before it exits.
                        if (_isStopLoadThunbnial)
                        {
                            WaitLoadThumbnailList.Clear();
                            break;
                        }

                        if (data.IsCanLoadThumbnail == true)
                        {
                            if (data.IsThumbnailLoaded == false)
                            {
                                // Marked before dispatch so scroll and auto-load requests skip it
                                // while it waits for a semaphore slot.
                                data.IsLoadingThumbnail = true;
                                // The flags are checked again inside the task because the same
                                // item can be queued by two requests and loaded by the first
                                // before the second runs.
                                tool.InvokeByTask((pa) =>
                                {
                                    DataItemBase td = (DataItemBase)pa;
                                    if (td.IsCanLoadThumbnail == false)
                                    {
                                        return;
                                    }
                                    if (td.IsThumbnailLoaded == true)
                                    {
                                        return;
                                    }

                                    // A failing load is logged and IsThumbnailLoaded stays false,
                                    // so a later scroll can queue the item again;
                                    // IsLoadingThumbnail is reset in both cases.
                                    try
                                    {
                                        OnLoadAttachment(td);
                                        td.IsThumbnailLoaded = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteWarning("load thumbnial exception: " + ex.Message);
                                    }
                                    td.IsLoadingThumbnail = false;
                                }, data);
                            }
                        }
                    }

                    while (tool.IsAllFinished == false && WaitLoadThumbnailList.IsEmpty)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    } while (WaitLoadThumbnailList.IsEmpty == false || tool.IsAllFinished == false);

                    isLoadingThumbnial = false;
                }, "LoadThumbnial");
            }
        }
        /// <summary>
        /// Runs on worker task threads. The base version does nothing, so items are still marked as
        /// loaded without an attachment.
        /// </summary>
        protected virtual void OnLoadAttachment(DataItemBase data)
        {
        }

        /// <summary>
        /// Unhooks before hooking so repeated calls attach each handler once; the whole step runs
        /// on the main thread.
        /// </summary>
        protected void RegistCategorySelectionChangeEvent()
        {
            FunctionInvoke.InvokeByMainThread(() =>
            {
                UnregistCategorySelectionChangeEvent();
                foreach (var item in CategoryItems)
                {
                    item.SelectionChangedEvent += Category_SelectionChangedEvent;
                    item.RegistCheckChangedEvent();
                    item.RegistCheckedChangedEvent(Item_CheckBoxClickedEvent);
                }
            });
        }
        /// <summary>
        /// Runs on the calling thread; removing a handler that was never added does nothing, so
        /// this is harmless before any registration.
        /// </summary>
        protected void UnregistCategorySelectionChangeEvent()
        {
            foreach (var item in CategoryItems)
            {
                item.SelectionChangedEvent -= Category_SelectionChangedEvent;
                item.UnregistCheckChangedEvent();
                item.UnregistCheckedChangedEvent(Item_CheckBoxClickedEvent);
            }
        }
        /// <summary>
        /// A checkbox click on any item in any category recomputes totals, tip text and the export
        /// button states.
        /// </summary>
        private void Item_CheckBoxClickedEvent(DataItemBase obj)
        {
            SetSelectionTip();
        }
        /// <summary>
        /// Selection events fire for both the old and the new category, so only the newly selected
        /// one is handled.
        /// </summary>
        private void Category_SelectionChangedEvent(SelectionChagedArg obj)
        {
            if (obj.Data.IsSelected == false)
            {
                return;
            }
            OnSelectCategoryChanged((DataCategoryBase)obj.Data);

        }

        /// <summary>
        /// Only sizes and the list-view switch are set on the calling thread; the rest runs on the
        /// main thread. A category still loading only shows the loading state and hides the filter.
        /// Otherwise item selection handlers move from the old DataItems to the new category's
        /// children, and the region navigates to the category's view with this view model passed as
        /// context.
        /// </summary>
        protected virtual void OnSelectCategoryChanged(DataCategoryBase category)
        {
            ItemHeight = ItemWidth = category.CategoryType == DataCategory.Phone_Data_Audio ? 110 : 120;
            ShowSwitchListViewBtn = (category.CategoryType == DataCategory.Phone_Data_IMage || category.CategoryType == DataCategory.Phone_Data_Audio);
            FunctionInvoke.InvokeByMainThread(() =>
            {
                IsLoadingData = category.IsLoadingData;
                SelectedCategory = category;
                // Each category keeps its own search text, which comes back when it is selected
                // again.
                SearchText = SelectedCategory?.SearchText;
                IsShowSearch = SelectedCategory.ItemCount > 0;
                if (category.IsLoadingData)
                {
                    IsShowFilterData = false;
                    return;
                }
                // WhatsApp photo and video categories never show search, even when they have
                // items.
                if (category.CategoryType == DataCategory.WhatsApp_Data_Photo || category.CategoryType == DataCategory.WhatsApp_Data_Video)
                {
                    IsShowSearch = false;
                }
                IsShowFilterData = SelectedCategory.IsHasDeletedData;
                IsShowFilterData = true;
                foreach (var item in DataItems)
                {
                    item.SelectionChangedEvent -= Item_SelectionChangedEvent;
                }
                // DataItems stays empty only briefly: the ListDataMode assignment below runs
                // OnFilterData, which fills it through SetDataItems.
                DataItems.Clear();
                foreach (var item in SelectedCategory.Child)
                {
                    item.SelectionChangedEvent += Item_SelectionChangedEvent;
                }

                IsHasData = SelectedCategory.Child.Count > 0;

                SelectedItem = null;
                this.AddNavigateParameter(NavigationParameter.Global_NavigateContext, this);
                this.RequestNavigate(DataDisplayedRegionName, category.NavigationName);

                // Restoring the category's last mode reapplies its filter, clears the search text
                // and picks a selected item.
                ListDataMode = SelectedCategory.LastListMode;

                AutoLoadThumbnial();

                GetCurrentDataCount();
            });
        }

        /// <summary>
        /// Counts every entry it visits, eligible or not, and stops after 31. A counter check
        /// inside a group only ends that group, and each later group then stops at its first child.
        /// E.g. two groups of 20 visit all 20 and then 11 entries. Only DataFileBase entries that
        /// are neither loading nor loaded are queued.
        /// </summary>
        private void AutoLoadThumbnial()
        {
            List<DataItemBase> loadList = new List<DataItemBase>();
            int i = 0;
            foreach (var item in SelectedCategory.Child)
            {
                if (item.Child.Count > 0)
                {
                    foreach (var ci in item.Child)
                    {
                        if (i++ > 30)
                            break;
                        if (ci is DataFileBase)
                        {
                            var f = ci as DataFileBase;
                            if (f.IsLoadingThumbnail == false && f.IsThumbnailLoaded == false)
                            {
                                loadList.Add(f);
                            }
                        }
                    }
                }
                else
                {
                    if (i++ > 30)
                        break;
                    if (item is DataFileBase)
                    {
                        var f = item as DataFileBase;
                        if (f.IsLoadingThumbnail == false && f.IsThumbnailLoaded == false)
                        {
                            loadList.Add(f);
                        }
                    }
                }
            }
            LoadThumbnail(loadList);
        }

        /// <summary>
        /// Uses _cacheChild when it is set, otherwise Child; e.g. total 10 with 3 deleted gives
        /// NormalCount 7.
        /// </summary>
        private void GetCurrentDataCount()
        {
            TotalCount = 0;
            NormalCount = 0;
            DeletedCount = 0;
            if (SelectedCategory._cacheChild != null)
            {
                TotalCount += SelectedCategory._cacheChild.Sum((c) => { return c.GetTotalCount(); });
                DeletedCount += SelectedCategory._cacheChild.Sum((c) => { return c.GetDeletedCount(); });
            }
            else
            {
                TotalCount += SelectedCategory.Child.Sum((c) => { return c.GetTotalCount(); });
                DeletedCount += SelectedCategory.Child.Sum((c) => { return c.GetDeletedCount(); });
            }
            NormalCount = TotalCount - DeletedCount;
        }

        private void Item_SelectionChangedEvent(SelectionChagedArg obj)
        {
            if (obj.Data.IsSelected == true)
            {
                SelectedItem = (DataItemBase)obj.Data;
            }
        }

        /// <summary>
        /// Sums totals, checked items and checked deleted items over every category, preferring
        /// _cacheChild over Child. With a total of zero the tip is cleared and the method returns
        /// early, so button states and the selected counts keep their previous values.
        /// </summary>
        public virtual void SetSelectionTip()
        {
            int totalCount = 0;
            int selectedCount = 0;
            SelectedDeletedCount = 0;

            foreach (var item in CategoryItems)
            {
                if (item._cacheChild != null)
                {
                    totalCount += item._cacheChild.Sum((c) => { return c.GetTotalCount(); });
                    selectedCount += item._cacheChild.Sum((c) => { return c.GetCheckedCount(); });
                    SelectedDeletedCount += item._cacheChild.Sum((c) => { return c.GetDeletedCount(true); });
                }
                else
                {
                    totalCount += item.Child.Sum((c) => { return c.GetTotalCount(); });
                    selectedCount += item.Child.Sum((c) => { return c.GetCheckedCount(); });
                    SelectedDeletedCount += item.Child.Sum((c) => { return c.GetDeletedCount(true); });
                }
            }
            if (totalCount == 0)
            {
                SelectionTip = null;
                return;
            }

            String tip = "";
            // Resource keys are chosen by plural form: a total of 1 uses the first pair; otherwise
            // the key depends on whether 0, 1 or more items are selected. E.g. total 5 with 2
            // selected uses SelectedSection22 formatted with (5, 2).
            if (totalCount <= 1)
            {
                if (selectedCount == 0)
                {
                    tip = "DataDisplayed_SelectionTip_NoSelected1";
                }
                else
                {
                    tip = "DataDisplayed_SelectionTip_SelectedSection11";
                }
            }
            else
            {
                if (selectedCount == 0)
                {
                    tip = "DataDisplayed_SelectionTip_NoSelected2";
                }
                else if (selectedCount == 1)
                {
                    tip = "DataDisplayed_SelectionTip_SelectedSection21";
                }
                else
                {
                    tip = "DataDisplayed_SelectionTip_SelectedSection22";
                }

            }
            String text;
            if (selectedCount == 0)
            {
                text = GetResourceValue(tip).Format(totalCount);
            }
            else
            {
                text = GetResourceValue(tip).Format(totalCount, selectedCount);
            }

            String actinText = null;
            ICommand command = null;
            // Select all is offered only when nothing is checked; with any item checked, partly or
            // fully, the action is Unselect all.
            if (selectedCount == 0)
            {
                actinText = GetResourceValue("CheckBox_SelectAll");
                command = new DelegateCommand(OnSelectedAll);
            }
            else if (selectedCount < totalCount)
            {
                actinText = GetResourceValue("CheckBox_UnselectAll");
                command = new DelegateCommand(OnUnSelectedAll);

            }
            else
            {
                actinText = GetResourceValue("CheckBox_UnselectAll");
                command = new DelegateCommand(OnUnSelectedAll);
            }
            SelectionTip = UITool.CreateClickTextBlock(text, GetBrushValue("Brush_Foreground_Explian"), "XXXX", actinText, command, "StyleFontButton");

            // All three export actions depend only on there being at least one checked item.
            IsToDeviceEnabled = selectedCount > 0;
            IsToPCEnabled = selectedCount > 0;
            IsToTrashEnabled = selectedCount > 0;

            // E.g. 4 checked items of which 1 is deleted give SelectedNormalCount 3 and
            // SelectedTotalCount 4.
            SelectedNormalCount = selectedCount - SelectedDeletedCount;
            SelectedTotalCount = selectedCount;
        }
        /// <summary>
        /// Checks only categories whose checkbox is enabled, matching the root handler, so empty
        /// categories stay unchecked.
        /// </summary>
        private void OnSelectedAll()
        {
            foreach (var item in CategoryItems)
            {
                if (item.IsCheckEnabled == true)
                {
                    item.IsChecked = true;
                }
            }
            SetSelectionTip();
        }
        /// <summary>
        /// Unchecks every category, including disabled ones.
        /// </summary>
        private void OnUnSelectedAll()
        {
            foreach (var item in CategoryItems)
            {
                item.IsChecked = false;
            }
            SetSelectionTip();
        }

        /// <summary>
        /// Clears item selection and stores the new text. The mode is reset through the field plus
        /// a manual change notice because the ListDataMode setter would call OnFilterData and erase
        /// the text just stored. The category then shows all data before the search runs.
        /// </summary>
        private void OnSearchTextChangedEvent(object obj)
        {
            TextChangedEventArgs args = obj as TextChangedEventArgs;
            if (args != null)
            {
                TextBox box = args.OriginalSource as TextBox;
                if (box != null)
                {
                    DataItems.ToList().ForEach((p) =>
                    {
                        p.IsSelected = false;
                    });
                    SearchText = box.Text;
                    this.listDataMode = 0;
                    base.RaisePropertyChanged("ListDataMode");
                    SelectedCategory?.ShowAllData();
                    OnSearchTextChanged();
                }
            }
        }
        /// <summary>
        /// A missing category is treated like one still loading, and no search is run.
        /// </summary>
        protected virtual void OnSearchTextChanged()
        {
            if (SelectedCategory?.IsLoadingData ?? true)
            {
                return;
            }
            SelectedCategory.SearchData(SearchText);
            SetDataItems();
        }
        /// <summary>
        /// Filtering and searching exclude each other here: a filter clears the search text before
        /// it rebuilds the list.
        /// </summary>
        protected virtual void OnFilterData(int mode)
        {
            SearchText = "";
            selectedCategory.FilterData(mode);
            SetDataItems();
        }

        /// <summary>
        /// The settings dialog opens only while the configuration flag read here is false.
        /// </summary>
        protected void OpenSettingWindow()
        {
            Boolean isLoadConfig = ConfigTool.Instance.GetValueOfSecondNode<Boolean>(CRootKey.Global_Config, CSecondNodeKey.Global_DecryptTip);
            if (isLoadConfig == false)
            {
                OpenDialogWindow(DialogWindowName.DataFilerSettingWindow, "", true);
            }

        }

        /// <summary>
        /// Rebuilds DataItems from the category's children and keeps an item that is already
        /// selected, otherwise selects the first. If that item has children and none are selected,
        /// its first child is selected too. An empty category leaves SelectedItem null and
        /// IsHasData false before the change event is raised.
        /// </summary>
        private void SetDataItems()
        {
            DataItems.Clear();
            DataItems.AddRange(selectedCategory.Child);
            SelectedItem = DataItems.FirstOrDefault((p) => { return p.IsSelected; });
            if (SelectedItem == null && DataItems.Any())
            {
                SelectedItem = DataItems.First();
                SelectedItem.IsSelected = true;
            }
            if (selectedItem?.Child.Any() == true)
            {
                if (selectedItem.Child.Count((p) => { return p.IsSelected; }) == 0)
                {
                    selectedItem.Child.First().IsSelected = true;
                }
            }

            IsHasData = selectedCategory.Child.Count > 0;
            OnDataItemsChanged();
        }

        protected void OnDataItemsChanged()
        {
            DataItemsChangedEvent?.Invoke();
        }

        /// <summary>
        /// Gathers checked items category by category, in CategoryItems order, using AddContent's
        /// rules for each type.
        /// </summary>
        protected virtual List<DataItemBase> GetSelectData(bool IsAttact = false)
        {
            List<DataItemBase> check = new List<DataItemBase>();

            foreach (var category in CategoryItems)
            {
                check.AddRange(AddContent(category));
            }
            return check;
        }

        /// <summary>
        /// Grouped types return checked grandchildren, profile, emoji and WhatsApp video return
        /// checked direct children, and any other type returns an empty list.
        /// </summary>
        private List<DataItemBase> AddContent(DataItemBase dataItemBase)
        {
            List<DataItemBase> check = new List<DataItemBase>();
            switch (dataItemBase.ItemType)
            {
                case DataCategory.Phone_Data_Photo_list:
                case DataCategory.Phone_Data_IMage:
                case DataCategory.Phone_Data_Audio:
                case DataCategory.Phone_Data_Video:
                case DataCategory.WhatsApp_Data_Audio:
                case DataCategory.WhatsApp_Session:
                case DataCategory.TelegramDict:
                    {
                        check = GetChild(dataItemBase);
                        break;
                    }

                case DataCategory.WhatsApp_Data_Folder:
                case DataCategory.Phone_Data_Document:
                    {
                        check = GetChild_Child(dataItemBase);
                        break;
                    }
                case DataCategory.WhatsApp_Profiles:
                case DataCategory.WhatsApp_Emoji:
                case DataCategory.WhatsApp_Data_Video:
                    check = GetsingleChild(dataItemBase);
                    break;
            }
            return check;
        }

        /// <summary>
        /// The Contains test keeps an object listed twice in Child from being returned twice; it is
        /// a linear search, so cost grows with the square of the number of checked items.
        /// </summary>
        private List<DataItemBase> GetsingleChild(DataItemBase dataItemBase)
        {
            List<DataItemBase> check = new List<DataItemBase>();
            foreach (var item in dataItemBase.Child)
            {
                if (!check.Contains(item))
                {
                    if (item.IsChecked == true)
                    {
                        check.Add(item);
                    }
                }
            }

            return check;
        }
        /// <summary>
        /// Only children that have children of their own are searched, so a checked child with no
        /// children contributes nothing; the result holds checked grandchildren.
        /// </summary>
        private List<DataItemBase> GetChild(DataItemBase dataItemBase)
        {
            List<DataItemBase> check = new List<DataItemBase>();
            foreach (var item in dataItemBase.Child)
            {
                if (!check.Contains(item) && item.Child.Count > 0)
                {
                    foreach (var ci in item.Child)
                    {
                        if (!check.Contains(ci))
                        {
                            if (ci.IsChecked == true)
                            {
                                check.Add(ci);
                            }
                        }
                    }
                }

            }
            return check;
        }
        /// <summary>
        /// Follows the same two-level walk as GetChild, returning checked grandchildren of children
        /// that have any.
        /// </summary>
        private List<DataItemBase> GetChild_Child(DataItemBase dataItemBase)
        {
            List<DataItemBase> check = new List<DataItemBase>();
            foreach (var item in dataItemBase.Child)
            {
                if (!check.Contains(item) && item.Child.Count > 0)
                {
                    foreach (var ci in item.Child)
                    {
                        if (!check.Contains(ci))
                        {
                            if (ci.IsChecked == true)
                            {
                                check.Add(ci);
                            }
                        }
                    }
                }

            }
            return check;
        }

        /// <summary>
        /// Lists the CategoryType of each category whose IsChecked is not false. A comma is added
        /// unless the entry is the last category overall; e.g. with three categories and the first
        /// and third checked, the result is "A,C".
        /// </summary>
        protected String GetTrackingOfSelectCategory()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < CategoryItems.Count; i++)
            {
                if (CategoryItems[i].IsChecked != false)
                {
                    builder.Append("{0}".Format(CategoryItems[i].CategoryType));
                    if (i < CategoryItems.Count - 1)
                    {
                        builder.Append(",");
                    }
                }

            }
            return builder.ToString();
        }

    }
}
