/*
 * Keeps a local record of activated orders and of which order row currently provides each feature
 * code (35-001 to 35-007), both stored in the database at RegisterTools.conifgpath. Order rows
 * come back from RegisterManager calls and are saved through ConfigInfoRecordDb with email and
 * order id AES-encrypted, while ProductConifgDb holds the feature-to-row mapping. At startup,
 * SyncRegisterInfo reads the stored rows and either re-activates each distinct email/order pair
 * online, refreshes the rows and rebuilds the mapping in UpdateProduct, or falls back to a local
 * check. VerifyOrder and ComsumeDevice resolve a feature code to its mapping, then to its order
 * row, decrypt the credentials and call the remote service, falling back to stored device data or
 * to a CommitDevice table when the call yields nothing. Two encrypted usage counters are also kept
 * in ConfigTool.
 */
using Project.DB.Config;
using Project.DB.Config.Model;
using Service.DllResSvrLibrary.Model;
using Service.DllResSvrLibrary.Resister;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Utilities.AES;
using Utilities.Config;
using EncryptAndDecrypt = Utilities.EncryptAndDecrypt;

namespace Service.DllResSvrLibrary
{
    /// <summary>
    /// The only instance state is ErrorEvent; every method opens its own ConfigInfoRecordDb or
    /// ProductConifgDb on the same path, so calls share data only through the database file.
    /// </summary>
    public class RegisterService : IRegisterService
    {
        /// <summary>
        /// Raised with errors from RegisterManager only in ActivateFeature and BindFeature; the
        /// managers created in other methods are not subscribed, so their errors do not reach it.
        /// </summary>
        public event Action<Resister.VerifyResult> ErrorEvent;
        public RegisterService()
        {
        }

        /// <summary>
        /// Each counter is read from config and decrypted. A value that does not parse as an
        /// integer is treated as 3, and "3" is written back encrypted so later reads get 3. For
        /// example, a stored value that decrypts to "1" returns 1, and an unparsable one returns 3.
        /// </summary>
        public (int upgradeUsedCounter, int cleanUsedCounter) ReadUsedTimes()
        {
            var configTool = ConfigTool.Instance;
            var upgradeNumber = BaseAES.DecryptData(configTool.GetValueOfSecondNode<string>(CRootKey.RIB_Service, CSecondNodeKey.upgradeNishimsUsedTime));
            var cleanNumber = BaseAES.DecryptData(configTool.GetValueOfSecondNode<string>(CRootKey.RIB_Service, CSecondNodeKey.cleanNishimsUsedTiem));
            var usedTimes = 0;
            var dict = new Dictionary<string, int>();
            if (int.TryParse(upgradeNumber, out usedTimes))
            {
                dict.Add("upgradeos", usedTimes);
            }
            else
            {
                // Repairs the stored upgrade counter so it matches the default returned here.
                dict.Add("upgradeos", 3);
                configTool.SetValueOfSecondNode(CRootKey.RIB_Service, CSecondNodeKey.upgradeNishimsUsedTime, BaseAES.EncryptData(3.ToString()));
            }
            if (int.TryParse(cleanNumber, out usedTimes))
            {
                dict.Add("clean", usedTimes);
            }
            else
            {
                // Same default and write-back for the clean counter.
                dict.Add("clean", 3);
                configTool.SetValueOfSecondNode(CRootKey.RIB_Service, CSecondNodeKey.cleanNishimsUsedTiem, BaseAES.EncryptData(3.ToString()));
            }
            var upgradeosCount = dict.ContainsKey("upgradeos") ? dict["upgradeos"] : 0;
            var cleanCount = dict.ContainsKey("clean") ? dict["clean"] : 0;
            return (upgradeosCount, cleanCount);

        }



        /// <summary>
        /// 更新WMI接口的使用次数
        /// </summary>
        /// <param name="key">WMI的类型</param>
        /// <param name="count">需要更新的次数</param>
        public void UpdateUsedTimes(string key, int count)

        {
            // Any key other than "upgradeos" updates the clean counter. The count is stored as its
            // decimal string encrypted, which is the form ReadUsedTimes parses.
            if (key == "upgradeos")
            {
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.RIB_Service, CSecondNodeKey.upgradeNishimsUsedTime, BaseAES.EncryptData(count.ToString()));
            }
            else
            {
                ConfigTool.Instance.SetValueOfSecondNode(CRootKey.RIB_Service, CSecondNodeKey.cleanNishimsUsedTiem, BaseAES.EncryptData(count.ToString()));
            }

        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool SyncRegisterInfo(Action<List<CurrentExpiredFeature>> callback = null)
        {
            var result = false;
            // Without the config file and main table, sync stops before any network call and the
            // callback is never invoked.
            if (!this.IsExistCongfigfile())
            {
                return false;
            }
            RegisterManager registerManager = new RegisterManager();
            // Loads every stored order row; an empty table ends sync with false.
            List<OrderInfomation> DbOrder = GetAllOrderInfo();
            if (!DbOrder.Any())
            {
                Trace.TraceInformation("Local RegisterDB Table is not date!");
                return false;
            }
            // Keeps the first row for each ProductID; the online path gets this deduplicated list,
            // while the offline path gets the full list.
            List<OrderInfomation> exist = new List<OrderInfomation>();
            foreach (OrderInfomation item in DbOrder)
            {
                if (!exist.Any(j => j.ProductID == item.ProductID))
                {
                    exist.Add(item);
                }
            }
            // Network reachability alone chooses between re-activating online and checking stored
            // rows.
            if (RegisterTools.GetInstence().VerifyInternetConnected())
            {
                result = OnlineCheck(registerManager, exist);
            }
            else
            {
                result = LocalCheck(DbOrder);
            }
            // The expiry list is built from the product table after sync, so it reflects any
            // mapping changes UpdateProduct just made.
            if (callback != null)
            {
                this.IsExpiration(callback);
            }

            return result;
        }

        /// <summary>
        /// 本地检查
        /// </summary>
        /// <param name="DbOrder">本地注册表的内容</param>
        /// <returns></returns>
        private static bool LocalCheck(List<OrderInfomation> DbOrder)
        {
            // Returns true only if some stored row has both OrderID and Email null or empty. For
            // example, two rows that both carry an email give false, and an empty list gives
            // false.
            bool result;
            if (DbOrder.Count == 0)
            {
                result = false;
            }
            else
            {
                result = DbOrder.Any((j) => string.IsNullOrEmpty(j.OrderID) && string.IsNullOrEmpty(j.Email));
            }
            return result;
        }

        /// <summary>
        /// 网络检查
        /// </summary>
        /// <param name="registerManager">功能管理类</param>
        /// <param name="exist">去重之后的注册表中unity信息</param>
        /// <returns></returns>
        private bool OnlineCheck(RegisterManager registerManager, List<OrderInfomation> exist)
        {
            bool result;
            // Maps each decrypted email to the order numbers already sent. When several product
            // rows share an email/order pair, Activated is called once, using the first such row.
            Dictionary<string, List<string>> areadyRequest = new Dictionary<string, List<string>>();
            foreach (OrderInfomation item in exist)
            {
                if (item == null)
                {
                    continue;
                }
                // Rows hold encrypted values; the remote call needs them decrypted.
                var email = EncryptAndDecrypt.AESManage.AESDecrypt(item.Email);
                var orderNumber = EncryptAndDecrypt.AESManage.AESDecrypt(item.OrderID);

                // False for a null email, so such rows are skipped. Also false for a pair already
                // sent.
                if (CheckAreadyRequest(areadyRequest, email, orderNumber))
                {
                    // The pair is recorded before the call, so it is not retried for later rows
                    // even if this call returns nothing.
                    AddRequestToAreadyRequest(areadyRequest, email, orderNumber);
                    var orderinfos = registerManager.Activated(email, orderNumber);
                    // Only a non-empty response rewrites local rows; an empty one leaves them as
                    // they are.
                    if (orderinfos.Any())
                    {
                        this.UpdateLocalConfig(orderinfos, item);
                    }
                }
            }
            // Runs after every pair is refreshed, so the feature mapping is rebuilt from the
            // updated rows.
            this.UpdateProduct();
            // The result depends only on whether any deduplicated row existed, not on what the
            // activations returned.
            if (exist.Count == 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Takes email and order id in plain form. UpdateLocalConfig encrypts them only when it
        /// inserts a row whose id is not yet stored.
        /// </summary>
        public void SyncSingleOrder(List<OrderInfo> orderInfo, string email, string Orderid)
        {
            RegisterManager registerManager = new RegisterManager();
            OrderInfomation reqesut = new OrderInfomation();
            reqesut.Email = email;
            reqesut.OrderID = Orderid;
            this.UpdateLocalConfig(orderInfo, reqesut);

        }

        /// <summary>
        /// Reconciles each of the seven feature codes with the order rows. A mapped code whose row
        /// is not bound moves to another error-free row carrying that feature, or is removed if
        /// there is none. An unmapped code gets the first error-free, bound row carrying it.
        /// </summary>
        private void UpdateProduct()
        {
            var orderlist = GetAllOrderInfo();
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            List<ProductConifginfo> product = productConifgDb.GetConfigInfo();
            List<MainConfigInfo> mainlist = new List<MainConfigInfo>();
            var featurelist = new List<string> { "35-001", "35-002", "35-003", "35-004", "35-005", "35-006", "35-007" };

            featurelist.ForEach(i =>
            {
                // Branches on whether the product table already maps this feature code.
                if (product.Select(j => j.CurrentFeatrue).Contains(i))
                {
                    var buff = product.First(j => j.CurrentFeatrue == i);
                    // First requires the mapped product id to still be among the order rows,
                    // otherwise it throws. The mapping is reconsidered only when that row has no
                    // bind code.
                    if (!orderlist.First(j => j.ProductID == buff.productID).hadBindCode)
                    {
                        // Replacement candidates must carry the feature, belong to a different
                        // product and have no error. Unlike the insert branch, they need not be
                        // bound.
                        var other = orderlist.Where(p => p.Features.Contains(i) && p.ProductID != buff.productID && string.IsNullOrEmpty(p.error));
                        var other_order = other?.FirstOrDefault();
                        if (other_order != null)
                        {
                            ProductConifginfo pro = new ProductConifginfo();
                            pro.productID = other_order.ProductID;
                            pro.CurrentFeatrue = i;
                            pro.OrderID = other_order.OrderID;
                            pro.ExpriedTime = other_order.OverTime;
                            // Set when more than one candidate exists; for example, two other rows
                            // carrying 35-003 give true.
                            pro.iSexistOther = other.Count() > 1 ? true : false;
                            productConifgDb.UpdateOrderInfo(pro);
                        }
                        else
                        {
                            // With no candidate left, the mapping for the unbound product id is
                            // deleted.
                            productConifgDb.DeleteProduct(buff.productID);

                        }
                    }
                }
                else
                {
                    // Only error-free rows with hadBindCode true can create a new mapping.
                    var item = orderlist.Where(p => p.Features.Contains(i) && string.IsNullOrEmpty(p.error) && p.hadBindCode == true);
                    var intable = item?.FirstOrDefault();
                    if (intable != null)
                    {
                        ProductConifginfo pro = new ProductConifginfo();
                        pro.productID = intable.ProductID;
                        pro.CurrentFeatrue = i;
                        pro.OrderID = intable.OrderID;
                        // Stores an empty string instead of null when the row has no expiry.
                        pro.ExpriedTime = string.IsNullOrEmpty(intable.OverTime) ? "" : intable.OverTime;
                        pro.iSexistOther = item.Count() > 1 ? true : false;
                        productConifgDb.InsertOrderInfo(pro);

                    }
                }

            });
        }
        /// <summary>
        /// 将订单信息存起来
        /// </summary>
        /// <param name="areadyRequest">订单信息</param>
        /// <param name="email">email</param>
        /// <param name="order">订单信息</param>
        private void AddRequestToAreadyRequest(Dictionary<string, List<string>> areadyRequest, string email, string order)
        {
            // Creates the list on the first order for an email, and appends afterwards.
            if (!areadyRequest.ContainsKey(email))
            {
                areadyRequest.Add(email, new List<string> { order });
            }
            else
            {
                areadyRequest[email].Add(order);
            }
        }
        /// <summary>
        /// 判断emial底下有符合条件的
        /// </summary>
        /// <param name="areadyRequest">发送的请求的email</param>
        /// <param name="email">email</param>
        /// <param name="order">订单信息</param>
        /// <returns></returns>
        private bool CheckAreadyRequest(Dictionary<string, List<string>> areadyRequest, string email, string order)
        {
            if (email == null)
            {
                return false;
            }
            // True when the email is unseen, or seen without this order. For example, with
            // {"e":["1"]}, ("e","2") gives true and ("e","1") gives false.
            return !areadyRequest.ContainsKey(email) || (areadyRequest.ContainsKey(email) && areadyRequest[email].FirstOrDefault(p => p == order) == null);
        }
        /// <summary>
        /// 注册接口
        /// </summary>
        /// <param name="email"></param>
        /// <param name="orderid"></param>
        /// <returns></returns>
        public List<OrderInfo> ActivateFeature(string email, string orderid)
        {
            // The main table is created before the empty-input check, so it exists even when no
            // activation follows.
            var configinfodb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            if (!configinfodb.CheckTable(typeof(MainConfigInfo)))
            {
                //创建新的
                configinfodb.CreateTable(false, 0, typeof(MainConfigInfo));
            }
            RegisterManager registerManager = new RegisterManager();
            // Relays manager errors to this class's ErrorEvent for the length of this call.
            registerManager.ErrorEvent += (Resister.VerifyResult arg) =>
            {
                ErrorEvent?.Invoke(arg);
            };

            // Empty email or order id returns an empty list without contacting the service.
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(orderid))
            {
                return new List<OrderInfo>();
            }

            var ret = registerManager.Activated(email, orderid);
            // Only a non-empty response is saved.
            if (!ret.Any()) return ret;
            SaveOrder(email, orderid, configinfodb, ret);
            return ret;

        }

        /// <summary>
        /// 将订单信息注入到本地数据库
        /// </summary>
        /// <param name="email"></param>
        /// <param name="orderid"></param>
        /// <param name="configInfoRecordDb"></param>
        /// <param name="order">用来激活账户的信息</param>
        private void SaveOrder(string email, string orderid, ConfigInfoRecordDb configInfoRecordDb, List<OrderInfo> order)
        {
            // Email and order id are stored encrypted; GetAllOrderInfo returns them still
            // encrypted, and callers decrypt them.
            var emailEncryt = EncryptAndDecrypt.AESManage.AESEncrypt(email);
            var orderNumberEncryt = EncryptAndDecrypt.AESManage.AESEncrypt(orderid);
            var registerInfoEncryt = EncryptAndDecrypt.AESManage.AESEncrypt(email + orderid);
            foreach (var item in order)
            {
                if (item == null)
                {
                    continue;
                }
                // register_info differs per product row because the id is appended before
                // encryption. For example, email e, order o and id 7 give the encryption of e + o
                // + "7".
                var Id = EncryptAndDecrypt.AESManage.AESEncrypt(email + orderid + item.id.ToString());
                MainConfigInfo orderinfo = new MainConfigInfo();
                orderinfo.id = item.id;
                orderinfo.register_info = Id;
                orderinfo.Order_Id = orderNumberEncryt;
                orderinfo.Email = emailEncryt;
                orderinfo.feature_id = item.feature_id;
                orderinfo.max_bind = item.max_bind;
                orderinfo.max_used = item.max_used;
                orderinfo.expiration_at = item.expiration_at;
                orderinfo.status = item.status;
                orderinfo.limitFeature = item.limitFeature;
                orderinfo.plan_type = item.plan_type;
                orderinfo.created_at = item.created_at;
                orderinfo.updated_at = item.updated_at;
                var feature = "";
                // Joins features with a leading ':'; for example, ["35-001","35-002"] gives
                // ":35-001:35-002". GetAllOrderInfo splits on ':' and drops empty parts, so this
                // form and the trailing-':' form used in UpdateLocalConfig read back the same way.
                item.feature.ForEach(p =>
                {
                    feature = feature + ":" + p;
                });
                orderinfo.feature = feature;
                orderinfo.alreadyBindCount = item.alreadyBindCount;
                // Stored as given; GetAllOrderInfo treats a row as bound only when this equals
                // exactly "true".
                orderinfo.hasBindCode = item.hasBindCode;
                string devices = "";
                item.used_device.ForEach(p =>
                {
                    devices = devices + ":" + p;
                });
                orderinfo.used_device = devices;
                orderinfo.error = item.error;

                // One insert per returned product; existing rows are not checked here.
                configInfoRecordDb.InsertOrderInfo(orderinfo);
            }

        }

        /// <summary>
        /// 获取本地数据库的所有信息
        /// </summary>
        /// <returns></returns>
        public List<OrderInfomation> GetAllOrderInfo()
        {

            // Returns an empty list when the main table is missing, and returns null when mapping
            // rows throws.
            ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);


            if (!configInfoRecordDb.CheckTable(typeof(MainConfigInfo)))
            {
                return new List<OrderInfomation>();
            }
            List<MainConfigInfo> order = configInfoRecordDb.GetConfigInfo();
            List<OrderInfomation> orderInfomations = new List<OrderInfomation>();
            try
            {
                // Email, OrderID and RegisterInfo are copied still encrypted. Features becomes
                // null when the column is null, and userDevice becomes null when the column is
                // empty; IsDeviceOver treats a null device list as not over.
                order.ForEach(i =>
                {
                    OrderInfomation item = new OrderInfomation()
                    {
                        ProductID = i.id,
                        RegisterInfo = i.register_info,
                        OrderID = i.Order_Id,
                        Email = i.Email,
                        Features = i.feature == null ? null : i.feature.Split(':').ToList().Where(j => !string.IsNullOrEmpty(j)).ToList(),
                        OverTime = i.expiration_at,
                        Max_Bind_Limited = i.max_bind,
                        Max_used_Limited = i.max_used,
                        plan_type = i.plan_type,
                        error = i.error,
                        hadBindCode = i.hasBindCode == "true",
                        alreadyBindCount = i.alreadyBindCount,
                        userDevice = string.IsNullOrEmpty(i.used_device) ? null : i.used_device.Split(':').ToList().Where(j => !string.IsNullOrEmpty(j)).ToList(),
                        created_at = i.created_at,
                        updated_at = i.updated_at,
                        LimitFeature = i.limitFeature
                    };
                    orderInfomations.Add(item);
                });
            }
            catch (Exception ex)
            {
                // Any exception while mapping discards the partial list and returns null, which
                // callers must handle.
                Trace.TraceError("Get Activated faile:" + ex.Message);
                return null;
            }

            return orderInfomations;
        }

        /// <summary>
        /// 更新本地用来检测和去激活的数据库
        /// </summary>
        /// <param name="orderInfos"></param>
        private void UpdateLocalConfig(List<OrderInfo> orderInfos, OrderInfomation order)
        {

            // Existing rows are read first so each returned id can be either updated or inserted.
            ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            var orders = configInfoRecordDb.GetConfigInfo();
            //更新主表信息
            string email = order.RegisterInfo;
            orderInfos.ForEach(i =>
            {
                if (i != null)
                {
                    // For an id already stored, the update object carries no register_info,
                    // Order_Id, Email, plan_type or timestamps, but it does carry register_id,
                    // which the insert branch does not set.
                    if (orders.Where(j => j.id == i.id).Any())
                    {
                        MainConfigInfo orderinfo = new MainConfigInfo();
                        orderinfo.id = i.id;
                        orderinfo.expiration_at = i.expiration_at;
                        orderinfo.feature_id = i.feature_id;
                        orderinfo.register_id = i.register_id;
                        orderinfo.max_bind = i.max_bind;
                        orderinfo.max_used = i.max_used;
                        orderinfo.status = i.status;
                        orderinfo.alreadyBindCount = i.alreadyBindCount;
                        orderinfo.hasBindCode = i.hasBindCode;
                        string devices = "";
                        // Joins with a trailing ':'; for example, ["d1","d2"] gives "d1:d2:",
                        // which the ':' split in GetAllOrderInfo reads back as two devices.
                        i.used_device.ForEach(p =>
                        {
                            devices = devices + p + ":";
                        });
                        orderinfo.used_device = devices;
                        string feature = "";
                        i.feature.ForEach(p =>
                        {
                            feature = feature + p + ":";
                        });
                        orderinfo.feature = feature;
                        orderinfo.error = i.error;
                        orderinfo.limitFeature = i.limitFeature;
                        configInfoRecordDb.UpdateOrderColumeInfo(orderinfo);
                    }
                    else
                    {
                        MainConfigInfo orderinfo = new MainConfigInfo();
                        orderinfo.id = i.id;
                        // New rows encrypt order.Email and order.OrderID here, so the order passed
                        // in is expected to hold plain values, as SyncSingleOrder supplies.
                        orderinfo.register_info = EncryptAndDecrypt.AESManage.AESEncrypt(order.Email + order.OrderID + i.id.ToString());
                        orderinfo.Order_Id = EncryptAndDecrypt.AESManage.AESEncrypt(order.OrderID);
                        orderinfo.Email = EncryptAndDecrypt.AESManage.AESEncrypt(order.Email);
                        orderinfo.feature_id = i.feature_id;
                        orderinfo.max_bind = i.max_bind;
                        orderinfo.max_used = i.max_used;
                        orderinfo.expiration_at = i.expiration_at;
                        orderinfo.status = i.status;
                        orderinfo.plan_type = i.plan_type;
                        orderinfo.created_at = i.created_at;
                        orderinfo.updated_at = i.updated_at;
                        var feature = "";
                        i.feature.ForEach(p =>
                        {
                            feature = feature + p + ":";
                        });
                        orderinfo.feature = feature;
                        orderinfo.alreadyBindCount = i.alreadyBindCount;
                        orderinfo.hasBindCode = i.hasBindCode;
                        string devices = "";
                        i.used_device.ForEach(p =>
                        {
                            devices = devices + p + ":";
                        });
                        orderinfo.used_device = devices;
                        orderinfo.error = i.error;
                        orderinfo.limitFeature = i.limitFeature;
                        configInfoRecordDb.InsertOrderInfo(orderinfo);
                    }

                }
            });



            // Makes sure the product table exists after rows are refreshed, so UpdateProduct and
            // the lookups that follow can read it.
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            if (!productConifgDb.CheckTable(typeof(ProductConifginfo)))
            {
                productConifgDb.CreateTable(false, 0, typeof(ProductConifginfo));

            }
        }


        /// <summary>
        /// 删除订单信息
        /// </summary>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public int RemoveOrderInfo(string OrderID)
        {
            // Returns the number of removed order rows, and 0 when nothing matched.
            int num = 0;

            ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            // Removing the rows and cleaning up the product table share one transaction, which is
            // committed only when rows were removed.
            configInfoRecordDb.BeginTran();

            try
            {

                // Matches stored rows by encrypting the plain order id, so a match needs the same
                // ciphertext that SaveOrder wrote for it.
                string orderInfo = EncryptAndDecrypt.AESManage.AESEncrypt(OrderID);
                num = configInfoRecordDb.RemoveOrderInfo(orderInfo);
                if (num > 0)
                {
                    ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
                    // Product-table cleanup is keyed by the encrypted order id.
                    configInfoRecordDb.DeleteProductTable(orderInfo);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and rolled back rather than thrown; the method still returns
                // num.
                Trace.TraceError("Delete Order Or Feature failed,please check reason :" + ex.Message);
                configInfoRecordDb.RollBackTrans();

            }

            // Zero removed rows roll back and return 0.
            if (num > 0)
            {
                configInfoRecordDb.CommitTran();

            }
            else
            {
                configInfoRecordDb.RollBackTrans();
            }
            return num;
        }

        private bool IsExistCongfigfile()
        {
            // Both the file and the main table must exist for the user to count as registered.
            if (!File.Exists(RegisterTools.conifgpath))
            {
                Trace.TraceInformation("User doesn't Register!," + RegisterTools.conifgpath + " is doesn't exist");
                return false;
            }

            ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            var result = configInfoRecordDb.CheckTable(typeof(MainConfigInfo));
            return result;
        }

        /// <summary>
        /// Collects mappings whose order row has error "expire" and passes them to the callback. A
        /// missing product table returns without invoking the callback.
        /// </summary>
        private void IsExpiration(Action<List<CurrentExpiredFeature>> callback)
        {
            List<CurrentExpiredFeature> currentExpireds = new List<CurrentExpiredFeature>();
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            if (!productConifgDb.CheckTable(typeof(ProductConifginfo)))
            {
                return;

            }

            var ConfigInfo = productConifgDb.GetConfigInfo();
            var orderlist = GetAllOrderInfo();
            foreach (var item in ConfigInfo)
            {
                var order = orderlist.FirstOrDefault(j => j.ProductID == item.productID);
                // A mapping with no matching order row ends the method, and the callback is not
                // invoked, even for items already collected.
                if (order == null) return;
                if ("expire".Equals(order.error))
                {
                    // isExitsOtherOrder is true when a row with a different product id also lists
                    // this feature. OrderID is decrypted for the caller.
                    var deleteOrder = orderlist.Where(j => j.ProductID != item.productID);
                    currentExpireds.Add(new CurrentExpiredFeature()
                    {
                        FeatureName = item.CurrentFeatrue,
                        LimitStr = item.Limit,
                        OrderID = EncryptAndDecrypt.AESManage.AESDecrypt(item.OrderID),
                        ProductID = item.productID,
                        isExitsOtherOrder = deleteOrder.Any(j => j.Features.Contains(item.CurrentFeatrue))

                    });
                }
            }
            if (callback != null) callback(currentExpireds);

        }
        /// <summary>
        /// productID goes in as the ids to bind and comes out as the ids actually bound. Because
        /// productid refers to the caller's list, Clear empties that list in place before the
        /// returned ids are added. For example, passing [5,6] when only 5 is bound leaves [5].
        /// </summary>
        public List<ProductConifginfo> BindFeature(string email, string orderid, ref List<int> productID)
        {
            var productid = new List<int>();
            productid = productID;
            var config = new List<ProductConifginfo>();

            RegisterManager registerManager = new RegisterManager();
            registerManager.ErrorEvent += this.RegisterManager_ErrorEvent;
            var bindList = registerManager.BindAccount(email, orderid, productid);
            productid.Clear();
            bindList.ForEach(j => productid.Add(j.id));
            productID = productid;

            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            // Creates the product table if missing, so the inserts below have a target.
            if (!productConifgDb.CheckTable(typeof(ProductConifginfo)))
            {
                productConifgDb.CreateTable(false, 0, typeof(ProductConifginfo));
            }

            // One model is built per feature code. CeateProductModel returns null for codes no
            // bound product covers, so the returned list may contain null entries.
            if (bindList.Any())
            {
                //获取订单信息
                var feature1 = CeateProductModel(bindList, "35-001", orderid);
                config.Add(feature1);

                var feature2 = CeateProductModel(bindList, "35-002", orderid);
                config.Add(feature2);

                var feature3 = CeateProductModel(bindList, "35-003", orderid);
                config.Add(feature3);

                var feature4 = CeateProductModel(bindList, "35-004", orderid);
                config.Add(feature4);

                var feature5 = CeateProductModel(bindList, "35-005", orderid);
                config.Add(feature5);

                var feature6 = CeateProductModel(bindList, "35-006", orderid);
                config.Add(feature6);

                var feature7 = CeateProductModel(bindList, "35-007", orderid);
                config.Add(feature7);

                config.ForEach(i =>
                {
                    // Only models whose Limit is empty are saved. Limit holds the product's error,
                    // so models with an error are returned but not stored.
                    if (i != null && string.IsNullOrEmpty(i.Limit))
                    {
                        productConifgDb.InsertOrderInfo(i);
                    }
                });
            }

            return config;
        }

        /// <summary>
        /// Forwards errors from the BindFeature manager to this class's subscribers.
        /// </summary>
        private void RegisterManager_ErrorEvent(Resister.VerifyResult obj)
        {
            ErrorEvent?.Invoke(obj);
        }

        /// <summary>
        /// Returns every mapping as-is; unlike IsExpiration, OrderID stays encrypted here. A
        /// missing file or table gives an empty list.
        /// </summary>
        public List<CurrentExpiredFeature> GetAllProduct()
        {
            List<CurrentExpiredFeature> currentExpireds = new List<CurrentExpiredFeature>();
            if (!File.Exists(RegisterTools.conifgpath))
            {
                return currentExpireds;
            }
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            if (!productConifgDb.CheckTable(typeof(ProductConifginfo)))
            {
                return new List<CurrentExpiredFeature>();
            }

            var ConfigInfo = productConifgDb.GetConfigInfo();
            ConfigInfo.ForEach(i =>
            {
                currentExpireds.Add(new CurrentExpiredFeature()
                {
                    FeatureName = i.CurrentFeatrue,
                    LimitStr = i.Limit,
                    OrderID = i.OrderID,
                    ProductID = i.productID,
                    ExpiredTime = i.ExpriedTime,
                    isExitsOtherOrder = i.iSexistOther
                });
            });
            return currentExpireds;

        }

        /// <summary>
        /// Requires featurCode to be mapped and its order row to exist, because product and order
        /// are dereferenced without null checks. The decrypted email and order id serve as the
        /// credentials for consume.
        /// </summary>
        public void ComsumeDevice(string deviceNumber, string DeviceName, string featurCode)
        {
            //获得录入的数据
            var product = this.GetProductInfo(featurCode);
            var order = this.GetAllOrderInfo().FirstOrDefault(j => j.ProductID == product.productID);
            string username = EncryptAndDecrypt.AESManage.AESDecrypt(order.Email);
            string password = EncryptAndDecrypt.AESManage.AESDecrypt(order.OrderID);
            var register = new List<int> { product.productID };
            RegisterManager registerManager = new RegisterManager();
            List<ConsumeInfo> result = registerManager.consume(deviceNumber, username, password, register, DeviceName);
            // On a non-empty result, the stored row whose id equals the first result's id is
            // passed to updateOrderTable.
            if (result.Any())
            {
                ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
                List<MainConfigInfo> order1 = configInfoRecordDb.GetConfigInfo(); ;
                var orderinfo = order1.Where(j => j.id == result.FirstOrDefault().id).FirstOrDefault();
                configInfoRecordDb.updateOrderTable(orderinfo);
            }
            else
            {
                // An empty result is recorded in CommitDevice with the plain email and order id
                // and the product ids as JSON; the table is created if needed.
                try
                {
                    ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
                    if (!configInfoRecordDb.CheckTable(typeof(CommitDevice)))
                    {
                        configInfoRecordDb.CreateTable(false, 0, typeof(CommitDevice));
                    }
                    CommitDevice commitDevice = new CommitDevice()
                    {
                        deviceNumber = deviceNumber,
                        Email = username,
                        OrderID = password,
                        registerID = Core.Json.JsonConvert.SerializeObject(register)
                    };
                    var ret = configInfoRecordDb.InsertCommitTable(commitDevice);
                    // A zero insert count is only logged.
                    if (ret == 0)
                    {
                        Trace.TraceError("The User Consume device commit failed,and Record to DB failed!");
                    }
                }
                catch (Exception)
                {
                    // Exceptions while recording are logged and rethrown to the caller.
                    Trace.TraceError("The User Consume device commit failed,and Record to DB failed!");
                    throw;
                }
            }

        }

        /// <summary>
        /// Expects plain email and order id, such as those stored in CommitDevice. It returns how
        /// many results consume gave and does not touch the local database.
        /// </summary>
        public int ConsumLocalRecoredDevice(string email, string Orderid, string deviceNumber, List<int> registerList, string DeviceName)
        {
            RegisterManager registerManager = new RegisterManager();
            return registerManager.consume(deviceNumber, email, Orderid, registerList, DeviceName).Count;

        }
        /// <summary>
        /// 讲用来去激活功能的订单数据整合为本地数据库修改保存的的数据形式
        /// </summary>
        /// <param name="productInfo"></param>
        /// <param name="Code">Featrue的关键词</param>
        /// <returns></returns>
        private ProductConifginfo CeateProductModel(List<ProductInfo> productInfo, string Code, string orderID)
        {
            // Picks the first product whose features contain the code. For example, with id 3
            // carrying 35-001 and id 4 carrying 35-001 and 35-002, code 35-001 gives productID 3
            // with iSexistOther true, and 35-003 gives null.
            var item = productInfo.Where(j => j.feature.Contains(Code)).FirstOrDefault();
            if (item == null)
            {
                return null;
            }
            var other = productInfo.Where(j => j.feature.Contains(Code));
            ProductConifginfo pro = new ProductConifginfo()
            {
                CurrentFeatrue = Code,
                productID = item.id,
                OrderID = EncryptAndDecrypt.AESManage.AESEncrypt(orderID),
                ExpriedTime = string.IsNullOrEmpty(item.expiration_at) ? "" : item.expiration_at,
                Limit = item.error,
                iSexistOther = other.Count()>1?true:false

            };



            return pro;
        }
        /// <summary>
        /// Fills the result in stages: not registered when the feature is unmapped, then expiry
        /// from the order row's error, then the device limit.
        /// </summary>
        public VerifyResult VerifyOrder(string deviceNumber, string featurCode)
        {
            VerifyResult result = new VerifyResult();
            //1、是否激活
            var product = this.GetProductInfo(featurCode);

            if (product == null)
            {
                result.isRegister = false;
                return result;
            }
            result.isRegister = true;
            // The mapped order row is assumed to exist; order is dereferenced directly.
            var order = this.GetAllOrderInfo().FirstOrDefault(j => j.ProductID == product.productID);
            result.isExpired = "expire".Equals(order.error) ? true : false;

            //2、是否设备超出数量
            if (string.IsNullOrEmpty(deviceNumber))
            {
                result.isDeviceOver = false;
                return result;
            }
            RegisterManager registerManager = new RegisterManager();
            var email = EncryptAndDecrypt.AESManage.AESDecrypt(order.Email);
            var password = EncryptAndDecrypt.AESManage.AESDecrypt(order.OrderID);
            var productsID = new List<int> { product.productID };
            var checkAccount = registerManager.Check(deviceNumber, email, password, productsID);
            // The server's limit and device list are used when Check returns data; otherwise the
            // stored row's values are used.
            if (checkAccount != null && checkAccount.Count > 0)
            {
                var checkResult = checkAccount.FirstOrDefault();
                result.isDeviceOver = this.IsDeviceOver(checkResult.max_used, checkResult.used_device, deviceNumber);

            }
            else
            {//否则 进行本地的计算
                result.isDeviceOver = this.LocalVerifyDeviceCount(deviceNumber, order.ProductID);

            }
            return result;
        }

        /// <summary>
        /// 本地验证
        /// </summary>
        /// <param name="deviceNumber"></param>
        /// <param name="productID"></param>
        /// <returns></returns>
        private bool LocalVerifyDeviceCount(string deviceNumber, int productID)
        {
            // Uses the limit and device list stored from the last activation or sync.
            var order = this.GetAllOrderInfo().FirstOrDefault(j => j.ProductID == productID);
            return this.IsDeviceOver(order.Max_used_Limited, order.userDevice, deviceNumber);
        }
        /// <summary>
        /// 计算设备是否可用
        /// </summary>
        /// <param name="maxLimit"></param>
        /// <param name="devices"></param>
        /// <param name="deviceNumber"></param>
        /// <returns></returns>
        private bool IsDeviceOver(int maxLimit, List<string> devices, string deviceNumber)
        {
            //表示无数值
            if (maxLimit == -1) return false;
            // Over only when the limit is not -1, the list is non-null and non-empty, the device
            // is not already listed, and the list size has reached the limit. For example, limit 2
            // with [a,b] and device c gives true, limit 3 gives false, and device a gives false.
            if (devices == null) return false;
            if (devices.Count == 0) return false;
            if (devices.Contains(deviceNumber)) return false;
            if (maxLimit > devices.Count) return false;
            return true;
        }
        /// <summary>
        /// 获得当前激活的产品状态
        /// </summary>
        /// <param name="featurCode">35-00x </param>
        /// <returns></returns>
        private ProductConifginfo GetProductInfo(string featurCode)
        {
            //首先检索productConfig
            if (!File.Exists(RegisterTools.conifgpath)) return null;
            // Returns null when the file, the product table or a mapping for the code is missing;
            // otherwise it returns the first matching mapping.
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            if (!productConifgDb.CheckTable(typeof(ProductConifginfo)))
            {
                return null;

            }
            var buff = productConifgDb.GetConfigInfo();
            if (buff == null)
            {
                return null;
            }
            var product = buff.FirstOrDefault(j => j.CurrentFeatrue == featurCode);
            return product;

        }


        //---------------v4.1需求变更

        public List<CommitDeviceModel> GetCommitDeviceList()
        {
            // A missing table is created and an empty list is returned.
            List<CommitDeviceModel> commitDeviceModels = new List<CommitDeviceModel>();
            var configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            if (!configInfoRecordDb.CheckTable(typeof(CommitDevice)))
            {
                //创建表
                configInfoRecordDb.CreateTable(false, 0, typeof(CommitDevice));
                return commitDeviceModels;
            }

            var data = configInfoRecordDb.GetCommitDevices();
            if (!data.Any())
            {
                return commitDeviceModels;
            }
            data.ForEach(i =>
            {
                // deviceName is filled from deviceNumber. registerID is read back from the JSON
                // written by ComsumeDevice or InsertCommit.
                commitDeviceModels.Add(new CommitDeviceModel()
                {
                    id = i.id,
                    deviceNumber = i.deviceNumber,
                    OrderID = i.OrderID,
                    Email = i.Email,
                    deviceName = i.deviceNumber,
                    registerID = Core.Json.JsonConvert.DeserializeObjectList<int>(i.registerID)
                });

            });
            return commitDeviceModels;


        }
        /// <summary>
        /// Returns 0 without inserting when the CommitDevice table is missing; unlike
        /// GetCommitDeviceList, it does not create the table.
        /// </summary>
        public int InsertCommit(CommitDeviceModel commitDevice)
        {
            CommitDevice commit = new CommitDevice();
            commit.Email = commitDevice.Email;
            commit.OrderID = commitDevice.OrderID;
            commit.registerID = Core.Json.JsonConvert.SerializeObject(commitDevice.registerID);
            commit.deviceNumber = commitDevice.deviceNumber;
            commitDevice.deviceName = commitDevice.deviceName;
            ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            if (!configInfoRecordDb.CheckTable(typeof(CommitDevice)))
            {
                return 0;
            }
            return configInfoRecordDb.InsertCommitTable(commit);
        }
        /// <summary>
        /// Passes only OrderID, Email and deviceNumber to the removal, and returns its count.
        /// </summary>
        public int DeleteCommitData(CommitDeviceModel commitDevice)
        {
            ConfigInfoRecordDb configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            CommitDevice device = new CommitDevice();
            device.OrderID = commitDevice.OrderID;
            device.Email = commitDevice.Email;
            device.deviceNumber = commitDevice.deviceNumber;
            return configInfoRecordDb.RemoveCommitTable(device);
        }
        /// <summary>
        /// Repoints the mapping for featrueName to order row newProductionID, copying its id,
        /// encrypted Order_Id and expiry. First throws when that row is absent. The method returns
        /// true only when exactly one row is reported updated.
        /// </summary>
        public bool UpdatelocalProductConfig(string featrueName, int newProductionID)
        {
            ProductConifginfo product = new ProductConifginfo();
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            product = productConifgDb.GetConfigInfo().Where(j => j.CurrentFeatrue == featrueName).FirstOrDefault();
            var newOrder = new ConfigInfoRecordDb(RegisterTools.conifgpath).GetConfigInfo(j => j.id == newProductionID).First();
            product.ExpriedTime = newOrder.expiration_at;
            product.productID = newOrder.id;
            product.OrderID = newOrder.Order_Id;
            product.ExpriedTime = newOrder.expiration_at;
            return productConifgDb.UpdateOrderInfo(product) == 1;

        }
        /// <summary>
        /// 解绑&购买后重新绑定功能
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="featureCode"></param>
        /// <returns></returns>
        public bool AddRemoveFeature(int productID, string featureCode)
        {

            // Adds a new mapping for featureCode that points at the order row productID with an
            // empty Limit. First throws when that row is absent.
            ProductConifginfo product = new ProductConifginfo();
            var configInfoRecordDb = new ConfigInfoRecordDb(RegisterTools.conifgpath);
            var item = GetAllOrderInfo();
            var newOrder = this.GetAllOrderInfo().First(j => j.ProductID == productID);
            ProductConifgDb productConifgDb = new ProductConifgDb(RegisterTools.conifgpath);
            {

                product.CurrentFeatrue = featureCode;
                product.productID = newOrder.ProductID;
                product.OrderID = newOrder.OrderID;
                product.ExpriedTime = newOrder.OverTime;
                product.Limit = "";
                // True when another error-free row with a different product id also lists this
                // feature; rows whose Features is null are not guarded against here.
                product.iSexistOther = item.Any((j) => j.Features.Contains(featureCode) &&  j.ProductID != productID && string.IsNullOrEmpty(j.error));

                // Returns the insert's own success value.
                return productConifgDb.InsertOrderInfo(product);


            }

        }


    }
}
