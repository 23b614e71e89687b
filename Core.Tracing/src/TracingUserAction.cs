using System;
using Core.Tracing.Utilities;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using Utilities.Win32;
using System.Threading.Tasks;
using Core.Tracing.Enum;
using Core.Tracing.Submit;
namespace Core.Tracing
{
    /// <summary>
    /// userAction tracking
    /// </summary>
    public class TracingUserAction
    {
        #region public field
        /// <summary>
        /// user desktop application version
        /// <example>2.2.0.51</example>
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// computer cpu serial no
        /// </summary>
        public string ComputerID { get; set; }

        /// <summary>
        /// Track where to go
        /// i.e. DroidKit
        /// </summary>
        public string TrackSource { get; set; }

        /// <summary>
        /// Track versions
        /// </summary>
        public string TrackVersion { get; set; }

        /// <summary>
        /// Address the events are sent to, from the appSetting "TrackingServer" (a run here points it at the
        /// stand-in, e.g. http://127.0.0.1:8731/collect); unset, they go to https://www.google-analytics.com/collect.
        /// </summary>
        public string TrackingServer { get; set; } = ConfigurationManager.AppSettings["TrackingServer"] ?? "https://www.google-analytics.com/collect";

        /// <summary>
        /// Language of the app
        /// </summary>
        public string CurrentLanguage { get; set; }

        /// <summary>
        /// user http agent for operation system
        /// i.e. Opera/9.80 (Windows NT 6.2)
        /// </summary>
        public string UserAgent { get; private set; }

        /// <summary>
        /// event's current category
        /// </summary>
        public EventCategory CurrentEventCategory
        {
            // Only the setter and the SubmitAction overloads write this; nothing in this class
            // reads it back for sending.
            get => _urrentEventCategory;
            set => _urrentEventCategory = value;
        }

        /// <summary>
        /// current specific product's name where this event happen
        /// </summary>
        public string CD2
        {
            // Empty or null falls back to "DK Main", so the cd2 value sent is never empty.
            get
            {
                if (string.IsNullOrEmpty(_pcName))
                {
                    // The fallback is stored, so later reads return "DK Main" until a caller
                    // assigns a new value.
                    _pcName = "DK Main";
                }
                return _pcName;
            }
            set
            {
                _pcName = value;
            }
        }

        /// <summary>
        /// The page where the method are called after running.
        /// </summary>
        public static string CD7
        {
            // Static, so every caller shares one value; empty or null reads as "DK Main".
            get
            {
                if (string.IsNullOrEmpty(_cd7))
                {
                    _cd7 = "DK Main";
                }
                return _cd7;
            }
            set
            {
                _cd7 = value;
            }
        }

        /// <summary>
        /// The page where the method are called before executing.
        /// </summary>
        public static string CD8
        {
            // Static and shared like CD7; empty or null reads as "DK Main".
            get
            {
                if (string.IsNullOrEmpty(_cd8))
                {
                    _cd8 = "DK Main";
                }
                return _cd8;
            }
            set
            {
                _cd8 = value;
            }
        }

        /// <summary>
        /// Event Category mapping is the first parameter of EA sent to Google.
        /// </summary>
        public Dictionary<EventCategory, string> ActionHeadMapping { get; set; }

        /// <summary>
        /// Event Category mapping is the EC sent to Google.
        /// </summary>
        public Dictionary<EventCategory, string> CategoryMapping { get; set; }
        #endregion

        #region event
        /// <summary>
        /// Special handling of data sent to vkit for troubleshooting.
        /// </summary>
        public event Action<string> SubmitEvent;
        #endregion

        #region singleton patten
        /// <summary>
        /// singleton instance
        /// </summary>
        public static TracingUserAction Instance
        {
            get
            {
                // Lazy creation without a lock, so two threads reading Instance at the same moment
                // can each build an instance.
                if (_instence == null)
                {
                    _instence = new TracingUserAction();
                }
                return _instence;
            }
        }
        #endregion

        #region private field
        /// <summary> 
        /// tracking id for tool
        /// </summary>
        public readonly string trackID = "UA-XXXXXXXX-X";

        /// <summary>
        /// direcited tracking app name
        /// </summary>
        public readonly string appName = "DroidKit";

        private EventCategory _urrentEventCategory = EventCategory.None;

        /// <summary>
        /// current barnd
        /// </summary>
        private static string _pcName;

        private static string _cd7;
        private static string _cd8;

        /// <summary>
        /// singleton instance
        /// </summary>
        private static TracingUserAction _instence;

        #endregion

        /// <summary>
        /// Starts with an empty handler, so invoking it never needs a null check.
        /// </summary>
        public event Action<string> TestAction = o => { };

        #region method
        /// <summary>
        /// private auto get value constructor
        /// </summary>
        private TracingUserAction()
        {
            // The mappings must exist before any SubmitAction call, since the overloads index them
            // directly.
            InitCategoryMapping();
            UserAgent = new UserAgent().GetUserAgent();
            Task.Factory.StartNew(() => {
                // Runs in the background, so ComputerID can still be null when the first message
                // is built; the cid field is then empty.
                ComputerID = WindowsTool.GetComputerCpuID(true);
            });
        }

        /// <summary>
        /// Event Category mapping is the EC sent to Google.
        /// Event Category mapping is the first parameter of EA sent to Google.
        /// </summary>
        private void InitCategoryMapping()
        {
            // Categories with no entry here are sent by their enum name, with underscores turned
            // into spaces later, e.g. SoftWare_Update becomes "SoftWare Update".
            CategoryMapping = new Dictionary<EventCategory, string>();
            CategoryMapping.Add(EventCategory.Recover_WhatsApp, "WhatsApp Recovery");
            CategoryMapping.Add(EventCategory.Recover_Quick, "Quick Recovery");
            CategoryMapping.Add(EventCategory.Recover_Deep, "Deep Recovery");
            CategoryMapping.Add(EventCategory.Recover_SDCard, "SD Recovery");
            CategoryMapping.Add(EventCategory.Extract_Device, "Extract Device");
            CategoryMapping.Add(EventCategory.Extract_GoogleWhatsApp, "Extract Google WhatsApp");
            CategoryMapping.Add(EventCategory.Extract_GoogleBackup, "Extract Google Backup");
            CategoryMapping.Add(EventCategory.Extract_GoogleSync, "Extract Google Sync");
            CategoryMapping.Add(EventCategory.Extract_SIMCard, "Extract SIM");
            CategoryMapping.Add(EventCategory.FixOS, "Fix OS");
            CategoryMapping.Add(EventCategory.ReinstallOS, "Reinstall OS");
            CategoryMapping.Add(EventCategory.UnlockScreen, "Unlock Screen");
            CategoryMapping.Add(EventCategory.BypassFRP, "Bypass FRP");
            CategoryMapping.Add(EventCategory.SystemClean, "Clean Junk");
            CategoryMapping.Add(EventCategory.OpenOrClose, "Open Or Close");
            CategoryMapping.Add(EventCategory.Activate, "Advertise");
            CategoryMapping.Add(EventCategory.DeviceConnection, "Device Connect");
            CategoryMapping.Add(EventCategory.FeedBack, "Feedback");

            // DeviceConnection has no entry here, so its actions go out without a prefix; e.g.
            // FixOS with Click_Repair gives "FO Click_Repair".
            ActionHeadMapping = new Dictionary<EventCategory, string>();
            ActionHeadMapping.Add(EventCategory.Recover_WhatsApp, "WR");
            ActionHeadMapping.Add(EventCategory.Recover_Quick, "QR");
            ActionHeadMapping.Add(EventCategory.Recover_Deep, "DR");
            ActionHeadMapping.Add(EventCategory.Recover_SDCard, "SR");
            ActionHeadMapping.Add(EventCategory.Extract_Device, "ED");
            ActionHeadMapping.Add(EventCategory.Extract_GoogleWhatsApp, "EGW");
            ActionHeadMapping.Add(EventCategory.Extract_GoogleBackup, "EGB");
            ActionHeadMapping.Add(EventCategory.Extract_GoogleSync, "EGS");
            ActionHeadMapping.Add(EventCategory.Extract_SIMCard, "ES");
            ActionHeadMapping.Add(EventCategory.FixOS, "FO");
            ActionHeadMapping.Add(EventCategory.ReinstallOS, "RO");
            ActionHeadMapping.Add(EventCategory.UnlockScreen, "US");
            ActionHeadMapping.Add(EventCategory.BypassFRP, "BF");
            ActionHeadMapping.Add(EventCategory.SystemClean, "CJ");
            ActionHeadMapping.Add(EventCategory.OpenOrClose, "OOC");
            ActionHeadMapping.Add(EventCategory.Activate, "AD");
            ActionHeadMapping.Add(EventCategory.FeedBack, "FD");
        }

        /// <summary>
        /// set the device at the current runtime.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="model"></param>
        /// <param name="version"></param>
        public void SetDevice(string type, string model, string version)
        {
            // Stored on the shared manager, so the values apply to every later message until
            // replaced; CheckPlatform blanks all three if any one of them is empty.
            GoogleDataManger.CreateInstance().DeviceType = type;
            GoogleDataManger.CreateInstance().DeviceModel = model;
            GoogleDataManger.CreateInstance().DeviceVersion = version;
        }

        /// <summary>
        /// Preconditions for the presence of boolean value specified condition
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        /// <param name="lable"></param>
        /// <param name="ukase">要求得不到应允</param>
        public void SubmitAction(EventCategory category, EventAction action, string lable = "", Dictionary<string, string> customDimensions = null, bool ukase = false)
        {
            // Only a None action is rejected here; a None category passes on to the next overload,
            // which rejects it.
            if (action == EventAction.None)
            {
                Trace.TraceWarning(string.Format("tracking parameters is empty, <{0}> - <{1}>", category, action));
                return;
            }
            string atcValue = action.ToString();
            if (ActionHeadMapping.ContainsKey(category))
            {
                // Joined with a single space, e.g. "WR" and "HP_Show" give "WR HP_Show";
                // underscores are turned into spaces later.
                atcValue = ActionHeadMapping[category] + " " + atcValue;
            }
            CurrentEventCategory = category;
            SubmitAction(category, atcValue, lable, customDimensions, ukase);
        }

        /// <summary>
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        /// <param name="lable"></param>
        /// <param name="ukase"></param>
        public void SubmitAction(EventCategory category, string action, string lable = "", Dictionary<string, string> customDimensions = null, bool ukase = false)
        {
            if (category == EventCategory.None)
            {
                Trace.TraceWarning(string.Format("tracking parameters is empty, <{0}> - <{1}>", category, action));
                return;
            }
            CurrentEventCategory = category;
            string eventCategory = category.ToString();
            // The mapped display name, e.g. "Quick Recovery", takes the place of the enum name.
            if (CategoryMapping.ContainsKey(category))
            {
                eventCategory = CategoryMapping[category];
            }
            SubmitAction(eventCategory, action, lable, customDimensions, ukase);
        }

        /// <summary>
        /// 记录服务器用户操作数据
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        /// <param name="lable"></param>
        public void SubmitAction(string category, string action, string lable, Dictionary<string, string> customDimensions = null, bool ukase = false)
        {
            // Overwrites the shared CD2, so cd2 always carries the category of the latest call.
            CD2 = category;
            FinalCommonCreateAction(category, action, lable, customDimensions, ukase);
        }

        /// <summary>
        /// 最终的公用方法，将用户URL数据发送到服务器
        /// </summary>
        /// <param name="eventCategory"></param>
        /// <param name="eventAction"></param>
        /// <param name="eventLable"></param>
        private void FinalCommonCreateAction(string eventCategory, string eventAction, string eventLable, Dictionary<string, string> customDimensions, bool ukase = false)
        {
            // Empty category or action drops the event, with only a trace warning.
            if (string.IsNullOrEmpty(eventCategory) || string.IsNullOrEmpty(eventAction))
            {
                Trace.TraceWarning("tracking parameters is empty, <" + eventCategory + "> - <" + eventAction + ">");
                return;
            }

            // Google gets spaces, not underscores; the shared CD values are rewritten in place, so
            // the change persists.
            eventCategory = eventCategory.Replace("_", " ");
            eventAction = eventAction.Replace("_", " ");
            CD2 = CD2.Replace("_", " ");
            CD7 = CD7.Replace("_", " ");
            CD8 = CD8.Replace("_", " ");

            //Special handling of data sent to vkit for troubleshooting.
            StringBuilder testBuilder = new StringBuilder();
            testBuilder.AppendLine(string.Format("---------------------------------------Tracing<{0}>---------------------------------------", DateTime.Now));
            testBuilder.AppendLine("ec:" + eventCategory);
            testBuilder.AppendLine("ea:" + eventAction);
            testBuilder.AppendLine("el:" + eventLable);
            testBuilder.AppendLine("");
            testBuilder.AppendLine("cd1=" + TrackSource);
            testBuilder.AppendLine("cd2=" + CD2);
            testBuilder.AppendLine("cd3=" + TrackVersion);
            testBuilder.AppendLine("cd4=" + GoogleDataManger.CreateInstance().PlatformType);
            testBuilder.AppendLine("cd5=" + GoogleDataManger.CreateInstance().PlatformModel);
            testBuilder.AppendLine("cd6=" + GoogleDataManger.CreateInstance().PlaformVersion);
            testBuilder.AppendLine("cd7=" + CD7);
            testBuilder.AppendLine("cd8=" + CD8);
            // Listeners get a readable copy of the fields before sending, whether or not the send
            // later succeeds.
            SubmitEvent?.Invoke(testBuilder.ToString());

            //other parameters
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            if (customDimensions != null)
            {
                foreach (var item in customDimensions.Keys)
                {
                    // Add throws on duplicate keys, so a custom key named "ec", "ea" or "el" makes
                    // the later Add calls fail.
                    parameters.Add(item, customDimensions[item]);
                }
            }

            eventAction = eventAction.Replace("_", " ");
            //http type and must be include
            parameters.Add("ec", eventCategory);
            parameters.Add("ea", eventAction);
            if (!string.IsNullOrEmpty(eventLable))
            {
                parameters.Add("el", TrimBackspace(eventLable));
            }
            else
            {
                // An empty label is sent as "1", so "el" is always present.
                parameters.Add("el", "1");
            }

            // min param requied
            if (parameters.Count == 0)
            {
                return;
            }
            GoogleDataManger.CreateInstance().SendMessageToGoogleAnalytics(parameters, ukase);
        }

        private string TrimBackspace(string eventLable)
        {
            // Full-width colon and semicolon become ASCII, then the spaces around them are
            // dropped, e.g. "a ： b" becomes "a:b".
            return eventLable.Replace("：", ":").Replace("；", ";")
                .Replace("; ", ";").Replace(" ;", ";")
                .Replace(": ", ":").Replace(" :", ":")
                .Trim();
        }
        #endregion
    }
}
