/*
 * Drives a WPF screen that scans a card partition for recoverable files, shows scan progress, then
 * lets the user browse the result as a folder tree or by file type and export a checked selection.
 * On entry it subscribes to the partition scanner's progress, remaining-time and finished events
 * and starts the scan on a worker thread. When the scan finishes it unsubscribes and turns the
 * returned FileItem tree into SDCardDataItem nodes under the SD_All category, adding each file a
 * second time to a photo, video, audio or document category chosen by extension. Folder browsing
 * keeps a back/forward history list plus CurrentDataItem, and LoadAllCategoryData rebuilds the
 * listing, path text and button states from them. Going back, going home or removing the disk
 * detaches the handlers and stops the scan; export stores the checked items in the shared module
 * parameter and navigates to the recover view.
 */
using Core.PartitionScan.Enum;
using Microsoft.Win32;
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Recover.Model;
using Module.Recover.Model.SDCard;
using PartitionScan.Model;
using PartitionScan.Model.PartitionData;
using PartitionScan.Partition;
using PartitionScan.Utilities;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Enums.Data;
using Project.Events.FunctionButton;
using Project.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.WPF.SystemIcon;
using Ex = Utilities.FileFolderDialog.ChooseDialogTool;
using System.Text;
using Utilities.AppTool;
using System.IO;
using Utilities.Disk;
using Module.Base.Utilities;
using Core.Tracing.Enum;

namespace Module.Recover.ViewModel.Analysis.SDCard
{
    public class SRDataDisplayedViewModel : Base.ViewModel.CommonControl.DataDisplayed.DataDisplayedViewModel
    {
        #region 成员变量
        /// <summary>
        /// Folders visited while browsing SD_All, in order. CurrentDataItem is normally one of
        /// these entries, or null for the root listing. Entries after the current one act as
        /// forward history until a double-click truncates them.
        /// </summary>
        private List<SDCardDataItem> _directoryHistory;
        /// <summary>
        /// Resolved once in the constructor and passed to the system icon lookup as the default
        /// image for files.
        /// </summary>
        private ImageSource _defaultFileIcon;
        /// <summary>
        /// Assigned in OnNavigatedToNew only after ScanSDCard has run, so ScanSDCard casts
        /// ModuleParameter itself. OnCommandToPC reads this field for its tracking label.
        /// </summary>
        private RecoverModuleParameter _parameter;
        /// <summary>
        /// Last remaining time reported by RemainingTimeChanged; the next progress update prints
        /// it. Before the first report it is zero and prints as 00:00:00.
        /// </summary>
        private TimeSpan _scanTimeSpan;
        #endregion

        #region 进度属性
        /// <summary>
        /// OnCommandPause reads this value to choose between Pause and Continue. In this class only
        /// ResetProperty writes it, which it sets to false.
        /// </summary>
        private bool isPaused;
        public bool IsPaused
        {
            get { return isPaused; }
            set { SetProperty(ref isPaused, value); }
        }

        /// <summary>
        /// Raw value from the scanner's ScanProgress event, reset to 0.0 by ResetProperty.
        /// </summary>
        private double scaningProgress;
        public double ScaningProgress
        {
            get { return scaningProgress; }
            set { SetProperty(ref scaningProgress, value); }
        }

        private string scaningProgressTip;
        public string ScaningProgressTip
        {
            get { return scaningProgressTip; }
            set { SetProperty(ref scaningProgressTip, value); }
        }

        /// <summary>
        /// 当前被选中的数据项.
        /// </summary>
        private SDCardDataItem currentDataItem;
        public SDCardDataItem CurrentDataItem
        {
            get { return currentDataItem; }
            set { SetProperty(ref currentDataItem, value); }
        }

        private string currentPath;
        public string CurrentPath
        {
            get { return currentPath; }
            set { SetProperty(ref currentPath, value); }
        }
        private bool isNextDirectoryEnabled;
        public bool IsNextDirectoryEnabled
        {
            get { return isNextDirectoryEnabled; }
            set { SetProperty(ref isNextDirectoryEnabled, value); }
        }
        private bool isPreDirectoryEnabled;
        public bool IsPreDirectoryEnabled
        {
            get { return isPreDirectoryEnabled; }
            set { SetProperty(ref isPreDirectoryEnabled, value); }
        }

        private bool isShowFormatScanningTip;
        public bool IsShowFormatScanningTip
        {
            get { return isShowFormatScanningTip; }
            set { SetProperty(ref isShowFormatScanningTip, value); }
        }
        private string scanningTip;
        public string ScanningTip
        {
            get { return scanningTip; }
            set { SetProperty(ref scanningTip, value); }
        }

        private bool isChildHasData;
        //true = 有数据项  false  = 没有数据子项
        public bool IsChildHasData
        {
            get { return isChildHasData; }
            set { SetProperty(ref isChildHasData, value); }
        }
        /// <summary>
        /// 进入下一级目录Command.
        /// </summary>
        public DelegateCommand CommandNextDirectory { get; private set; }
        /// <summary>
        /// 进入上一级目录Command.
        /// </summary>
        public DelegateCommand CommandPreDirectory { get; private set; }
        /// <summary>
        /// 暂停 CommandPause
        /// </summary>
        public DelegateCommand CommandPause { get; private set; }
        /// <summary>
        /// 停止 CommandStop
        /// </summary>
        public DelegateCommand CommandStop { get; private set; }

        /// <summary>
        /// Guard shared by the next and previous directory commands. The first call raises it to 1
        /// and runs, and a nested call raises it to 2 and returns at once. The outer call resets it
        /// to 0 when it finishes.
        /// </summary>
        private int clickCount = 0;

        #endregion

        /// <summary>
        /// 初始化ViewModel.
        /// </summary>
        public SRDataDisplayedViewModel()
            : base()
        {
            // LoadAllCategoryData navigates this region to the selected category's view.
            DataDisplayedRegionName = "Recover_DataDisplayed_SDCard";
            _directoryHistory = new List<SDCardDataItem>();
            CommandNextDirectory = new DelegateCommand(OnCommandNextDirectory);
            CommandPreDirectory = new DelegateCommand(OnCommandPreDirectory);
            CommandPause = new DelegateCommand(OnCommandPause);
            CommandStop = new DelegateCommand(OnCommandStop);
            // The handler casts its argument to MouseButtonEventArgs, so the binding must pass the
            // raw mouse event.
            CommandDoubleClick = new DelegateCommand<object>(OnCommandDoubleClick);
            _defaultFileIcon = GetImageSourceValue("IMG_Data_FileType_Unknown");
        }
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        public override void OnNavigatedToNew(NavigationContext navigationContext)
        {
            // Function buttons are disabled before the scan starts. The disk-change handler is
            // attached only after ScanSDCard, and the tracking label comes from isScanDeletedData,
            // where true means "Standard Recovery".
            ModuleParameter.NavigationBarVM.IsShowBackButton = true;
            GetEvent<FunctionButtonEnabledChanged<bool>>().Publish(false);
            ScanSDCard();
            PartitionTool.Instance.AvailableDiskChanged += Instance_AvailableDiskChanged;
            _parameter = (RecoverModuleParameter)ModuleParameter;
            _parameter.SubmitAction(EventAction.ModuleFunction, TrackingLableType.ModuleType, _parameter.SDCardParameter.isScanDeletedData ? "Standard Recovery" : "Advanced Recovery");
        }

        /// <summary>
        /// Only a removal of the scanned partition's drive letter leads back. If no partition is
        /// stored, the handler just detaches itself, and events for other drives are ignored.
        /// </summary>
        private void Instance_AvailableDiskChanged(RemovableDisk obj)
        {
            //断开链接时
            var para = (RecoverModuleParameter)ModuleParameter;
            //根据分区盘符来判断当前是拔的哪个设备，然后确定是否要做出返回的反应。
            if (para.SDCardParameter.partition == null)
            {
                PartitionTool.Instance.AvailableDiskChanged -= Instance_AvailableDiskChanged;
            }
            else if (para.SDCardParameter.partition.DiskLetter.Equals(obj.DiskLetter))
            {
                // With isDisconnect true, HandlingGoBack shows the no-storage view, unless
                // PartitionTool still reports a driver.
                HandlingGoBack(true);
            }
        }
        #region 回退      
        public override void OnGoBackEvent()
        {
            // A confirmation is asked for only while data is loading. Declining leaves the scan
            // running and stays on this screen.
            if (IsLoadingData)
            {
                var p = GetResourceValue("PromptWindow_GoBack_OnScaning");
                if (!OpenConfirmationWindow(p, ConfirmWindowButtonType.YesOrNo))
                {
                    return;
                }
            }
            HandlingGoBack();
            base.OnGoBackEvent();
        }
        /// <summary>
        /// 做回退相关的操作.
        /// </summary>
        private void HandlingGoBack(bool isDisconnect = false)
        {
            // The disk handler is detached before the scan is stopped, so a removal event during
            // navigation cannot start a second go-back.
            PartitionTool.Instance.AvailableDiskChanged -= Instance_AvailableDiskChanged;
            StopScaning();
            // There are three targets. If PartitionTool reports IsHasDriver, the no-selection view
            // opens with guide parameters. If it does not and the disk was removed, the no-storage
            // view opens. Otherwise the start view opens.
            if (PartitionTool.Instance.IsHasDriver)
            {
                GuideParameter para;
                para = new GuideParameter()
                {
                    NextRegionName = "Recover_SwitchFunction",
                    PreRegionName = "Recover_SwitchFunction",
                    NextViewName = NavigationName.SDDataSelectModeView,
                    PreViewName = NavigationName.SDDataStartView,
                };
                AddNavigateParameter(NavigationParameter.GuideParameter, para);
                RequestNavigate("Recover_SwitchFunction", NavigationName.SDDataNoSelectionView);
            }
            else if (isDisconnect)
            {
                GuideParameter para;
                para = new GuideParameter()
                {
                    NextRegionName = "Recover_SwitchFunction",
                    PreRegionName = "Recover_SwitchFunction",
                    NextViewName = NavigationName.SDDataNoSelectionView,
                    PreViewName = NavigationName.SDDataStartView,
                };
                AddNavigateParameter(NavigationParameter.GuideParameter, para);
                RequestNavigate("Recover_SwitchFunction", NavigationName.SDDataNoStorageView);
            }
            else
            {
                RequestNavigate("Recover_SwitchFunction", NavigationName.SDDataStartView);
            }
        }

        /// <summary>
        /// If the user declines the prompt, false is returned and going home is cancelled. If the
        /// user accepts, the scan handlers are detached and the scan is stopped. The base class
        /// decides the final result.
        /// </summary>
        public override bool OnRequestCanGoHomeEvent()
        {
            if (IsLoadingData)
            {
                var p = GetResourceValue("PromptWindow_GoBack_OnScaning");
                if (!OpenConfirmationWindow(p, ConfirmWindowButtonType.YesOrNo))
                {
                    return false;
                }
                StopScaning();
            }
            return base.OnRequestCanGoHomeEvent();
        }
        #endregion

        #region 切换目录
        /// <summary>
        /// 下一级目录
        /// </summary>
        private void OnCommandNextDirectory()
        {
            // Moves one step forward in the history. For example, with history [A,B,C] and current
            // A, index 0 becomes 1 and B is shown. When current is null, IndexOf returns -1 and
            // the step lands on the first entry, A. The caller relies on IsNextDirectoryEnabled to
            // keep the index inside the list.
            if (++clickCount > 1)
            {
                return;
            }
            var index = _directoryHistory.IndexOf(CurrentDataItem);
            CurrentDataItem = _directoryHistory[++index];
            LoadAllCategoryData();

            clickCount = 0;
        }
        /// <summary>
        /// 上一级目录
        /// </summary>
        private void OnCommandPreDirectory()
        {
            if (++clickCount > 1)
            {
                return;
            }
            var index = _directoryHistory.IndexOf(CurrentDataItem);
            // Moves one step back. For example, with history [A,B,C] and current C, C is replaced
            // by B. From the first entry, or when current is null, CurrentDataItem becomes null,
            // which LoadAllCategoryData shows as the root listing.
            CurrentDataItem = index > 0 ? _directoryHistory[--index] : null;
            LoadAllCategoryData();
            clickCount = 0;
        }
        #endregion

        #region 暂停&取消
        /// <summary>
        /// 暂停/继续扫描.
        /// </summary>
        private void OnCommandPause()
        {
            var para = ((RecoverModuleParameter)ModuleParameter);
            // Continue is called when IsPaused is false and Pause when it is true, so IsPaused
            // must already hold the new state when the command runs.
            if (!IsPaused)
            {
                para.SDCardParameter.partitionScan.Continue();
            }
            else
            {
                para.SDCardParameter.partitionScan.Pause();
            }
        }
        /// <summary>
        /// 停止扫描.
        /// </summary>
        private void OnCommandStop()
        {
            ((RecoverModuleParameter)ModuleParameter).SDCardParameter.partitionScan.SkipThreadWithoutRequest();
        }
        #endregion

        #region DataItem双击
        /// <summary>
        /// 双击列表中的item.
        /// 1. 如果是文件夹,则显示它里面的子目录.
        /// 2.如果是文件,则什么都不做.
        /// </summary>
        /// <param name="obj"></param>
        private void OnCommandDoubleClick(object obj)
        {
            // The left-button check skips double-clicks made with any other button.
            var para = (MouseButtonEventArgs)obj;
            if (para.LeftButton == MouseButtonState.Released)
            {
                return;
            }

            // Clicks on blank space have no ListBoxItem as the templated parent, so they stop at
            // one of these checks. Only folder items go on past them.
            var fe = para.OriginalSource as FrameworkElement;
            if (fe == null)
            {
                return;
            }
            //判断鼠标双击的是不是列表项(还是空白处).
            var listBoxItem = fe.TemplatedParent as ListBoxItem;
            if (listBoxItem == null)
            {
                return;
            }
            //双击的列表项中信息.
            var dataItem = listBoxItem.DataContext as SDCardDataItem;
            //判断双击的是不是文件夹项.
            if (dataItem != null && dataItem.IsFolder)
            {
                //设置为非选中状态.
                dataItem.IsChecked = false;
                // Forward history past the current folder is dropped before the new folder is
                // appended. For example, with history [A,B,C] and current B, RemoveRange(2,1)
                // removes C and adding D gives [A,B,D]. If the current item is missing from the
                // history, the index is -1 and the whole list is cleared before the add.
                if (CurrentDataItem != null)
                {
                    //_directoryHistory集合中保存的数据一定有当前显示的数据,抹掉从当前数据项开始后面的数据.
                    var index = _directoryHistory.IndexOf(CurrentDataItem);
                    _directoryHistory.RemoveRange(index + 1, _directoryHistory.Count - index - 1);
                    _directoryHistory.Add(dataItem);
                }
                else
                {
                    // From the root listing, history restarts with the clicked folder as its only
                    // entry.
                    _directoryHistory.Clear();
                    _directoryHistory.Insert(0, dataItem);
                }

                CurrentDataItem = dataItem;
                LoadAllCategoryData();
            }
        }
        #endregion

        #region 扫描数据
        /// <summary>
        /// 扫描SDCard,并将数据分类保存起来以便后面使用.
        /// </summary>
        private void ScanSDCard()
        {
            // The isNeedScaning flag is cleared before the scan starts, so returning to this view
            // reuses the data already loaded instead of scanning again.
            var parameter = (RecoverModuleParameter)ModuleParameter;
            //1.判断是刚进入该扫描,还是来回复用是分析到的数据.
            if (!parameter.SDCardParameter.isNeedScaning)
            {
                return;
            }
            // Categories are rebuilt before any scan handler is attached. The first tip shows 0
            // percent with a placeholder time.
            ResetProperty();
            this.SelectionTip = null;
            ScanningTip = GetResourceValue("SDCardRecvoer_Displayed_ScanningFormatedTip").Format("0", "--:--:--");
            LoadingTip = GetResourceValue("SDCardRecvoer_Displayed_ScanningTip");
            parameter.SDCardParameter.isNeedScaning = false;
            // The root category is labelled with the partition's disk name.
            CategoryRoot.CategoryName = parameter.SDCardParameter.partition.DiskName;
            // The format tip and the flag passed to ScanPartition are both the inverse of
            // isScanDeletedData.
            IsShowFormatScanningTip = !parameter.SDCardParameter.isScanDeletedData;
            var partition = parameter.SDCardParameter.partitionScan;
            // Handlers are attached before Open and ScanPartition run so that no early event is
            // missed. StopScaning or Partition_ScanFinished detach them again.
            partition.ScanSignleFile += Partition_ScanSignleFile;
            partition.ScanProgress += Partition_ScanProgress;
            partition.ScanFinished += Partition_ScanFinished;
            partition.RemainingTimeChanged += Partition_RemainingTimeChanged;
            // If Open fails on the drive letter, an OK prompt is shown, loading is cleared and the
            // view goes back, which also stops the scan. The callback given as the third argument
            // hides the format tip and ends loading with whatever data exists.
            FunctionInvoke.InvokeByThread(() =>
            {
                if (!partition.Open(parameter.SDCardParameter.partition.DiskLetter))
                {
                    OpenConfirmationWindow(GetResourceValue("PromptWindow_SDCard_ScanFailed_CanNotRead"), ConfirmWindowButtonType.OK);
                    IsLoadingData = false;
                    HandlingGoBack();
                }
                else
                {
                    partition.ScanPartition(!parameter.SDCardParameter.isScanDeletedData);
                }
            }, "ScanPartition", errorCallBack =>
            {
                IsShowFormatScanningTip = false;
                LoadDataFinished();
            });
        }

        /// <summary>重置属性.</summary>
        protected override void ResetProperty()
        {
            // Clears navigation, progress and history state. It then adds five fixed categories,
            // SD_All first, each with its checkbox disabled until data arrives. The loop attaches
            // every entry then in CategoryItems to CategoryRoot.
            base.ResetProperty();
            CurrentDataItem = null;
            CurrentPath = null;
            IsNextDirectoryEnabled = false;
            IsPreDirectoryEnabled = false;

            IsPaused = false;
            ScaningProgress = 0.0;
            ScaningProgressTip = "";

            _directoryHistory.Clear();
            CategoryItems.Add(new SDCardCategoryItem(DataCategory.SD_All) { IsCheckEnabled = false });

            CategoryItems.Add(new SDCardCategoryItem(DataCategory.Photo) { IsCheckEnabled = false });
            CategoryItems.Add(new SDCardCategoryItem(DataCategory.Video) { IsCheckEnabled = false });
            CategoryItems.Add(new SDCardCategoryItem(DataCategory.Audio) { IsCheckEnabled = false });
            CategoryItems.Add(new SDCardCategoryItem(DataCategory.Document) { IsCheckEnabled = false });

            foreach (var item in CategoryItems)
            {
                item.Parent = CategoryRoot;
                CategoryRoot.Child.Add(item);
            }
        }

        /// <summary>
        /// 扫描完成后的数据人机分离.
        /// </summary>
        private void StopScaning()
        {
            // Detaches all four scanner handlers and then stops the scan thread. Go-back, go-home
            // and disk removal all use it.
            var partition = ((RecoverModuleParameter)ModuleParameter).SDCardParameter.partitionScan;
            partition.ScanSignleFile -= Partition_ScanSignleFile;
            partition.ScanProgress -= Partition_ScanProgress;
            partition.ScanFinished -= Partition_ScanFinished;
            partition.RemainingTimeChanged -= Partition_RemainingTimeChanged;
            partition.SkipThreadWithoutRequest();
        }

        /// <summary>
        /// Files reported one at a time are not shown. The listing is built only from the finished
        /// root in Partition_ScanFinished.
        /// </summary>
        private void Partition_ScanSignleFile(FileItem obj)
        {

        }

        /// <summary>
        /// For example, a progress of 42.5 with a stored remaining time of 3 minutes 10 seconds
        /// formats the tip with "42.50" and "00:03:10".
        /// </summary>
        private void Partition_ScanProgress(double obj)
        {
            ScaningProgress = obj;
            var timeSpan = _scanTimeSpan;
            ScanningTip = GetResourceValue("SDCardRecvoer_Displayed_ScanningFormatedTip").Format(obj.ToString("0.00"), timeSpan.ToString("hh\\:mm\\:ss"));
        }

        private void Partition_RemainingTimeChanged(TimeSpan obj)
        {
            _scanTimeSpan = obj;
        }
        /// <summary>
        /// Detaches the handlers itself, without stopping the thread, and then builds the category
        /// data. Icon loading inside CreateDataItem is sent to the main thread, whatever thread
        /// raises this event.
        /// </summary>
        private void Partition_ScanFinished(FileItem obj)
        {
            IsShowFormatScanningTip = false;
            var partition = ((RecoverModuleParameter)ModuleParameter).SDCardParameter.partitionScan;
            if (partition == null)
            {
                return;
            }
            partition.ScanSignleFile -= Partition_ScanSignleFile;
            partition.ScanProgress -= Partition_ScanProgress;
            partition.ScanFinished -= Partition_ScanFinished;
            partition.RemainingTimeChanged -= Partition_RemainingTimeChanged;
            DataClassification(obj);
        }

        /// <summary>
        /// Enables the root checkbox, sorts the tree, and fills SD_All from the root. Loading is
        /// then marked finished and SD_All is selected so the listing shows it.
        /// </summary>
        private void DataClassification(FileItem root)
        {
            CategoryRoot.IsCheckEnabled = true;
            root.SortChild();
            //SD ALL
            var sD_All = (SDCardCategoryItem)CategoryItems.First(p => p.CategoryType == DataCategory.SD_All);
            CreateCategoryItem(sD_All, root);
            LoadDataFinished();
            sD_All.IsSelected = true;
        }

        /// <summary>
        /// When given a file, as the type categories are, this adds one item. When given a folder,
        /// as SD_All is with the scan root, each direct child becomes an item. Subfolders are
        /// expanded recursively, and each child file is also sent to its type category. The
        /// category counts are then recalculated.
        /// </summary>
        private void CreateCategoryItem(SDCardCategoryItem vp, FileItem fileItem)
        {
            if (fileItem.IsFile)
            {
                var dataItem = CreateDataItem(fileItem);
                dataItem.Parent = vp;
                vp.Child.Add(dataItem);
            }
            else
            {
                foreach (var child in fileItem.Child)
                {
                    var dataItem = CreateDataItem(child);
                    dataItem.Parent = vp;
                    vp.Child.Add(dataItem);
                    if (!child.IsFile)
                    {
                        // Folder items get IsAsChildren false, while file items keep the value set
                        // by their constructor.
                        dataItem.IsAsChildren = false;
                        child.Child.ForEach(p => CreateDataItem(dataItem, p));
                    }
                    CreateOtherCategory(child);
                }
            }
            vp.CalculateAllCount();
        }

        /// <summary>
        /// Recursive step for nested entries. Each node is attached under its parent item, and its
        /// children are added before IsAsChildren is cleared. Files found at any depth are also
        /// passed to CreateOtherCategory.
        /// </summary>
        private void CreateDataItem(SDCardDataItem vp, FileItem fileItem)
        {
            var dataItem = CreateDataItem(fileItem);
            dataItem.Parent = vp;
            vp.Child.Add(dataItem);

            if (!fileItem.IsFile)
            {
                fileItem.Child.ForEach(p => CreateDataItem(dataItem, p));
                dataItem.IsAsChildren = false;
            }
            CreateOtherCategory(fileItem);
        }

        /// <summary>
        /// Wraps the scan entry and assigns its thumbnail on the main thread. Files use the icon
        /// for their name, falling back to the default icon, and folders use the folder icon.
        /// </summary>
        private SDCardDataItem CreateDataItem(FileItem fileItem)
        {
            var dataItem = new SDCardDataItem(fileItem);
            FunctionInvoke.InvokeByMainThread(() =>
            {
                var iconTool = SystemIconTool.Instance;
                dataItem.ThumbnailImage = fileItem.IsFile ? iconTool.GetFileIcon(dataItem.FileName,_defaultFileIcon) : iconTool.GetFolderIcon();
            });
            return dataItem;
        }

        /// <summary>
        /// 创建Audio和Other等分类.
        /// </summary>
        /// <param name="fileItem"></param>
        private void CreateOtherCategory(FileItem fileItem)
        {
            // Only files that have an extension are sorted into type categories; folders and
            // extensionless files stop here.
            if (!fileItem.IsFile)
            {
                return;
            }
            var extension = Path.GetExtension(fileItem.FileName);
            if (extension.IsNullOrEmpty())
            {
                return;
            }
            // Path.GetExtension keeps the dot, and the lower-cased extension is matched against
            // each non-Unknown filter's list, with the first match winning. For example, "IMG.JPG"
            // is looked up as ".jpg". No match leaves the type Unknown, and MatchCategory then
            // decides the category.
            var fileType = FileType.Unknown;
            foreach (var filter in PartitionTool.Instance.FileFiliter)
            {
                if (filter.Type == FileType.Unknown)
                {
                    continue;
                }
                if (filter.Extensiones.FirstOrDefault(p => p.Equals(extension.ToLower())) != null)
                {
                    fileType = filter.Type;
                    break;
                }
            }
            var dc = SDCardDataItem.MatchCategory(fileType);
            if (dc == DataCategory.Invalid)
            {
                return;
            }
            var categoryModel = CategoryItems.FirstOrDefault(p => p.CategoryType == dc);
            // The constructor's reset already adds Photo, Video, Audio and Document. A category is
            // created here, on the main thread, only for other types MatchCategory returns.
            if (categoryModel == null)
            {
                FunctionInvoke.InvokeByMainThread(
                () =>
                {
                    categoryModel = new SDCardCategoryItem(dc);
                    CategoryItems.Add(categoryModel);
                });
            }
            // A category's checkbox is enabled once its first file arrives.
            categoryModel.IsCheckEnabled = true;
            categoryModel.IsLoadingData = false;//暂不需要加载状态完成
            CreateCategoryItem((SDCardCategoryItem)categoryModel, fileItem);
        }
        #endregion

        /// <summary>
        /// 选择的类型发生变化.
        /// </summary>
        /// <param name="category">The category.</param>
        protected override void OnSelectCategoryChanged(DataCategoryBase category)
        {
            // SD_All is handled here so that the listing follows the folder browser, either the
            // root or the current folder. Other categories use the base behaviour. Both cases end
            // with a fixed tile size of 98 by 120 and the list-view switch hidden.
            IsChildHasData = true;
            if (category.CategoryType == DataCategory.SD_All)
            {
                base.SelectedCategory = category;
                LoadAllCategoryData();
            }
            else
            {
                base.OnSelectCategoryChanged(category);
            }
            ShowSwitchListViewBtn = false;
            ItemWidth = 98d;
            ItemHeight = 120d;
        }

        /// <summary>
        /// Rebuilds the SD_All listing, the path text and the direction buttons. At the root, the
        /// work is handed to the base class with the SD_All category and the path is "/".
        /// </summary>
        private void LoadAllCategoryData()
        {
            IsChildHasData = true;
            StringBuilder sb = new StringBuilder();
            sb.Append("/");
            if (CurrentDataItem == null)
            {
                base.OnSelectCategoryChanged(CategoryItems.First(p => p.CategoryType == DataCategory.SD_All));
            }
            else
            {
                // Restores the folder's own search text and lists its direct children.
                SearchText = CurrentDataItem.SearchText;
                base.IsHasData = true;
                DataItems.Clear();
                DataItems.AddRange(currentDataItem.Child);
                IsChildHasData = DataItems.Count > 0;
                //移动目录时，修改顶部目录路径的显示.
                for (int i = _directoryHistory.IndexOf(currentDataItem), j = 0; j < i; j++)
                {
                    sb.Append(_directoryHistory[j].FileName + "/");
                }
                sb.Append(currentDataItem.FileName);
                RequestNavigate(DataDisplayedRegionName, SelectedCategory.NavigationName);

            }
            CurrentPath = sb.ToString();
            // Next is enabled while forward history exists. Previous is enabled whenever the
            // current folder is in the history, since going back from the first entry returns to
            // the root. When current is null, IndexOf is -1, so with a non-empty history Next is
            // enabled and Previous is not.
            if (_directoryHistory.Count == 0 && CurrentDataItem == null)
            {
                IsNextDirectoryEnabled = false;
                IsPreDirectoryEnabled = false;
            }
            else
            {
                IsNextDirectoryEnabled = _directoryHistory.IndexOf(CurrentDataItem) < _directoryHistory.Count - 1;
                IsPreDirectoryEnabled = _directoryHistory.IndexOf(CurrentDataItem) >= 0;
            }
            base.OnDataItemsChanged();
        }

        /// <summary>
        /// The search is applied to the current folder only under SD_All while inside a folder; any
        /// other case uses the base search. Afterwards the first already-selected item, or else the
        /// first item, is selected, and the same rule is applied to that item's children.
        /// </summary>
        protected override void OnSearchTextChanged()
        {
            //只要选中 SD_All类型,FilterCategory才有效
            if (base.SelectedCategory.CategoryType == DataCategory.SD_All && currentDataItem != null)
            {
                currentDataItem.SearchData(SearchText);
                DataItems.Clear();
                DataItems.AddRange(currentDataItem.Child);

                //设置第一项为选中.
                SelectedItem = DataItems.FirstOrDefault(p => p.IsSelected);
                if (SelectedItem == null && DataItems.Any())
                {
                    SelectedItem = DataItems.First();
                    SelectedItem.IsSelected = true;
                }
                if (SelectedItem?.Child.Any() == true)
                {
                    if (SelectedItem.Child.Count(p => p.IsSelected) == 0)
                    {
                        SelectedItem.Child.First().IsSelected = true;
                    }
                }
                IsChildHasData = DataItems.Count > 0;
                OnDataItemsChanged();
            }
            else
            {
                base.OnSearchTextChanged();
            }
        }

        /// <summary>
        /// Under SD_All inside a folder, the search text is cleared first and the current folder's
        /// children are filtered by mode. The same selection rules as search then follow, this time
        /// applied to the folder's children.
        /// </summary>
        protected override void OnFilterData(int mode)
        {
            //只要选中 SD_All类型,FilterCategory才有效
            if (base.SelectedCategory.CategoryType == DataCategory.SD_All && currentDataItem != null)
            {
                base.SearchText = "";

                currentDataItem.FilterData(mode);
                DataItems.Clear();
                DataItems.AddRange(currentDataItem.Child);

                SelectedItem = DataItems.FirstOrDefault(p => p.IsSelected);
                if (SelectedItem == null && DataItems.Any())
                {
                    SelectedItem = DataItems.First();
                    SelectedItem.IsSelected = true;
                }
                if (currentDataItem?.Child.Any() == true)
                {
                    if (currentDataItem.Child.Count(p => p.IsSelected) == 0)
                    {
                        currentDataItem.Child.First().IsSelected = true;
                    }
                }
                IsChildHasData = currentDataItem.Child.Count > 0;
                OnDataItemsChanged();
            }
            else
            {
                base.OnFilterData(mode);
            }
        }
        /// <summary>
        /// 将已经选择的文件(如图片/文档).导出到PC.
        /// </summary>
        public override void OnCommandToPC()
        {

            // Export starts by clearing the previous result record. Under SD_All, the category's
            // selected items and checked count are used with the label "Root". Otherwise every
            // category whose IsChecked is true or null adds its checked direct children. Checking
            // Photo and Video, for example, gives the label "Photo,Video" once the trailing comma
            // is removed.
            Utilities.AppTool.ResultDataManager.ClearRecord();
            List<DataItemBase> selectedItem;
            string tips = "";
            if (base.SelectedCategory.CategoryType == DataCategory.SD_All)
            {
                selectedItem = (base.SelectedCategory.GetSelectedItem()).OfType<DataItemBase>().ToList();
                Utilities.AppTool.ResultDataManager.Instance.AddTotalCount(base.SelectedCategory.GetCheckedCount());
                tips = "Root";

            }
            else
            {
                StringBuilder tipString = new StringBuilder();
                selectedItem = new List<DataItemBase>();
                foreach (var categoryItem in CategoryItems)
                {
                    if (categoryItem.IsChecked != false)
                    {
                        tipString.Append($"{categoryItem.CategoryType},");
                        selectedItem.AddRange(categoryItem.Child.Where(p => p.IsChecked == true).ToList());
                    }
                }
                tips = tipString.Length > 0 ? tipString.ToString().Remove(tipString.Length - 1, 1) : "";
                Utilities.AppTool.ResultDataManager.Instance.AddTotalCount(base.SelectedTotalCount);

            }
            if (selectedItem == null || selectedItem.Count == 0)
            {
                OpenConfirmationWindow(GetResourceValue("PromptWindow_Tip_NoSelectedItem"), ConfirmWindowButtonType.OK);
                return;
            }
            //事件统计
            ModuleParameter.SubmitAction(EventAction.DataExport, TrackingLableType.DataType, "Click", _parameter.SDCardParameter.isScanDeletedData ? "Standard Recovery" : "Advanced Recovery", tips);
            // If CheckIsRegisted fails, export stops here.
            if (!CheckIsRegisted(PageType.WorkSpace))
            {
                return;
            }

            var parameter = (RecoverModuleParameter)ModuleParameter;

            //检查选择的空间是否足够.
            long length = 0;
            // Sizes are summed with GetChildSize, and the cast requires every selected item to be
            // an SDCardDataItem. A null or empty folder path from the dialog cancels the export.
            selectedItem.ForEach(p =>
            {
                length += ((SDCardDataItem)p).GetChildSize();
            });
            var filePath = Ex.OpenSelectFolderDialog("");

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            long freeSpace = DiskTool.GetHardDiskFreeSpace(filePath);

            // The selection may exceed the reported free space by up to 10485760 bytes. For
            // example, 105,000,000 bytes against 100,000,000 free passes, because it is not above
            // 110,485,760.
            if (length > freeSpace + 10485760L)
            {
                OpenConfirmationWindow(GetResourceValue("PromptWindow_SDCard_NotEnoughSpace"), ConfirmWindowButtonType.OK);
                return;
            }
            // Export is refused when the first character of the chosen path equals the scanned
            // partition's DiskLetter string, compared case-sensitively.
            if (filePath.First().ToString() == parameter.SDCardParameter.partition.DiskLetter)
            {
                OpenConfirmationWindow(GetResourceValue("PromptWindow_SDCard_CanNotBeSameDisk"), ConfirmWindowButtonType.OK);
                return;
            }
            // Replaces any earlier target and selection in the shared parameter, where the recover
            // view reads them.
            parameter.SDCardParameter.saveFolderPath = filePath;
            parameter.SDCardParameter.SelectedItems.Clear();
            foreach (DataItemBase item in selectedItem)
            {
                parameter.SDCardParameter.SelectedItems.Add((SDCardDataItem)item);
            }

            RequestNavigate("Recover_SwitchFunction", NavigationName.SDRecoverView);
        }

        /// <summary>
        /// Exporting to a device has no action on this screen.
        /// </summary>
        public override void OnCommandToDevice()
        {
        }

        /// <summary>
        /// Moving items to the trash has no action on this screen.
        /// </summary>
        public override void OnCommandToTrash()
        {
        }


    }
}
