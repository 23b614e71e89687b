/*
 * Holds the display state for one feature entry and runs the commands a view binds to it.
 * Activation first asks the user to confirm. It then moves to a background registration thread,
 * decrypts the stored email and order ID, and asks IRegisterService to bind the feature. While
 * that runs it drives IsRefresh for a busy indicator and LockVisibility for the failure state. The
 * replace command opens a dialog instead. Both paths report through RefreshView so a subscriber
 * can react, and the mouse commands toggle IsPopupOpen for a hover popup.
 */
using CommonServiceLocator;
using Module.Base.ViewModel;
using Prism.Commands;
using Project.DB.Config.Model;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Resource;
using Service.Android;
using Service.DllResSvrLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using UI.Controls;
using Utilities;
using Utilities.EncryptAndDecrypt;
using Utilities.Extensions;
using Utilities.ThreadInvoke;

namespace Module.Base.Model.Activation.Preferences
{
    public class FeatureModel : ViewModelBase
    {
        /// <summary>
        /// Starts as "--", the same placeholder Time uses, until a real value is assigned.
        /// </summary>
        public string SimpleLimited { get; set; } = "--";
        private bool isPopupOpen;
        private bool _LockVisibility;
        private bool _isRefresh;
        private string _orderID;
        private string _NameCode;
        private string _DetailLimited;
        private string _time = "--";
        private bool isLastItem;
        private bool isTimeWarning;
        private bool isCanOperation;
        private bool _isExistOther;
        private List<string> _featureList;
        /// <summary>
        /// Starts with an empty handler, so raising it works even when nothing has subscribed; true
        /// is passed when the entry's data should be reloaded.
        /// </summary>
        public event Action<bool> RefreshView = (c) => { };
        private bool _IsToolkit;
        /// <summary>
        /// 鼠标悬停
        /// </summary>
        public DelegateCommand CommandMouseOver { get; set; }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        public DelegateCommand CommandMouseLeave { get; set; }
        /// <summary>
        /// 激活命令
        /// </summary>
        public DelegateCommand<object> ActicatedCommand { get; set; }

        /// <summary>
        /// All command objects are created here, so they are ready before any binding reads them.
        /// </summary>
        public FeatureModel()
        {
            //激活
            this.CommandMouseOver = new DelegateCommand(OnCommandMouseOver);
            this.CommandMouseLeave = new DelegateCommand(OnCommandMouseLeave);
            ReplaceCommand = new DelegateCommand<object>(OnReplace);
            ActicatedCommand = new DelegateCommand<object>(OnActicated);
        }

        /// <summary>
        /// Runs only if the confirmation window returns true. On a background thread it binds
        /// ProductID to the decrypted order and email. On success it resyncs registration data and
        /// raises RefreshView(true) on the main thread when the server reports a limit. On an empty
        /// result or an error it sets LockVisibility so the failure state shows. IsRefresh is
        /// cleared in both callbacks.
        /// </summary>
        private void OnActicated(object arg)
        {
            // The tip text receives the decrypted order ID and the feature Name; the title
            // receives Name only.
            if (this.OpenConfirmationWindow(GetResourceValue("Order_Setting_Bind_Alert_Tip").Format(AESManage.AESDecrypt(orderID, false), this.Name), GetResourceValue("Order_Setting_Bind_Alert_Title").Format(Name), ConfirmWindowButtonType.OK_Hollow_Cancle))
            {
                // The work runs on the thread named ThreadNames.Registration; the first callback
                // after it handles failure and the second handles completion.
                FunctionInvoke.InvokeByThread(() =>
                {
                    IRegisterService regServcie = ServiceLocator.Current.GetInstance<IRegisterService>();
                    //要激活的功能ID
                    List<int> productIdForActivate = new List<int>
                    {
                        this.ProductID
                    };
                    // email and orderID are kept encrypted on this object and are decrypted only
                    // for the service call.
                    string email = AESManage.AESDecrypt(this.email, false);
                    // This local shadows the orderID property, so this. is needed to read the
                    // encrypted value it decrypts.
                    string orderID = AESManage.AESDecrypt(this.orderID, false);

                    //开始转圈
                    this.IsRefresh = true;

                    //正在激活时隐藏激活失败，重新激活按钮
                    this.LockVisibility = false;

                    //API激活选中功能
                    List<ProductConifginfo> result = regServcie.BindFeature(email, orderID, ref productIdForActivate);
                    // An empty list from BindFeature is treated as a failed activation.
                    if (result.Count > 0)
                    {
                        //从服务器成功获取
                        //开启线程立即刷新注册信息
                        regServcie.SyncRegisterInfo();

                        //不要比主动态中那块快
                        FunctionInvoke.InvokeByMainThread(() =>
                        {
                            // Updates to bound properties from this point run on the main thread,
                            // after SyncRegisterInfo has been started.
                            this.LockVisibility = false;
                            //激活结果项要显示
                            foreach (var item in result)
                            {
                                if (item != null)
                                {
                                    // The first non-null result with a non-empty Limit raises
                                    // RefreshView(true) once; if no result carries a Limit, no
                                    // refresh is raised.
                                    if (!string.IsNullOrEmpty(item.Limit))
                                    {
                                        //Alert:更新工具包,可以激活(因为没收到主动态服务器就返回信息了,所以刷新)
                                        this.RefreshView?.Invoke(true);
                                        this.LockVisibility = false;
                                        // This return leaves the main-thread lambda, so later
                                        // results are not examined.
                                        return;
                                    }
                                }
                            }

                        });
                    }
                    else
                    {
                        //显示激活失败
                        this.LockVisibility = true;
                    }
                }, ThreadNames.Registration, (error) =>
                {
                    // Clears the busy indicator and shows the failure state when the background
                    // work does not complete normally.
                    this.IsRefresh = false;
                    this.LockVisibility = true;
                }, (resultEve) =>
                {
                    // Clears the busy indicator whatever BindFeature returned; LockVisibility is
                    // left as the work set it.
                    this.IsRefresh = false;
                });
            }
        }
        /// <summary>
        /// 重新激活命令
        /// </summary>
        public DelegateCommand<object> ReplaceCommand { get; set; }

        /// <summary>
        /// Needs the FeatureModel passed as the command parameter. It hands the pair (NameCode,
        /// ProductID) to the CommerceUnit dialog and forwards the dialog's bool result to
        /// RefreshView.
        /// </summary>
        private void OnReplace(object obj)
        {
            if (obj is FeatureModel Model)
            {
                AddDialogWindowParameter(DialogWindowParameter.CommonStringAndInt, (Model.NameCode, Model.ProductID));
                bool Result = OpenDialogWindow(DialogWindowName.CommerceUnit, UnitResource.Commerce_Deactivation_PopupTile, true);
                RefreshView?.Invoke(Result);
            }
            else
            {
                // Any parameter that is not a FeatureModel, null included, only logs an error.
                Trace.TraceError("Replace parameter is Null");
            }
        }
        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID { get; set; }
        private void OnCommandMouseOver()
        {
            // Setting false first forces a real false-to-true change, so SetProperty notifies and
            // the popup reopens even if it was already open.
            IsPopupOpen = false;
            IsPopupOpen = true;
        }

        private void OnCommandMouseLeave()
        {
            IsPopupOpen = false;
        }

        /// <summary>
        /// 是否显示提示信息
        /// </summary>
        public bool IsPopupOpen
        {
            get { return isPopupOpen; }
            set
            {
                SetProperty(ref isPopupOpen, value);
            }
        }
        /// <summary>
        /// 锁可见性
        /// </summary>
        public bool LockVisibility
        {
            get { return _LockVisibility; }
            set { SetProperty(ref _LockVisibility, value); }
        }
        /// <summary>
        /// 刷新可见性
        /// </summary>
        public bool IsRefresh
        {
            get { return _isRefresh; }
            set { SetProperty(ref _isRefresh, value);}
        }
        /// <summary>
        /// 订单ID加密
        /// </summary>
        public string orderID
        {
            // Holds the encrypted order ID; OnActicated decrypts it each time it is needed.
            get { return _orderID; }
            set { SetProperty(ref _orderID, value); }
        }
        /// <summary>
        /// 邮件
        /// </summary>
        public string email { get; set; }
        /// <summary>
        /// 名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 功能编码
        /// </summary>
        public string NameCode
        {
            get
            {
                return _NameCode;
            }
            set
            {
                SetProperty(ref _NameCode, value);
            }
        }
        /// <summary>
        /// 订单
        /// </summary>
        public OrderModel Order { get; set; }
        /// <summary>
        /// 详细限制
        /// </summary>
        public string DetailLimited
        {
            get { return _DetailLimited; }
            set { SetProperty(ref _DetailLimited, value); }
        }
        /// <summary>
        /// 简易限制
        /// </summary>
        public string Time
        {
            // Starts as "--", which the view shows until a value is assigned.
            get { return _time; }
            set { SetProperty(ref _time, value); }
        }
        /// <summary>
        /// 最后一项
        /// </summary>
        public bool IsLastItem
        {
            get { return isLastItem; }
            set { SetProperty(ref isLastItem, value); }
        }

        /// <summary>
        /// 警告
        /// </summary>
        public bool IsTimeWarning
        {
            get { return isTimeWarning; }
            set { SetProperty(ref isTimeWarning, value); }
        }

        /// <summary>
        /// 是否可以作用
        /// </summary>
        public bool IsCanOperation
        {
            get { return isCanOperation; }
            set { SetProperty(ref isCanOperation, value); }
        }

        public bool isExistOther
        {
            get { return _isExistOther; }
            set { SetProperty(ref _isExistOther, value); }
        }

        public List<string> FeatureList
        {
            get { return _featureList; }
            set { SetProperty(ref _featureList, value); }
        }

        public bool IsToolkit
        {
            get { return _IsToolkit; }
            set { SetProperty(ref _IsToolkit, value); }
        }

    }


}
