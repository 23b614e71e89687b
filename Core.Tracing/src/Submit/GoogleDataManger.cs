/*
 * Queues Google Analytics hits as full request URLs and sends them one at a time from background
 * threads. WrapGoogleMessage builds a URL from a parameter dictionary and the TracingUserAction
 * singleton's settings. SendMessageToGoogleAnalytics queues that URL, then either starts a sender
 * thread that drains the shared static queue or, when ukase is set, writes the whole queue to a
 * file in the app data folder. The constructor reloads that file, so hits held back in one run are
 * sent in the next. Device type, model and version feed custom dimensions cd4 to cd6, falling back
 * to the local Windows values.
 */
using System;
using Core.Tracing.Utilities;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

using Utilities.AppTool;
using Utilities.FileOperation;
using Core.Tracing.Model;

namespace Core.Tracing.Submit
{
    /// <summary>
    /// Google Analytics Tracker
    /// </summary>
    internal class GoogleDataManger
    {
        #region field
        private const int msgLimit = 10;
        private const double durationSecond = 10;
        /// <summary>
        /// Volatile so that the unlocked null check in CreateInstance sees an instance only after
        /// it is fully built.
        /// </summary>
        private static volatile GoogleDataManger _instance = null;
        private static readonly object lockHelper = new object();
        private static readonly object lockQueue = new object();
        private double currentTime;
        /// <summary>
        /// Static and shared by every thread. All access goes through lockQueue, except the
        /// constructor's reload, which runs before the instance is published.
        /// </summary>
        private static Queue<string> _googleMsgQueue;
        /// <summary>
        /// Set by LoadDataFromFile to the file named data in the app data folder;
        /// SerializeMsgToFile writes to the same path.
        /// </summary>
        private static string seriPath = "";
        #endregion

        #region properties
        public string DeviceType { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceVersion { get; set; }

        #endregion

        #region method
        /// <summary>
        /// CheckPlatform first clears all three device values if any one is empty, so a partial
        /// SetDevice call falls back to these defaults. Example: type "Android", model "Pixel" and
        /// version null give "Windows".
        /// </summary>
        internal string PlatformType
        {
            get
            {
                CheckPlatform();
                if (!string.IsNullOrEmpty(DeviceType))
                {
                    return DeviceType;
                }
                return "Windows";
            }
        }

        internal string PlatformModel
        {
            get
            {
                CheckPlatform();
                if (!string.IsNullOrEmpty(DeviceModel))
                {
                    return DeviceModel;
                }
                // Without a device model, this reports the bitness of the operating system, not of
                // the process.
                if (!Environment.Is64BitOperatingSystem)
                {
                    return "32";
                }
                return "64";
            }
        }

        internal string PlaformVersion
        {
            get
            {
                CheckPlatform();
                if (!string.IsNullOrEmpty(DeviceVersion))
                {
                    return DeviceVersion;
                }
                // Only the major part of the version is sent, e.g. "6" for 6.2.
                return Environment.OSVersion.Version.Major.ToString();
            }
        }

        /// <summary>
        /// Double-checked locking: the second null check inside the lock stops two threads that
        /// both passed the first check from building two instances.
        /// </summary>
        public static GoogleDataManger CreateInstance()
        {
            if (_instance == null)
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                    {
                        _instance = new GoogleDataManger();
                    }
                }
            }
            return _instance;
        }

        private double lastTime = DateTime.Now.Ticks / 10000000d;
        private AtomControl atomControl = new AtomControl();

        public event Action<string> TestAction = o => { };
        /// <summary>
        /// The queue is created before LoadDataFromFile fills it with hits saved earlier, so those
        /// go out ahead of new ones.
        /// </summary>
        private GoogleDataManger()
        {
            _googleMsgQueue = new Queue<string>();
            LoadDataFromFile();
        }

        private void CheckPlatform()
        {
            if (string.IsNullOrEmpty(DeviceType) || string.IsNullOrEmpty(DeviceModel) || string.IsNullOrEmpty(DeviceVersion))
            {
                DeviceType = "";
                DeviceModel = "";
                DeviceVersion = "";
            }
        }

        /// <summary>
        /// Moves every saved hit into the live queue, then deletes the file. The deletion also
        /// matters because BinarySerialize.Serialize will not write over an existing file. If
        /// deserialization fails, queue is null, nothing is moved, and the file is still deleted.
        /// </summary>
        private static void LoadDataFromFile()
        {
            seriPath = Path.Combine(ApplicationTool.GetAPPDATAPath(), "data");
            if (File.Exists(seriPath))
            {
                Queue<string> queue = BinarySerialize.Deserialize<Queue<string>>(seriPath);
                try
                {
                    if (queue != null && queue.Count > 0)
                    {
                        while (true)
                        {
                            if (queue.Count < 1)
                            {
                                break;
                            }
                            string item = queue.Dequeue();
                            _googleMsgQueue.Enqueue(item);
                        }
                    }
                    FileTool.DeleteFile(seriPath);
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("google data dequeue exception:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// The hit is queued before any thread starts, so even with ukase set it is among the hits
        /// written to file. With ukase set, the thread writes out every pending hit instead of
        /// sending. Otherwise it starts a sender only when the flag shows none is running.
        /// </summary>
        public void SendMessageToGoogleAnalytics(Dictionary<string, string> parameters, bool ukase = false, bool isEvent = true)
        {
            string googleMsgCell = WrapGoogleMessage(parameters);
            if (string.IsNullOrEmpty(googleMsgCell))
            {
                return;
            }
            lock (lockQueue)
            {
                _googleMsgQueue.Enqueue(googleMsgCell);
            }
            Thread thread = new Thread(() =>
            {
                currentTime = DateTime.Now.Ticks / 10000000d;
                if (ukase)
                {
                    SerializeMsgToFile();
                    return;
                }
                // 0 means no sender thread is draining the queue; the sender sets it back to 0
                // once it finds the queue empty.
                if (atomControl.Control == 0)
                {
                    atomControl.Control = 1;
                    new Thread(() =>
                    {
                        while (true)
                        {
                            string googleMsgCell2;
                            // Only the dequeue is under the lock. The network call below runs
                            // outside it, so callers adding hits are not blocked while a request
                            // is in flight.
                            lock (lockQueue)
                            {
                                if (_googleMsgQueue.Count < 1)
                                {
                                    break;
                                }
                                googleMsgCell2 = _googleMsgQueue.Dequeue();
                            }
                            SendMsgToGoogle(googleMsgCell2);
                        }
                        atomControl.Control = 0;
                    })
                    { Name = "google-send-tracker" }.Start();
                }
            })
            { Name = "SendMessageToGoogleAnalyticsThread" };
            thread.Start();
        }

        /// <summary>
        /// Builds the server address plus "?" plus the fixed Measurement Protocol fields: v
        /// protocol version, an app name, tid tracking ID, av app version, cid client ID, t hit
        /// type, ua user agent and ul language. Then it appends cd1 to cd8 and the caller's pairs.
        /// Example: with AppVersion empty, av is "1.0.0".
        /// </summary>
        private string WrapGoogleMessage(Dictionary<string, string> parameters)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append(TracingUserAction.Instance.TrackingServer + "?");

            //基本参数
            string type = "event";
            string v = "1";
            string ver = "1.0.0";
            TracingUserAction tracker = TracingUserAction.Instance;
            if (!string.IsNullOrEmpty(tracker.AppVersion))
            {
                ver = tracker.AppVersion;
            }
            string baseParameters = string.Format("v={0}&an={1}&tid={2}&av={3}&cid={4}&t={5}&ua={6}&ul={7}",
                v, tracker.appName, tracker.trackID, ver, tracker.ComputerID, type, tracker.UserAgent, tracker.CurrentLanguage);
            msg.Append(baseParameters);
            // A null parameters skips both the custom dimensions and the custom parameters below.
            if (parameters != null)
            {
                AddParameter(msg, "cd1", tracker.TrackSource);
                AddParameter(msg, "cd2", TracingUserAction.Instance.CD2);
                AddParameter(msg, "cd3", tracker.TrackVersion);
                AddParameter(msg, "cd4", PlatformType);
                AddParameter(msg, "cd5", PlatformModel);
                AddParameter(msg, "cd6", PlaformVersion);
                AddParameter(msg, "cd7", TracingUserAction.CD7);
                AddParameter(msg, "cd8", TracingUserAction.CD8);
            }

            //自定义参数
            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    AddParameter(msg, item.Key, item.Value);
                }
            }
            //平台信息参数
            DeviceType = "";
            return msg.ToString();
        }

        /// <summary>
        /// Pairs with a null or empty value are left out entirely; e.g. an unset TrackVersion adds
        /// no cd3.
        /// </summary>
        private void AddParameter(StringBuilder sb, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                sb.Append("&" + key + "=" + value);
            }
        }

        /// <summary>
        /// 序列化到文件中待下次发送
        /// </summary>
        private void SerializeMsgToFile()
        {
            // Drains the queue into a local copy under the lock and writes that copy after
            // releasing it, so file I/O never holds up enqueuing.
            Queue<string> queue = new Queue<string>();
            lock (lockQueue)
            {
                while (true)
                {
                    if (_googleMsgQueue == null || _googleMsgQueue.Count < 1)
                    {
                        break;
                    }
                    string item = _googleMsgQueue.Dequeue();
                    queue.Enqueue(item);
                }
            }
            BinarySerialize.Serialize(queue, seriPath);
        }

        /// <summary>
        /// Sends one hit by passing the whole URL to NetClient.DownloadString and ignores the
        /// response. A failed request is logged and the hit is dropped, not requeued. The client is
        /// disposed in every case.
        /// </summary>
        public void SendMsgToGoogle(string googleMsgCell)
        {
            if (string.IsNullOrEmpty(googleMsgCell))
            {
                return;
            }
            Core.BasicHttpLib.NetClient _webReq = null;
            try
            {
                _webReq = new Core.BasicHttpLib.NetClient();
                _webReq.DownloadString(googleMsgCell);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Request google analyse exception:" + ex.Message);
                return;
            }
            finally
            {
                if (_webReq != null)
                {
                    _webReq.Dispose();
                    _webReq = null;
                }
            }
        }
        #endregion
    }
}
