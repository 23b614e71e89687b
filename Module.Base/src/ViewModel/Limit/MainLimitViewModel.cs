/*
 * Backs a dialog that shows the limits of one function, or of all functions, and offers buying and
 * activation. DialogOpened reads the requested FunctionModel, clears featureModel and builds
 * either a single-function list or an all-functions view. Every row built there has its OnBuyEvent
 * routed to Buy, which opens a purchase page chosen by function. Onverirfy checks Email and
 * OrderID and a date cutoff, and on success records registration and closes the dialog after a
 * delay. OnActivat and ActivatSingleProduct bind the selected rows through IRegisterService on a
 * worker thread, update ActivatedFeatureList on the main thread and share productID with the
 * ErrorEvent handler.
 */
using Module.Base.Activity.Enum;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonServiceLocator;
using Core.Tracing;
using Module.Base.Activity.Model;
using Module.Base.Activity.Utilities;
using Module.Base.Activity.View.FeatureDisplay;
using Module.Base.Utilities;
using Module.Base.ViewModel.DialogWindow;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Project.DB.Config.Model;
using Project.Enums.Control;
using Project.Events;
using Service.DllResSvrLibrary;
using Service.DllResSvrLibrary.Resister;
using Utilities;
using Utilities.Config;
using Utilities.EncryptAndDecrypt;
using Utilities.Extensions;
using Utilities.ThreadInvoke;
using Utilities.TWeb;

namespace Module.Base.ViewModel.Limit
{
    /// <summary>
    /// The dialog opens with a FunctionModel parameter and shows either per-function rows or one
    /// row per function; the registration panel inside it is shown and hidden through IsShowReg.
    /// </summary>
    public class MainLimitViewModel : DialogWindowBase
    {
        /// <summary>
        /// Subtitle text, set once per opening by CreateTitleTip from the current function.
        /// </summary>
        private string _titleTip;

        public string TitleTip
        {
            get => _titleTip;
            set => SetProperty(ref _titleTip, value);
        }

        /// <summary>
        /// Registration panel visibility: Acticate sets it, while OnLeftMouseDown, OnCancel and the
        /// delayed close after verification or activation clear it.
        /// </summary>
        private bool _isShowReg;

        public bool IsShowReg
        {
            get => _isShowReg;
            set => SetProperty(ref _isShowReg, value);
        }

        /// <summary>
        /// Cleared while an activation request runs and set again in the bind thread's completion
        /// callback, so the user cannot change the selection mid-request.
        /// </summary>
        private bool _IsEnableSelect;
        public bool IsEnableSelect
        {
            get => _IsEnableSelect;
            set => SetProperty(ref _IsEnableSelect, value);
        }

        public DelegateCommand<MouseButtonEventArgs> MouseLeftDownCommand { get; }
        private Thickness _Thickness;
        /// <summary>
        /// Bottom margin of the list area: 34 for the single-function view and 18 for the
        /// all-functions view.
        /// </summary>
        public Thickness BMargin
        {
            get => _Thickness;
            set => SetProperty(ref _Thickness, value);
        }
        /// <summary>
        /// Rebuilt on every panel build and keyed by the function's display name; the value list is
        /// created empty and nothing in this class fills it.
        /// </summary>
        private Dictionary<string, List<string>> _FeatureDic;
        public Dictionary<string, List<string>> FeatureDic
        {
            get => _FeatureDic;
            set => SetProperty(ref _FeatureDic, value);
        }

        /// <summary>
        /// Rows of the current panel. Builders only add to it, so DialogOpened must clear it first
        /// or rows from the previous opening would remain.
        /// </summary>
        public ObservableCollection<FeatureModel> featureModel { get; } = new ObservableCollection<FeatureModel>();
        private Control viewListContent;
        public Control ViewListContent
        {
            get => viewListContent;
            set => SetProperty(ref viewListContent, value);
        }

        /// <summary>
        /// Function passed in by the dialog parameters; CreateRevocerPanel, CreateTitle and
        /// CreateTitleTip all switch on it, so it must be set before they run.
        /// </summary>
        private FunctionModel currentFunction;
        #region 刷新状态信息

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _Tip;

        public string Tip
        {
            get => _Tip;
            set => SetProperty(ref _Tip, value);
        }

        private string _orderID;

        public string OrderID
        {
            get => _orderID;
            // Editing the order code runs onInfochange, so a stale error message disappears as
            // soon as the user types.
            set => SetProperty(ref _orderID, value, onInfochange);
        }

        private string _Email;
        public string Email
        {
            get => _Email;
            set => SetProperty(ref _Email, value, onInfochange);
        }

        /// <summary>
        /// Shared change callback for OrderID and Email; it only clears Error and does not
        /// re-validate.
        /// </summary>
        private void onInfochange()
        {
            Error = "";
        }


        /// <summary>
        /// True only while BindFeature is running on the worker thread.
        /// </summary>
        private bool _isChecing;
        public bool isChecking
        {
            get => _isChecing;
            set => SetProperty(ref _isChecing, value);
        }


        /// <summary>
        /// Exposed for binding only; nothing in this class changes it.
        /// </summary>
        private bool _isPopupOpen;
        public bool isPopupOpen
        {
            get => _isPopupOpen;
            set => SetProperty(ref _isPopupOpen, value);
        }

        private string _error;
        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        /// <summary>
        /// Starts true and is reset to true by DialogOpened and OnCancel.
        /// </summary>
        private bool _isVerify = true;

        #endregion
        /// <summary>
        /// Rows for purchased products that can be activated; filled by CreateActivatedFeatureView
        /// and updated in place by the activation result and the error handler.
        /// </summary>
        public ObservableCollection<FeatureModel> ActivatedFeatureList { get; } =
            new ObservableCollection<FeatureModel>();

        /// <summary>
        /// Resolved once in the constructor; its ErrorEvent is subscribed per activation request
        /// and unsubscribed by the handler.
        /// </summary>
        IRegisterService httpResquest;
        /// <summary>
        /// Order records updated after a successful bind (hasBindCode) and sent back through
        /// SyncSingleOrder.
        /// </summary>
        List<OrderInfo> orderInfo;
        /// <summary>
        /// Primary ids of the rows being activated. BindFeature receives it by reference, and both
        /// the result loop and HttpResquest_ErrorEvent read the value it holds afterwards.
        /// </summary>
        List<int> productID;

        /// <summary>
        /// Resolves IRegisterService through the service locator, so that service must be
        /// registered before the view model is created; each command is wired to its private
        /// handler here.
        /// </summary>
        public MainLimitViewModel()
        {
            httpResquest = ServiceLocator.Current.GetInstance<IRegisterService>();
            ActicateCommand = new DelegateCommand(Acticate);
            MouseLeftDownCommand = new DelegateCommand<MouseButtonEventArgs>(OnLeftMouseDown);
            BuyNowCommand = new DelegateCommand(OnBuy);
            VerifyCommand = new DelegateCommand(Onverirfy);
            ActivatCommand = new DelegateCommand(OnActivat);
            CancelCommand = new DelegateCommand(OnCancel);
        }


        /// <summary>
        /// The order matters: currentFunction is read before the panel and title builders that
        /// switch on it, and featureModel is cleared before CreateRevocerPanel adds the new rows.
        /// </summary>
        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            isVerify = true;
            IsEnableSelect = true;
            isChecking = false;
            // The parameter key is the enum member's name, so the caller must store the
            // FunctionModel under that same string.
            currentFunction = parameters.GetValue<FunctionModel>(DialogWindowParameter.FunctionModel.ToString());
            featureModel.Clear();
            CreateRevocerPanel(); //选择具体功能创建相应的购买面板
            SetTracingDevice();
            CreateTitleTip();
            TracingUserAction.Instance.SubmitAction(Core.Tracing.Enum.EventCategory.ShowPage,
                Core.Tracing.Enum.EventAction.Show_Limit);
        }

        public DelegateCommand ActicateCommand { get; set; }
        public DelegateCommand BuyNowCommand { get; set; }

        /// <summary>
        /// Records the click for tracing and opens the registration panel.
        /// </summary>
        private void Acticate()
        {
            TracingUserAction.Instance.SubmitAction(Core.Tracing.Enum.EventCategory.ShowPage,
                Core.Tracing.Enum.EventAction.Limit_Click_Activate, "By:Click");
            IsShowReg = true;
        }

        /// <summary>
        /// Opens a fixed purchase page in the browser, independent of the current function.
        /// </summary>
        private void OnBuy()
        {
            WebTool.OpenWebPage("https://shop.example/de/droidkit/upgrade-android.htm?ref=chip");
        }

        /// <summary>
        /// Maps a function to its activation page type and opens the matching buy link. For
        /// example, Upgrade_OS gives Activate_Reinstall and opens
        /// URLManager.Instance.GetBuyURL(Activate_Reinstall). None, or any value without a case,
        /// keeps PageType.Activate and opens URLManager.LastBuyURL instead. The returned page type
        /// is not used by the callers here.
        /// </summary>
        private PageType Buy(FunctionModel functionModel)
        {
            SetTracingDevice();
            TracingUserAction.Instance.SubmitAction(Core.Tracing.Enum.EventCategory.ShowPage,
                Core.Tracing.Enum.EventAction.Limit_Click_Buy, "By:Click");
            PageType pageType;

            // Default for None and unlisted functions; it decides the LastBuyURL branch below.
            pageType = PageType.Activate;
            switch (functionModel)
            {
                case FunctionModel.Recover_Lost_Data:
                    pageType = PageType.Activate_Recovery; //直接去激活
                    break;
                case FunctionModel.Extract_Importtant_Data:
                    pageType = PageType.Activate_Extract; //直接去激活
                    break;
                case FunctionModel.Repair_System_Problem:
                    pageType = PageType.Activate_Fix; //直接去激活
                    break;
                case FunctionModel.Upgrade_OS:
                    pageType = PageType.Activate_Reinstall; //直接去激活
                    break;
                case FunctionModel.Clear_System_Cache:
                    pageType = PageType.Activate_Clean; //直接去激活
                    break;
                case FunctionModel.Remove_FRP_Lock:
                    pageType = PageType.Activate_Remove; //直接去激活
                    break;
                case FunctionModel.Bypass_FRP_Lock:
                    pageType = PageType.Activate_Bypass; //直接去激活
                    break;
                case FunctionModel.None:
                default:
                    break;
            }

            // Tracing is set for the page type before the browser opens.
            URLManager.SetTracing(pageType);
            WebTool.OpenWebPage(pageType == PageType.Activate
                ? URLManager.LastBuyURL
                : URLManager.Instance.GetBuyURL(pageType));
            return pageType;
        }

        /// <summary>
        /// Any left click hides the registration panel, except one whose original source is a
        /// Border named b_Account or b_Activated. A click on a child element inside those borders
        /// reports that child as OriginalSource and still hides the panel.
        /// </summary>
        private void OnLeftMouseDown(MouseButtonEventArgs obj)
        {
            if (obj.OriginalSource is Border border)
            {
                if (border.Name == "b_Account" || border.Name == "b_Activated")
                {
                    return;
                }
            }

            IsShowReg = false;
        }

        /// <summary>
        /// Returns the localized function name, or an empty string for None and any unlisted value;
        /// CreateRevocerPanel relies on that empty string to choose the generic title.
        /// </summary>
        private string GetFunctionName(FunctionModel functionModel)
        {
            string name = "";
            switch (functionModel)
            {
                case FunctionModel.Recover_Lost_Data:
                    name = GetResourceValue("Recover_Function");
                    break;
                case FunctionModel.Extract_Importtant_Data:
                    name = GetResourceValue("Extract_Function");
                    break;
                case FunctionModel.Repair_System_Problem:
                    name = GetResourceValue("Repair_Function");
                    break;
                case FunctionModel.Upgrade_OS:
                    name = GetResourceValue("Upgrade_Function");
                    break;
                case FunctionModel.Clear_System_Cache:
                    name = GetResourceValue("Clear_Function");
                    break;
                case FunctionModel.Remove_FRP_Lock:
                    name = GetResourceValue("Remove_Fcuntion");
                    break;
                case FunctionModel.Bypass_FRP_Lock:
                    name = GetResourceValue("ByPass_Function");
                    break;
            }

            return name;
        }

        //创建右侧面板
        private void CreateRevocerPanel()
        {
            // An empty name means no specific function, so the generic limit title is used.
            string name = GetFunctionName(currentFunction);
            if (string.IsNullOrEmpty(name))
            {
                Title = GetResourceValue("DroidKit_Limit_Title");
            }
            else
            {
                CreateTitle(name);
            }

            //创建限制详情
            if (currentFunction == FunctionModel.None)
            {
                // The all-functions view returns before Tip is assigned, so on this path Tip keeps
                // whatever value it held before.
                CreareAllLimitView();
                return;
            }

            // The tip format is filled with the fixed count 1 for a single function.
            Tip = GetResourceValue("Activate_Title_Tip").Format(1);
            CeaateViewList(currentFunction);
        }

        /// <summary>
        /// Sets Title from the current function. None falls through without assigning, leaving
        /// Title unchanged.
        /// </summary>
        private void CreateTitle(string name)
        {
            switch (currentFunction) //标题
            {
                case FunctionModel.Recover_Lost_Data:
                    Title = GetResourceValue("Harass_Recovery_Title");
                    break;
                case FunctionModel.Extract_Importtant_Data:
                    Title = GetResourceValue("Harass_Extract_Title");
                    break;
                case FunctionModel.Repair_System_Problem:
                    Title = GetResourceValue("Harass_Fix_Title");
                    break;
                case FunctionModel.Upgrade_OS:
                    Title = GetResourceValue("Harass_Reinstall_Title");
                    break;
                case FunctionModel.Clear_System_Cache:
                    Title = GetResourceValue("Harass_Clean_Title");
                    break;
                case FunctionModel.Remove_FRP_Lock:
                    Title = GetResourceValue("Harass_Unlock_Title");
                    break;
                case FunctionModel.Bypass_FRP_Lock:
                    Title = GetResourceValue("Harass_Bypass_Title");
                    break;
                case FunctionModel.None:
                    break;
            }
        }

        /// <summary>
        /// Sets the subtitle; None and any unlisted value both get the generic limit tip.
        /// </summary>
        private void CreateTitleTip()
        {
            switch (currentFunction) //副标题
            {
                case FunctionModel.None:
                    TitleTip = GetResourceValue("DroidKit_Limit_Tip");
                    break;
                case FunctionModel.Recover_Lost_Data:
                    TitleTip = GetResourceValue("Harass_Recovery_Tip");
                    break;
                case FunctionModel.Extract_Importtant_Data:
                    TitleTip = GetResourceValue("Harass_Extract_Tip");
                    break;
                case FunctionModel.Repair_System_Problem:
                    TitleTip = GetResourceValue("Harass_Fix_Tip");
                    break;
                case FunctionModel.Upgrade_OS:
                    TitleTip = GetResourceValue("Harass_Reinstall_Tip");
                    break;
                case FunctionModel.Clear_System_Cache:
                    TitleTip = GetResourceValue("Harass_Clean_Tip");
                    break;
                case FunctionModel.Remove_FRP_Lock:
                    TitleTip = GetResourceValue("Harass_Unlock_Tip");
                    break;
                case FunctionModel.Bypass_FRP_Lock:
                    TitleTip = GetResourceValue("Harass_Bypass_Tip");
                    break;
                default:
                    TitleTip = GetResourceValue("DroidKit_Limit_Tip");
                    break;
            }
        }

        /// <summary>
        /// ReadUsedTimes returns a pair of counters: Item2 is used for Clear_System_Cache and Item1
        /// for every other function, including Upgrade_OS.
        /// </summary>
        private int GetFreeUsedTimes(FunctionModel functionModel)
        {
            (int, int) UsedTimes = ServiceLocator.Current.GetInstance<IRegisterService>().ReadUsedTimes();
            return functionModel == FunctionModel.Clear_System_Cache ? UsedTimes.Item2 : UsedTimes.Item1;
        }

        /// <summary>
        /// Builds the single-function list in a fixed order, with the free rows first. Recover has
        /// 7 rows (2 free), Extract 5 (2 free), Repair 3 (1 free), Upgrade 3 (2 free), Clear 3 (2
        /// free), Remove 4 (1 free) and Bypass 4 (1 free). For Upgrade and Clear the third row also
        /// shows the remaining free uses. An unlisted function adds no rows but still sets up the
        /// view and dictionary.
        /// </summary>
        private void CeaateViewList(FunctionModel _functionModel)
        {
            // Margin and view are set before the rows are added, so the single-feature view binds
            // to the same featureModel instance that is filled below.
            BMargin = new Thickness(0, 0, 0, 34);
            ViewListContent = new SingleFeatureView();
            FeatureDic = new Dictionary<string, List<string>>();
            List<string> tmpList = new List<string>();
            string title = GetFunctionName(_functionModel);
            switch (_functionModel)
            {
                case FunctionModel.Recover_Lost_Data:
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function2"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function3"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function4"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function5"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function6"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Recover_Function7"),
                        isFree = false
                    });
                    // The indexer assignment replaces any existing value, so the same key being
                    // set again after the switch does not throw.
                    FeatureDic[title] = tmpList;
                    break;
                case FunctionModel.Extract_Importtant_Data:
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Extract_Function1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Extract_Function2"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Extract_Function3"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Extract_Function4"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Extract_Function5"),
                        isFree = false
                    });
                    break;
                case FunctionModel.Repair_System_Problem:
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Repair_Function1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Repair_Function2"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Repair_Function3"),
                        isFree = false
                    });
                    break;
                case FunctionModel.Upgrade_OS:
                    // The used count is read once; GetReminTimes turns it into the remaining-times
                    // value shown on the third row, the only row here with isFreeTimeVisibility
                    // set.
                    int UsedTime = GetFreeUsedTimes(FunctionModel.Upgrade_OS);
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Upgrade_Function1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Upgrade_Function2"),
                        isFree = true
                    });
                    // Paid row that also displays how many free uses remain.
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Upgrade_Function3"),
                        isFree = false,
                        isFreeTimeVisibility = true,
                        FreeTimes = FeatureNameTool.GetReminTimes(UsedTime)
                    });
                    break;
                case FunctionModel.Clear_System_Cache:
                    int UsedTime2 = GetFreeUsedTimes(FunctionModel.Clear_System_Cache);
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Clear_Function1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Clear_Function2"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Clear_Function3"),
                        isFree = false,
                        isFreeTimeVisibility = true,
                        FreeTimes = FeatureNameTool.GetReminTimes(UsedTime2)
                    });
                    break;
                case FunctionModel.Remove_FRP_Lock:
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Remove_Fcuntion1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Remove_Fcuntion2"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Remove_Fcuntion3"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("Remove_Fcuntion4"),
                        isFree = false
                    });
                    break;
                case FunctionModel.Bypass_FRP_Lock:
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("ByPass_Function1"),
                        isFree = true
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("ByPass_Function2"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("ByPass_Function3"),
                        isFree = false
                    });
                    featureModel.Add(new FeatureModel()
                    {
                        FeatureName = GetResourceValue("ByPass_Function4"),
                        isFree = false
                    });
                    break;
            }

            // The rows were just created after the clear in DialogOpened, so each one receives
            // exactly one Buy handler, and clicking it passes its FunctionModel to Buy.
            featureModel.ToList().ForEach(p =>
            {
                p.OnBuyEvent += e => { Buy(e); };
            });
            // Keys the dictionary by the display name, which is empty for an unlisted function.
            FeatureDic[title] = tmpList;
        }

        /// <summary>
        /// Builds one row per function, seven in all, in the order Remove, Bypass, Recover, Repair,
        /// Extract, Upgrade, Clear. Each row is created from its FunctionModel, so Buy receives
        /// that function when the row's buy event fires.
        /// </summary>
        private void CreareAllLimitView()
        {
            BMargin = new Thickness(0, 0, 0, 18d);
            ViewListContent = new AllFeatureView();
            FeatureDic = new Dictionary<string, List<string>>();
            // The order of these adds is the display order in the all-functions view.
            featureModel.Add(new FeatureModel(FunctionModel.Remove_FRP_Lock));
            featureModel.Add(new FeatureModel(FunctionModel.Bypass_FRP_Lock));
            featureModel.Add(new FeatureModel(FunctionModel.Recover_Lost_Data));
            featureModel.Add(new FeatureModel(FunctionModel.Repair_System_Problem));
            featureModel.Add(new FeatureModel(FunctionModel.Extract_Importtant_Data));
            featureModel.Add(new FeatureModel(FunctionModel.Upgrade_OS));
            featureModel.Add(new FeatureModel(FunctionModel.Clear_System_Cache));
            // Same Buy wiring as the single-function list; ToList iterates over a copy of the
            // collection.
            featureModel.ToList().ForEach(p => { p.OnBuyEvent += e => { Buy(e); }; });

            // Publishes the activation refresh so other views update whenever the all-functions
            // view is shown.
            UpdateActivateStatus();
        }


        /// <summary>
        /// Publishes FeatureActivatedEvent with a null payload; subscribers must not depend on the
        /// argument.
        /// </summary>
        private void UpdateActivateStatus()
        {
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<FeatureActivatedEvent>().Publish(null); //通知刷新首页激活状态
        }

        #region 购买下激活命令

        public DelegateCommand VerifyCommand { get; set; }
        public DelegateCommand ActivatCommand { get; set; }
        public DelegateCommand CancelCommand { get; set; }

        /// <summary>
        /// Bindable flag that DialogOpened and OnCancel reset to true.
        /// </summary>
        public bool isVerify
        {
            get => _isVerify;
            set => SetProperty(ref _isVerify, value);
        }

        /// <summary>
        /// Checks the inputs in order and stops at the first failure, leaving its message in Error:
        /// Email must be non-empty, OrderID must be non-empty, the date must not be past the
        /// cutoff, and OrderID must be in GermanRG.CustomerCode. Email is only checked for
        /// emptiness. On success the registration is recorded and the dialog closes.
        /// </summary>
        private void Onverirfy()
        {
            //1.先核实信息不能为空
            Error = "";
            // Error is cleared above, so each attempt shows only its own message.
            if (string.IsNullOrEmpty(Email))
            {
                Error = GetResourceValue("Active_PlaceHolder_Account");
                return;
            }

            if (string.IsNullOrEmpty(OrderID))
            {
                Error = GetResourceValue("Active_PlaceHolder_Code");
                return;
            }

            // The network date is used when available; if it is null, the local clock is used
            // instead.
            DateTime? httpWebdate = RegisterTools.GetInstence().GetHttpWebDate();
            if (httpWebdate == null)
            {
                httpWebdate = DateTime.Now;
            }

            // A fixed cutoff moment: once the chosen date is later, every attempt ends here with
            // the expired message.
            DateTime expirydDate = new DateTime(2023, 10, 31, 23, 59, 59);
            if (httpWebdate > expirydDate)
            {
                Error = GetResourceValue("Activate_Expired");
                return;
            }

            // The entered OrderID must be contained in GermanRG.CustomerCode; a failure shows the
            // generic feature error.
            if (!GermanRG.CustomerCode.Contains(OrderID))
            {
                Error = GetResourceValue("feature_error");
                return;
            }

            // Registration is set both in memory and in the config node, and then the activation
            // refresh is published.
            GermanRG.IsRegister = true;
            ConfigTool.Instance.SetValueOfSecondNode(CRootKey.IsRegister, CSecondNodeKey.IsRegister, true);
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<FeatureActivatedEvent>().Publish(null); //通知刷新首页激活状态

            // Runs on a worker thread: after a 2-second pause it hides the panel, closes this
            // dialog with true and opens the result window.
            FunctionInvoke.InvokeByThread(() =>
            {
                Thread.Sleep(2000);
                IsShowReg = false;
                CloseDialog(true);
                OpenDialogWindow(DialogWindowName.WindowGermanRGResultWindow);
            });
        }

        /// <summary>
        /// Handles an error raised by the register service during BindFeature. It first
        /// unsubscribes itself, so each request handles at most one error. An empty Result is
        /// reported as a network failure. Otherwise every row whose PrimaryID is in productID is
        /// flagged with the returned text, and that text also goes to Error.
        /// </summary>
        private void HttpResquest_ErrorEvent(Service.DllResSvrLibrary.Resister.VerifyResult obj)
        {
            SetTracingDevice();
            TracingUserAction.Instance.SubmitAction(Core.Tracing.Enum.EventCategory.ShowPage,
                Core.Tracing.Enum.EventAction.Limit_Activate_Result, "Email:" + Email + ",Result: False");
            // Unsubscribing here pairs with the subscription made for each request in
            // ActivatSingleProduct.
            httpResquest.ErrorEvent -= HttpResquest_ErrorEvent;
            if (string.IsNullOrEmpty(obj.Result))
            {
                Error = GetResourceValue("activate_error_disinternet");
                return;
            }

            // productID holds the ids sent to BindFeature, so only the rows in this request are
            // marked.
            ActivatedFeatureList.ToList().ForEach(i =>
            {
                if (productID.Contains(i.PrimaryID))
                {
                    i.isRequesError = true;
                    i.RequestErrorStr = obj.Result;
                }
            });
            Error = obj.Result;
        }

        /// <summary>
        /// Hides the registration panel and resets isVerify; the entered Email and OrderID are
        /// kept.
        /// </summary>
        private void OnCancel()
        {
            IsShowReg = false;
            isVerify = true;
        }

        /// <summary>
        /// Activates the selected rows of ActivatedFeatureList. Selection is disabled first, and
        /// nothing is sent when no row is selected.
        /// </summary>
        private void OnActivat() //激活产品
        {
            TracingUserAction.Instance.SubmitAction(Core.Tracing.Enum.EventCategory.ShowPage,
                Core.Tracing.Enum.EventAction.Limit_Click_Confirm, "By:Click");
            IsEnableSelect = false;
            // ToList copies the selected rows so the list can change while the request runs.
            List<FeatureModel> featureModels =
                ActivatedFeatureList.Where(j => j.IsSelected).ToList(); //有哪些行被选中
            if (featureModels.Count == 0)
            {
                return;
            }

            ActivatSingleProduct(featureModels);
        }

        /// <summary>
        /// Runs BindFeature for the selected rows on a worker thread, then applies each result on
        /// the main thread. When the thread completes, the order state is synced on a task and
        /// selection is enabled again. A separate thread closes the dialog after 2 seconds.
        /// </summary>
        private void ActivatSingleProduct(List<FeatureModel> SelectProduct)
        {
            // productID is set before the worker starts so the error handler and the result loop
            // see this request's ids.
            productID = SelectProduct.Select(i => i.PrimaryID).ToList();
            isChecking = true;
            IsEnableSelect = false;
            // Subscribing inside the worker, before the call, lets an error raised by BindFeature
            // reach HttpResquest_ErrorEvent. productID is passed by reference, so the loops below
            // read whatever the service left in it.
            FunctionInvoke.InvokeByThread(() =>
            {
                httpResquest.ErrorEvent += HttpResquest_ErrorEvent;
                //验证Email Code是否存在，以及是
                List<ProductConifginfo> result = httpResquest.BindFeature(Email, OrderID, ref productID);
                // The checking state ends as soon as BindFeature returns, before the results are
                // applied on the main thread.
                isChecking = false;
                // Row properties and the collection are changed on the main thread because the
                // view binds to them.
                FunctionInvoke.InvokeByMainThread(() =>
                {
                    bool isToolKit = false;
                    result.ForEach(i =>
                    {
                        if (i != null)
                        {
                            FeatureModel temp =
                                ActivatedFeatureList.FirstOrDefault(j => j.PrimaryID == i.productID);
                            // An empty Limit means the bind succeeded. Any other value marks the
                            // row as an error, and the text shown depends on the value.
                            temp.isActivity = string.IsNullOrEmpty(i.Limit);
                            temp.isError = !string.IsNullOrEmpty(i.Limit);
                            string name = FeatureNameTool.GetName(i.CurrentFeatrue, FeatureEnun.feature, ref isToolKit);
                            temp.StateStr = GetResourceValue("Activate_Actvited");
                            // Example: a Limit of "bind" gives isActivity false, isError true and
                            // the feature_bind message with the feature name inserted; any value
                            // other than "expire" or "bind" gets the generic feature_error
                            // message.
                            if ("expire".Equals(i.Limit))
                            {
                                temp.RequestErrorStr = GetResourceValue("feature_expire").Format(name);
                                temp.isRequesError = true;
                            }
                            else if ("bind".Equals(i.Limit))
                            {
                                temp.RequestErrorStr = GetResourceValue("feature_bind").Format(name);
                                temp.isRequesError = true;
                            }
                            else if (!string.IsNullOrEmpty(i.Limit))
                            {
                                temp.isRequesError = true;
                                temp.RequestErrorStr = GetResourceValue("feature_error").Format(name);
                            }

                            // A successful bind marks the matching order record, so the later
                            // SyncSingleOrder sends it as bound.
                            if (string.IsNullOrEmpty(i.Limit))
                            {
                                orderInfo.Where(j => j.id == i.productID).FirstOrDefault().hasBindCode = "true";
                            }
                        }
                    }); //数据处理
                    // Every row whose id remains in productID is marked active, and any active row
                    // without an error is selected.
                    ActivatedFeatureList.ToList().ForEach(i =>
                    {
                        if (productID.Any(p => p == i.PrimaryID))
                        {
                            i.isActivity = true;
                        }

                        if (!i.isError && i.isActivity) //验证通过 设置为激活状态
                        {
                            i.IsSelected = true;
                        }
                    });
                    ActivatedFeatureList.Desc(j => j.isActivity);
                    UpdateActivateStatus();
                });
            }, "", null, isDone =>
            {
                // The completion callback starts the order sync on a separate task and re-enables
                // selection without waiting for the sync to finish.
                FunctionInvoke.InvokeByTaskFactory(() =>
                {
                    httpResquest.SyncSingleOrder(orderInfo, Email.Trim(), OrderID.Trim());
                });
                IsEnableSelect = true;
            });
            // This timer starts alongside the bind thread and does not wait for it, so the dialog
            // may close before the results are applied.
            FunctionInvoke.InvokeByThread(() =>
            {
                Thread.Sleep(2000);
                IsShowReg = false;
                CloseDialog(true);
            });
        }

        /// <summary>
        /// Rebuilds ActivatedFeatureList from order records; one row is made per order. The
        /// ProductID is an AES encryption of Email + OrderID + id. Rows without an error and not
        /// active are preselected and counted for the tip; the others get a Buy handler. Example:
        /// orders with errors "", "" and "bind" give a count of 2, and the third row shows
        /// Activate_Morethan.
        /// </summary>
        private void CreateActivatedFeatureView(List<OrderInfo> orderInfo)
        {
            ActivatedFeatureList.Clear();
            orderInfo.ForEach(i =>
            {
                FeatureModel FModel = new FeatureModel();
                string featureName = "";
                // For a plain feature order, only the first entry of the feature list names the
                // row.
                if (i.limitFeature == "feature")
                {
                    featureName = i.feature[0]; //只取第一个功能来展示名称
                }

                bool isToolkit = false;
                FModel.PrimaryID = i.id;
                // Email and OrderID must already be set, because they are part of the encrypted
                // identifier.
                FModel.ProductID = AESManage.AESEncrypt(Email + OrderID + i.id.ToString());
                FeatureEnun featureEnun = FeatureEnun.feature;
                // limitFeature picks the naming mode: "fullToolkit" or "Toolkit" give those enum
                // values, and anything else is treated as a single feature.
                if (i.limitFeature == "fullToolkit")
                {
                    featureEnun = FeatureEnun.fullToolkit;
                }
                else if (i.limitFeature == "Toolkit")
                {
                    featureEnun = FeatureEnun.Toolkit;
                }

                FModel.FeatureName = FeatureNameTool.GetName(featureName, featureEnun, ref isToolkit);
                FModel.StateStr = GetResourceValue("Activate_CanActicate");
                FModel.isToolKit = isToolkit;
                // GetName reports through isToolkit whether this is a toolkit; if so, each feature
                // is listed by its single-feature name.
                if (isToolkit)
                {
                    FModel.FeatureList.Clear();
                    i.feature.ForEach(p =>
                    {
                        string name = FeatureNameTool.GetName(p, FeatureEnun.feature,
                            ref isToolkit); //转成单个功能名称
                        FModel.FeatureList.Add(name);
                    });
                }


                if (i.hasBindCode == "true")
                {
                    FModel.isActivity = false; //已经激活
                    FModel.StateStr = GetResourceValue("Activate_Actvited");
                }
                else
                {
                    FModel.isActivity = false; //没有激活
                }

                // Any non-empty error string marks the row as an error; the checks below only
                // change its status text.
                if (string.IsNullOrEmpty(i.error))
                {
                    FModel.isError = false;
                }
                else
                {
                    FModel.isError = true;
                }

                // "expire" has priority: an error containing both "expire" and "bind" shows the
                // expired text.
                if (i.error.Contains("expire"))
                {
                    FModel.StateStr = GetResourceValue("Activate_Expired"); //已过期
                }
                else if (i.error.Contains("bind"))
                {
                    FModel.StateStr = GetResourceValue("Activate_Morethan"); //已超绑定数
                }

                ActivatedFeatureList.Add(FModel);
            });
            // Counts the preselected rows for the tip text.
            int availableCount = 0;
            ActivatedFeatureList.ToList().ForEach(i =>
            {
                // Rows in error or already active are not selected; they get a Buy handler
                // instead, so the user can purchase.
                if (!i.isError && !i.isActivity) //可激活产品
                {
                    availableCount++;
                    i.IsSelected = true;
                }
                else
                {
                    i.OnBuyEvent += e => { Buy(e); };
                }
            });

            // The tip shows the number of rows that can be activated.
            Tip = GetResourceValue("Activate_Title_Tips").Format(availableCount);
            ActivatedFeatureList.Desc(j => j.isError);
        }

        #endregion
    }
}
