/*
 * Builds and sends the client's licensing requests. Each public call fills the shared
 * RegistedModel with email, order ID and a machine code from RegisterTools, copies those into a
 * PostData, serializes it to JSON without nulls, formats the endpoint URL from RegisterTools.Host
 * and hands it to a fresh RegisterVerifyManager with a 10 second timeout. Activation and binding
 * forward that manager's ErrorEvent to this class's own event; consume and check do not, so their
 * failures show only as an empty list.
 */
using Newtonsoft.Json;
using Service.DllResSvrLibrary.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Utilities.AppTool;
using Utilities.Config;
using Utilities.Extensions;
using Utilities.Plist;

namespace Service.DllResSvrLibrary.Resister
{
    public class RegisterManager
    {

        public event Action<VerifyResult> ErrorEvent;

        private bool isRegisted;
        public bool IsRegisted
        {
            get
            {
                return isRegisted;
            }
            set
            {
                isRegisted = value;
            }
        }
        /// <summary>
        /// Shared across calls and overwritten by every CreateParameter or CreateBind, so it holds
        /// only the latest request's email, order ID and machine code.
        /// </summary>
        private RegistedModel registedModel = new RegistedModel();


        /// <summary>
        /// Set once by the constructor; stays null if the config folder lookup throws.
        /// </summary>
        private string configPath;
        public RegisterManager()
        {
            GetConfigPath();
        }


        /// <summary>
        /// 验证是否激活
        /// </summary>
        /// <returns></returns>
        public bool VerifyActivated()
        {
            bool flag = false;
            if (!string.IsNullOrEmpty(configPath) && File.Exists(configPath))
            {
                var nodeInFo = PListReadWrite.readPlist(configPath) as Dictionary<string, object>;
                if (nodeInFo != null && nodeInFo.ContainsKey("Regist"))
                {
                    object obj = nodeInFo["Regist"];
                }
            }
            return flag;
        }

        private void GetConfigPath()
        {
            try
            {
                // Any exception from the folder lookup is traced and swallowed, so constructing
                // the manager does not fail on it.
                configPath = Path.Combine(ApplicationTool.GetAppConfigSaveFolderPath(), "ConfigReg.plist");
            }
            catch (Exception e)
            {
                Trace.TraceInformation("Get regist config path failed: " + e.Message);
            }
        }
        /// <summary>
        /// 激活
        /// </summary>
        /// <param name="email"></param>
        /// <param name="orderID"></param>
        public List<OrderInfo> Activated(string email, string orderID)
        {

            PostData data = CreateParameter(email, orderID);
            string json = GetJson(data);
            string url = StringExtension.Format(RegisterTools.activiteUrl, RegisterTools.Host);
            RegisterVerifyManager manager = new RegisterVerifyManager();
            // Re-raises the per-request manager's errors on this instance's ErrorEvent, so
            // subscribers here get the status and body of a failed activation.
            manager.ErrorEvent += (arg) =>
            {
                ErrorEvent?.Invoke(arg);
            };
            // On a non-OK status the manager raises the event and returns an empty list; on OK it
            // returns the detail list of the parsed Order.
            return manager.OnlineGetOrderInfo(url, 10000, "POST", json);
        }
        /// <summary>
        /// NullValueHandling.Ignore drops unset properties; for activation, actoin, _sign,
        /// featureRegistersId, deviceNumber and deviceName are null, so the JSON carries only
        /// email, orderId, clientSideId, machineCode, machineName and platform.
        /// </summary>
        private string GetJson(PostData data)
        {
            return JsonConvert.SerializeObject(data, new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            });
        }

        private PostData CreateParameter(string email, string orderID)
        {
            registedModel.Email = email;
            registedModel.OrderID = orderID;
            // Called with default arguments, so the machine code comes from the volume serial or
            // registry product ID path and is cached after the first success.
            registedModel.MachineCode = RegisterTools.GetInstence().GetComputerCpuID();
            PostData data = new PostData();
            data.email = registedModel.Email;
            data.orderId = registedModel.OrderID;
            data.clientSideId = registedModel.ClintID;
            data.platform = registedModel.Platform;
            data.machineCode = registedModel.MachineCode;
            // The logged-in user's name is what gets sent as the machine name.
            data.machineName = Environment.UserName;
            return data;
        }

        public List<ProductInfo> BindAccount(string email, string orderID, List<int> RegisterIDs)
        {
            PostData data = CreateBind(email, orderID, RegisterIDs);
            string json = GetJson(data);
            string url = StringExtension.Format(RegisterTools.bindUrl, RegisterTools.Host);
            RegisterVerifyManager manager = new RegisterVerifyManager();
            manager.ErrorEvent += (arg) =>
            {
                ErrorEvent?.Invoke(arg);
            };
            // The bind reply is an object whose values are each parsed as a product list and
            // concatenated into one result.
            return manager.OnLineBindingOrder(url, 10000, "POST", json);

        }


        public List<ConsumeInfo> consume(string DeviceID, string email, string orderID, List<int> RegisterIDs, string DeviceName = "")
        {
            PostData data = CreateBind(email, orderID, RegisterIDs, DeviceID, DeviceName);
            string json = GetJson(data);
            string url = StringExtension.Format(RegisterTools.ConsumeUrl, RegisterTools.Host);
            RegisterVerifyManager manager = new RegisterVerifyManager();

            // No ErrorEvent subscription here: a failed consume yields an empty list and raises
            // nothing on this class.
            return manager.ConsumeHttpData(url, 10000, json);
        }
        public List<ConsumeInfo> Check(string DeviceID, string email, string orderID, List<int> RegisterIDs)
        {
            // Check passes no device name, so deviceName is the empty string, which unlike null is
            // still written into the JSON.
            PostData data = CreateBind(email, orderID, RegisterIDs, DeviceID);
            string json = GetJson(data);
            string url = StringExtension.Format(RegisterTools.checkUrl, RegisterTools.Host);
            RegisterVerifyManager manager = new RegisterVerifyManager();

            return manager.ConsumeHttpData(url, 10000, json);
        }
        private PostData CreateBind(string email, string orderID, List<int> RegisterIDs, string DevieID = "", string DeviceName = "")
        {
            registedModel.Email = email;
            registedModel.OrderID = orderID;
            registedModel.MachineCode = RegisterTools.GetInstence().GetComputerCpuID();
            PostData data = new PostData();
            data.email = registedModel.Email;
            data.orderId = registedModel.OrderID;
            data.clientSideId = registedModel.ClintID;
            data.platform = registedModel.Platform;
            data.machineCode = registedModel.MachineCode;
            data.machineName = Environment.UserName;
            data.featureRegistersId = RegisterIDs;
            data.deviceName = DeviceName;
            // The device number is assigned only when given, so with the empty default it stays
            // null and is left out of the JSON.
            if (!string.IsNullOrEmpty(DevieID))
            {
                data.deviceNumber = DevieID;
            }
            return data;
        }
    }
    /// <summary>
    /// Request body for every endpoint; property names are written as-is into the JSON, so renaming
    /// one changes the field name the server receives.
    /// </summary>
    public class PostData
    {
        public string email { set; get; }
        public string orderId { set; get; }
        public string clientSideId { set; get; }
        public string machineCode { set; get; }
        public string machineName { set; get; }

        public string actoin { set; get; }
        public List<int> featureRegistersId { set; get; }
        public string deviceNumber { set; get; }
        public string deviceName { set; get; }

        public string _sign { set; get; }
 
        /// <summary>
        /// Defaults to Win, and CreateParameter and CreateBind reassign it from
        /// RegistedModel.Platform, which also defaults to Win.
        /// </summary>
        public string platform{set;get;} = "Win";
            
    }
}
