/*
 * Builds the order list and the active-subscription list shown in the activation preferences
 * dialog, and lets the user sign out of an order. Opening the dialog calls LoadData, which runs
 * LoadInfomation on a worker thread. There, LoadOrder fetches order records from IRegisterService,
 * groups them into OrderModel rows and returns the raw records. LoadFeature then matches those
 * records against the product list to fill seven fixed feature rows. Changes to Orders and
 * Features go through FunctionInvoke.InvokeByMainThread. Unbinding a feature or signing out of an
 * order both end by calling LoadData again, so both lists are rebuilt from scratch each time.
 */
using Module.Base.Activity.Enum;
using Module.Base.Activity.Utilities;
using Module.Base.Model.Activation.Preferences;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Project.Enums.Control;
using Project.Enums.Control.ConfirmWindow;
using Project.Events;
using Service.DllResSvrLibrary;
using Service.DllResSvrLibrary.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Utilities;
using Utilities.EncryptAndDecrypt;
using Utilities.Extensions;
using Utilities.ThreadInvoke;

namespace Module.Base.ViewModel.DialogWindow.Activation.Preferences
{
    /// <summary>
    /// Dialog view model. IsLoading is true while a load or a sign-out request runs, and SwitchTip
    /// holds the heading text for the selected tab.
    /// </summary>
    public class PrefernecesViewModel : DialogWindowBase
    {
        #region Property

        private bool isLoading;
        public bool IsLoading
        {
            get { return isLoading; }
            set { SetProperty(ref isLoading, value); }
        }

        private string _SwitchTip;
        public string SwitchTip
        {
            get { return _SwitchTip; }
            set { SetProperty(ref _SwitchTip, value); }
        }
        #endregion

        #region Command

        public DelegateCommand CommandScrollChanged { get; set; }
        /// <summary>
        /// Receives a tab key as its parameter; OnSwitch compares the key's string form with "C1".
        /// </summary>
        public DelegateCommand<object> SwitchCommand { get; set; }

        #endregion

        #region Model
        public ObservableCollection<FeatureModel> Features { get; set; }
        public ObservableCollection<OrderModel> Orders { get; set; }
        #endregion
        public PrefernecesViewModel()
        {
            Features = new ObservableCollection<FeatureModel>();
            Orders = new ObservableCollection<OrderModel>();
            this.CommandScrollChanged = new DelegateCommand(OnCommandScrollChanged);
            this.SwitchCommand = new DelegateCommand<object>(OnSwitch);
        }

        /// <summary>
        /// 切换页面事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnSwitch(object obj)
        {
            // The key "C1" selects the user-subscription title, and any other key selects the
            // orders title.
            if (obj.ToString() == "C1")
            {
                SwitchTip = GetResourceValue("DroidKit_User_SwitchActiva_Title");
            }
            else
            {
                SwitchTip = GetResourceValue("DroidKit_Orders_SwitchActiva_Title");
            }
        }

        /// <summary>
        /// The data is reloaded every time the dialog opens, after the base class has handled the
        /// parameters.
        /// </summary>
        public override void DialogOpened(IDialogParameters parameters)
        {
            base.DialogOpened(parameters);
            LoadData();
        }

        /// <summary>
        /// 加载订单和订阅信息
        /// </summary>
        private void LoadData()
        {
            // The tip goes back to the user-subscription title on every load, including reloads
            // started by unbinding or by sign-out.
            SwitchTip = GetResourceValue("DroidKit_User_SwitchActiva_Title");
            IsLoading = true;
            // The service calls run on a thread named Request_Order_Thread, and the lambda passed
            // last sets IsLoading back to false.
            FunctionInvoke.InvokeByThread(() => LoadInfomation(), "Request_Order_Thread", null, final =>
            {
                IsLoading = false;
            });
        }

        private void OnCommandScrollChanged()
        {
            // Works on a copy of Orders and sets IsPopupOpen to false on each order, so a scroll
            // closes any open order popup.
            Orders.ToList().ForEach(p => p.IsPopupOpen = false);
        }

        /// <summary>
        /// 加载订单和订阅信息
        /// </summary>
        private void LoadInfomation()
        {
            // Order matters: LoadFeature needs the raw records that LoadOrder returns to look up
            // the limits and error state for each product.
            List<OrderInfomation> orderInfomation = LoadOrder();
            LoadFeature(orderInfomation);
        }

        /// <summary>
        /// 加载订单和订阅信息
        /// </summary>
        private List<OrderInfomation> LoadOrder()
        {
            // Orders is changed only through InvokeByMainThread here, and this clear is queued
            // before any new order is added.
            FunctionInvoke.InvokeByMainThread(() => Orders.Clear());

            IRegisterService httpResquest = CommonServiceLocator.ServiceLocator.Current.GetInstance<IRegisterService>();

            // Passed by reference to every GetName call in this method and never reset between
            // orders; its value after each record becomes that order's IsPopupOpen.
            bool istoolkit = false;
            //获取订单
            var Dborder = httpResquest.GetAllOrderInfo();
            httpResquest.GetAllProduct();

            //按订单ID分组
            var grouplist = Dborder.GroupBy(p => p.OrderID).Select(p => p.ToList()).ToList();
            // Each group holds every record with one OrderID. For example, three records that
            // share an order ID become one OrderModel with up to three FeatureModel rows, one for
            // each record of a recognised kind.
            for (int i = 0; i < grouplist.Count; i++)
            {
                var l = grouplist[i];
                OrderModel orderModel = new OrderModel();
                // The product ID, order ID and email come from the first record in the group; the
                // order ID and email are passed through AESDecrypt(false) for display.
                orderModel.ProductionID = l.FirstOrDefault().ProductID;
                orderModel.OrderID = l.FirstOrDefault().OrderID.AESDecrypt(false);
                orderModel.Email = l.FirstOrDefault().Email.AESDecrypt(false);
                // Every order row gets its own sign-out command, and OnSignOut expects the
                // OrderModel as the command parameter.
                orderModel.SignOutCommand = new DelegateCommand<object>(OnSignOut);
                //一个订单添加多个，循环添加
                foreach (var item in l)
                {
                    //订阅的限额
                    var limitstr = FeatureNameTool.GetStatus(item.Max_used_Limited, item.Max_Bind_Limited, item.userDevice == null ? 0 : item.userDevice.Count, item.alreadyBindCount);

                    // The limit text counts zero devices when userDevice is null. LimitFeature is
                    // matched case-insensitively against three kinds; a record of any other kind
                    // adds no row but still updates IsPopupOpen.
                    if (item.LimitFeature.EqualsIgnoreCase("feature")) //个人订阅
                    {
                        orderModel.IsFeatrue = true;
                        // A per-feature record is named after, and shows, only its first feature
                        // code.
                        var name = FeatureNameTool.GetName(item.Features.FirstOrDefault(), FeatureEnun.feature, ref istoolkit);
                        FeatureModel model = new FeatureModel();
                        model.orderID = item.OrderID;
                        model.NameCode = item.Features.FirstOrDefault();
                        model.email = item.Email;
                        // LockVisibility is true only when the record has no bound code and no
                        // error, and only then is RefreshView hooked below.
                        model.LockVisibility = !item.hadBindCode && string.IsNullOrEmpty(item.error);
                        model.ProductID = item.ProductID;

                        // Expiry text: an "expire" error takes priority, an empty OverTime means
                        // no end date, and otherwise OverTime is parsed and shown as yyyy-MM-dd,
                        // or as "--" if it does not parse.
                        if ("expire".Equals(item.error))
                        {
                            model.Time = GetResourceValue("Activate_Expired");
                        }
                        else if (string.IsNullOrEmpty(item.OverTime))
                        {
                            model.Time = GetResourceValue("DroidKit_User_Forever");
                        }
                        else
                        {
                            DateTime time = DateTime.Now;
                            if (DateTime.TryParse(item.OverTime, out time))
                            {
                                model.Time = time.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                model.Time = "--";
                            }
                        }
                        model.DetailLimited = limitstr;
                        model.Name = name;
                        //解绑之后刷新页面
                        if (model.LockVisibility)
                        {
                            // When the row reports true, both lists are reloaded.
                            model.RefreshView += s =>
                            {
                                if (s)
                                {
                                    this.LoadData();
                                }
                            };
                        }
                        orderModel.Features.Add(model);
                    }
                    else if (item.LimitFeature.EqualsIgnoreCase("fullToolkit"))  //单订阅
                    {
                        // A full-toolkit record becomes a single row that lists the names of all
                        // its features.
                        orderModel.IsFullOrder = true;
                        var name = FeatureNameTool.GetName(string.Empty, FeatureEnun.fullToolkit, ref istoolkit);
                        FeatureModel feature = new FeatureModel();
                        // Here RefreshView is hooked whenever no code is bound, even when the
                        // record has an error, unlike the per-feature branch.
                        if (!item.hadBindCode)
                        {
                            feature.RefreshView += s =>
                            {
                                if (s)
                                {
                                    this.LoadData();
                                }
                            };
                        }

                        feature.Name = name;
                        feature.orderID = item.OrderID;
                        feature.email = item.Email;
                        feature.ProductID = item.ProductID;
                        feature.IsToolkit = true;
                        feature.FeatureList = new List<string>();
                        // Every pass writes the same Time, LockVisibility and DetailLimited
                        // values. NameCode ends up holding the last feature code, and an empty
                        // Features list leaves these fields unset.
                        item.Features.ForEach(i =>
                        {
                            var n = FeatureNameTool.GetName(i, FeatureEnun.feature, ref istoolkit);

                            if ("expire".Equals(item.error))
                            {
                                feature.Time = GetResourceValue("Activate_Expired");
                            }
                            else if (string.IsNullOrEmpty(item.OverTime))
                            {
                                feature.Time = GetResourceValue("DroidKit_User_Forever");
                            }
                            else
                            {
                                // OverTime is cut to its first ten characters without being
                                // parsed, unlike in the other two branches.
                                feature.Time = item.OverTime?.Substring(0, 10);
                            }

                            feature.LockVisibility = !item.hadBindCode && string.IsNullOrEmpty(item.error);
                            feature.DetailLimited = limitstr;
                            feature.NameCode = i;
                            feature.FeatureList.Add(n);
                        });
                        orderModel.Features.Add(feature);
                    }
                    else if (item.LimitFeature.EqualsIgnoreCase("Toolkit"))  //单订阅
                    {
                        // The Toolkit kind takes its title from a resource instead of
                        // FeatureNameTool, and it sets no order ID or email on the row.
                        string name = GetResourceValue("DroidKip_35_All");
                        FeatureModel feature = new FeatureModel();
                        feature.IsToolkit = true;
                        if (!item.hadBindCode)
                        {
                            feature.RefreshView += s =>
                            {
                                if (s)
                                {
                                    this.LoadData();
                                }
                            };
                        }
                        feature.ProductID = item.ProductID;
                        feature.Name = name;
                        feature.FeatureList = new List<string>();
                        item.Features.ForEach(i =>
                        {
                            var n = FeatureNameTool.GetName(i, FeatureEnun.feature, ref istoolkit);
                            if ("expire".Equals(item.error))
                            {
                                feature.Time = GetResourceValue("Activate_Expired");
                            }
                            else if (string.IsNullOrEmpty(item.OverTime))
                            {
                                feature.Time = GetResourceValue("DroidKit_User_Forever");
                            }
                            else
                            {
                                DateTime time = DateTime.Now;
                                if (DateTime.TryParse(item.OverTime, out time))
                                {
                                    feature.Time = time.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    feature.Time = "--";
                                }
                            }
                            feature.LockVisibility = !item.hadBindCode && string.IsNullOrEmpty(item.error);
                            feature.DetailLimited = limitstr;
                            feature.NameCode = i;
                            feature.FeatureList.Add(n);
                        });
                        orderModel.Features.Add(feature);
                    }
                    // Set after every record, so the order keeps the value left by its last
                    // record.
                    orderModel.IsPopupOpen = istoolkit;
                }
                //对订单进行信息处理
                FunctionInvoke.InvokeByMainThread(() => this.Orders.Add(orderModel));
            }

            // Whatever its records hold, the last order is flagged both as the last item and as a
            // full order.
            if (Orders.Any())
            {
                Orders.Last().IsLastItem = true;
                Orders.Last().IsFullOrder = true;
            }

            // Returns the ungrouped records, whose IDs are still in their stored form, for
            // LoadFeature to use.
            return Dborder;
        }

        //加载当前生效的订阅
        private void LoadFeature(List<OrderInfomation> orderList)
        {
            // Rebuilds Features as seven fixed rows and then fills in the rows that some product
            // covers; a row that no product covers keeps "--" in its order, limit and time fields.
            FunctionInvoke.InvokeByMainThread(() => this.Features.Clear());

            bool istoolkit = false;
            IRegisterService httpResquest = CommonServiceLocator.ServiceLocator.Current.GetInstance<IRegisterService>();
            FunctionInvoke.InvokeByMainThread(() =>
            {
                // These seven placeholders set the display order, and products are matched to them
                // by NameCode.
                this.Features.Add(GetDefault("35-004"));
                this.Features.Add(GetDefault("35-005"));
                this.Features.Add(GetDefault("35-001"));
                this.Features.Add(GetDefault("35-003"));
                this.Features.Add(GetDefault("35-002"));
                this.Features.Add(GetDefault("35-006"));
                this.Features.Add(GetDefault("35-007"));
            });
            //产品信息
            var Dbproduct = httpResquest.GetAllProduct();

            // Each product overwrites the placeholder that has its FeatureName. A later product
            // with the same feature replaces the earlier product's values but adds another
            // RefreshView handler.
            foreach (var product in Dbproduct)
            {
                //订阅可以被多个订单包含
                List<OrderInfomation> order = orderList.Where(j => j.Features.Contains(product.FeatureName)).ToList();

                // The records searched here are those whose feature list contains this product's
                // feature.
                FeatureModel model = Features.FirstOrDefault(t => t.NameCode == product.FeatureName);
                model.Order = new OrderModel()
                {
                    OrderID = product.OrderID.AESDecrypt(false),
                };
                // Every product row reloads both lists when it reports true.
                model.RefreshView += s =>
                {
                    if (s)
                    {
                        // 刷新当前页面
                        this.LoadData();
                    }
                };

                model.orderID = product.OrderID.AESDecrypt(false);
                model.ProductID = product.ProductID;
                model.NameCode = product.FeatureName;
                model.Name = FeatureNameTool.GetName(product.FeatureName, FeatureEnun.feature, ref istoolkit);
                // The limits come from the record that has both this product's ID and this
                // feature.
                OrderInfomation ord = order.FirstOrDefault(j => j.ProductID == product.ProductID);
                model.DetailLimited = FeatureNameTool.GetStatus(ord.Max_used_Limited, ord.Max_Bind_Limited, ord.userDevice == null ? 0 : ord.userDevice.Count, ord.alreadyBindCount);
                OrderInfomation orders = order.First(j => j.ProductID == product.ProductID);
                if ("expire".Equals(orders.error))
                {
                    model.Time = GetResourceValue("Activate_Expired");
                }

                // An ExpiredTime of "-1" or an empty value means no end date; otherwise it is
                // parsed and shown as yyyy-MM-dd, or as "--" when parsing fails.
                if (product.ExpiredTime == "-1" || string.IsNullOrEmpty(product.ExpiredTime))
                {
                    model.Time = GetResourceValue("DroidKit_User_Forever");
                }
                else
                {
                    DateTime expired = default(DateTime);
                    if (DateTime.TryParse(product.ExpiredTime, out expired))
                    {
                        model.Time = expired.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        model.Time = "--";
                    }
                }

                // True when a record of another product that contains this feature already has a
                // bound code.
                model.isExistOther = order.Any(j => j.ProductID != product.ProductID && j.hadBindCode);
            }

            if (Features.Any())
            {
                Features.Last().IsLastItem = true;
            }
        }

        /// <summary>
        /// Builds a placeholder row for a feature code. It takes its name from FeatureNameTool and
        /// shows "--" for the order ID, the limit and the time, with isExistOther set to false.
        /// </summary>
        private FeatureModel GetDefault(string featureName)
        {
            bool istoolkit = false;
            return new FeatureModel()
            {
                NameCode = featureName,
                Name = FeatureNameTool.GetName(featureName, FeatureEnun.feature, ref istoolkit),
                Order = new OrderModel()
                {
                    OrderID = "--",
                },
                DetailLimited = "--",
                Time = "--",
                isExistOther = false
            };
        }

        /// <summary>
        /// 退出订单
        /// </summary>
        /// <param name="obj"></param>
        private void OnSignOut(object obj)
        {
            // The order ID of the cast OrderModel is inserted into the confirmation text.
            var orderModel = obj as OrderModel;
            // Nothing happens unless the user confirms with OK.
            if (this.OpenConfirmationWindow(GetResourceValue("Order_Setting_Sign_Out_Alert_Tip")
                .Format(orderModel.OrderID), GetResourceValue("Order_Setting_Sign_Out_Alert_Title"),
                ConfirmWindowButtonType.ButtonOk_Cancel))
            {
                FunctionInvoke.InvokeByThread(new Action(() =>
                {
                    IRegisterService httpResquest = CommonServiceLocator.ServiceLocator.Current.GetInstance<IRegisterService>();

                    // The removal request runs on a worker thread, and IsLoading covers only that
                    // request.
                    IsLoading = true;
                    int count = httpResquest.RemoveOrderInfo(orderModel.OrderID);
                    FunctionInvoke.InvokeByMainThread(() =>
                    {
                        //退出成功之后，所有解绑在其他设备的订阅频次需要给+1
                        IsLoading = false;
                        // count is the result of RemoveOrderInfo. Only when it is positive are the
                        // remaining records read again, and each feature of the removed order is
                        // passed to AddRemoveFeature for every remaining record that contains that
                        // feature and has a bound code.
                        if (count > 0)
                        {
                            var Dborder = httpResquest.GetAllOrderInfo();
                            orderModel.Features.ForEach(i =>
                            {
                                foreach (var j in Dborder)
                                {
                                    if (j.Features.Contains(i.NameCode) && j.hadBindCode)
                                    {
                                        httpResquest.AddRemoveFeature(j.ProductID, i.NameCode);
                                    }
                                }
                            });
                        }

                        // The result is logged through TraceError whether or not the removal
                        // succeeded.
                        Trace.TraceError($"Delete Order Result:{count > 0}");

                        var Dbproduct = httpResquest.GetAllProduct();

                        //通知个人中心，激活状态变更
                        FeatureActivatedInfo info = new FeatureActivatedInfo();
                        // Features of products whose LimitStr is empty are reported as activated;
                        // a null product list publishes the info with no features added.
                        if (Dbproduct != null)
                        {
                            Dbproduct.ForEach(p =>
                            {
                                if (string.IsNullOrEmpty(p.LimitStr))
                                {
                                    info.Features.Add(p.FeatureName);
                                }
                            });
                        }

                        // The activation change is broadcast to other listeners through the Prism
                        // event aggregator before the lists are reloaded.
                        CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<FeatureActivatedEvent>().Publish(info);

                        //退出订单后重新请求数据
                        LoadData();
                    });
                }));
            }
        }
    }
}
