/*
 * Pairs an Android device over Wi-Fi. It fetches a QR image and token from an HTTP service, then
 * polls that service with the token on a background task until a device reports in, and finally
 * opens a WebSocket through AdWebSocketManager. Connection state reports come back through
 * ConnectStateActionHandler into the AdHttpConnectMsgQManager queue. WifiConnectQMsgEvevntMethod
 * turns each message into updates of the AndroidDeviceManager registry and into the public events.
 * The cached QR bytes are guarded by _qrLock, and only one polling task runs its body at a time,
 * under _connectLock.
 */
using Core.AndroidSupport.AndroidWebSocket;
using Core.AndroidSupport.Model;
using Core.AndroidSupport.Utility;
using Core.Json;
using Core.BasicHttpLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using WebSocket4Net;

namespace Core.AndroidSupport.MonitorDevice
{
    public class ARMonitorHttpWifiDevice
    {
        #region delegate
        public delegate void ARConnectedWifiHandler(ARDeviceInfo deviceInfo);
        public delegate void ARConnectingWifiHandler(ARDeviceInfo deviceInfo);
        public delegate void ARDisconnectWifiHandler(ARDeviceInfo deviceInfo);
        public delegate void ARConnectErrorWifiHandler(ARDeviceInfo deviceInfo, int StatusCode);
        public delegate void ARWifiQRInvalidHandler(bool isInvalid);
        public delegate void ARAppStatusHandler(ARDeviceInfo deviceInfo, int statusCode);
        #endregion

        #region event
        public event ARConnectedWifiHandler ARConnectedWifiEvent;
        public event ARConnectingWifiHandler ARConnectingWifiEvent;
        public event ARDisconnectWifiHandler ARDisconnectWifiEvent;
        public event ARConnectErrorWifiHandler ARConnectErrorWifiEvent;
        public event ARWifiQRInvalidHandler ARWifiQRInvalidEvent;
        public event ARAppStatusHandler ARAppStatusEvent;
        #endregion

        #region Atrributes
        private bool _isMonitorResult = false;
        private bool IsMonitorResult
        {
            get { return _isMonitorResult; }
            set { _isMonitorResult = value; }
        }

        private List<AndroidHttpWifiResponseTrack> _connectionCaches = new List<AndroidHttpWifiResponseTrack>();
        /// <summary>
        /// Holds the token source of each live polling task; MonitorData cancels and empties it
        /// before starting a new poll, so a fresh QR code ends the previous poll.
        /// </summary>
        private List<CancellationTokenSource> _cancelList = new List<CancellationTokenSource>();
        private object _connectLock = new object();
        private object _qrLock = new object();
        /// <summary>
        /// Counts MonitorData calls; it is only written to the console log.
        /// </summary>
        private int _connectCount = 0;

        private AdHttpConnectMsgQManager _msgQManager;
        /// <summary>
        /// QR image bytes for the current token; null means no code is valid, and
        /// RequestQuickMarkData must then fetch a new one.
        /// </summary>
        private byte[] _qR_Coder;
        #endregion

        #region method
        private static ARMonitorHttpWifiDevice _instance;
        /// <summary>
        /// Lazily creates one shared instance on the first call and returns it afterwards.
        /// </summary>
        public static ARMonitorHttpWifiDevice getInstance()
        {
            if (_instance == null)
            {
                _instance = new ARMonitorHttpWifiDevice();
            }
            return _instance;
        }
        #endregion

        public ARMonitorHttpWifiDevice()
        {
            // Subscribing here lets messages raised by the shared manager reach
            // WifiConnectQMsgEvevntMethod.
            this._msgQManager = AdHttpConnectMsgQManager.getInstence();
            this._msgQManager.WifiConnectMsgEvevnt += WifiConnectQMsgEvevntMethod;
        }

        /// <summary>
        /// Returns the cached QR bytes, or else fetches new ones. The loop calls SwitchQR until
        /// bytes arrive and gives up after five calls (count reaches 5, and 5 &gt; 4), so the
        /// result can still be null. Holding _qrLock for the whole loop makes ClearQrCoder on other
        /// threads wait until the fetch ends.
        /// </summary>
        public byte[] RequestQuickMarkData()
        {
            lock (_qrLock)
            {
                int count = 0;
                while (_qR_Coder == null)
                {
                    SwitchQR();
                    count++;
                    if (count > 4)
                    {
                        break;
                    }
                    if (_qR_Coder != null)
                    {
                        break;
                    }
                }
            }
            return _qR_Coder;
        }

        /// <summary>
        /// Stores the new bytes only when a reply was parsed; a failed request leaves the field as
        /// it was.
        /// </summary>
        private void SwitchQR()
        {
            AdWifiQuickMarkTrack result = RequestQuickMark();
            if (result != null)
            {
                this._qR_Coder = result.QR_Coder;
            }
        }

        /// <summary>
        /// Requests a QR code with a 5-second timeout, and parses the body only when the response
        /// code string equals "OK". A parsed token immediately starts a poll through MonitorData.
        /// That happens before SwitchQR stores the bytes, so the clearing done by cancelling the
        /// previous poll runs first (on this same thread, under the re-entrant _qrLock) and cannot
        /// wipe the new code.
        /// </summary>
        private AdWifiQuickMarkTrack RequestQuickMark()
        {
            AdWifiQuickMarkTrack quickMarTrack = null;
            HttpReqNetClient httpReqNetClient = new HttpReqNetClient(string.Format(AdHttpRequestURLManager.getInstance().requestWIFIURL, "qrcode?platform=win&new_uri=http://qr-link.example/"), "GET");
            httpReqNetClient.TimeOutSet(5000);
            httpReqNetClient.ContentType("application/json");
            httpReqNetClient.AddHead("access-control-allow-origin", "*");
            httpReqNetClient.AddHead("Cache-Control", "no-cache, private");
            var response = httpReqNetClient.GetHttpResponse("");
            if (response != null)
            {
                if (response.ResponseCode == HttpStatusCode.OK.ToString())
                {
                    quickMarTrack = JsonConvert.DeserializeObject<AdWifiQuickMarkTrack>(response.ResponseBody);
                    if (quickMarTrack != null)
                    {
                        MonitorData(quickMarTrack.Token);
                    }
                }
            }
            return quickMarTrack;
        }

        public void DisConnection(ARDeviceInfo deviceInfo)
        {
            if (deviceInfo != null)
            {
                AndroidDeviceManager.getInstance().DisConnected(deviceInfo);
            }
        }

        /// <summary>
        /// Treats the host as on the same LAN when a single ping succeeds. Ping.Send can throw; in
        /// MonitorData such an exception is caught and polling continues.
        /// </summary>
        private bool IsSameLAN(string ip)
        {
            bool flag = false;
            Ping p = new System.Net.NetworkInformation.Ping();
            if (p.Send(ip).Status == IPStatus.Success)
            {
                flag = true;
            }
            return flag;
        }

        #region wifi connect 
        /// <summary>
        /// Starts a background poll for the device that scans the given token. Earlier polls are
        /// cancelled first, and their registered callbacks clear the QR cache and raise
        /// ARWifiQRInvalidEvent.
        /// </summary>
        private void MonitorData(string qTrack)
        {
            if (_cancelList.Count > 0)
            {
                for (int i = 0; i < _cancelList.Count; i++)
                {
                    if (_cancelList[i].Token.CanBeCanceled)
                    {
                        _cancelList[i].Cancel();
                    }
                }
                _cancelList.Clear();
            }
            _connectCount++;
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            var cancelToken = tokenSource.Token;
            Task t = new Task(() =>
            {
                Console.WriteLine("_connectCount:" + _connectCount.ToString());
                // The body runs under _connectLock, so a new poll waits until a cancelled one has
                // left its loop.
                lock (_connectLock)
                {
                    int spanTime = 2000;
                    // With a 2000 ms span, totalTimes = 60000 / 2000 = 30. The do-while runs its
                    // body while the count goes from 30 down to 0, that is 31 times, and each
                    // round starts with a 2-second wait, so a poll lasts a little over a minute
                    // before the QR code expires.
                    int totalTimes = 60 * 1000 / spanTime;
                    AndroidHttpWifiResponseTrack responseEntity = null;
                    do
                    {
                        // WaitOne returns true as soon as the token is cancelled, which ends the
                        // task; only the cancel callback raises events then.
                        if (cancelToken.WaitHandle.WaitOne(spanTime))
                        {
                            return;
                        }
                        HttpReqNetClient httpReqNetClient = new HttpReqNetClient(string.Format(AdHttpRequestURLManager.getInstance().requestWIFIURL, qTrack), "GET");
                        httpReqNetClient.ContentType("application/json");
                        httpReqNetClient.AddHead("access-control-allow-origin", "*");
                        httpReqNetClient.AddHead("Cache-Control", "no-cache, private");
                        Console.WriteLine("wait wifi connect");
                        if (httpReqNetClient != null)
                        {
                            var response = httpReqNetClient.GetHttpResponse("");
                            if (response != null)
                            {
                                if (response.ResponseCode == HttpStatusCode.OK.ToString())
                                {
                                    try
                                    {
                                        responseEntity = JsonConvert.DeserializeObject<AndroidHttpWifiResponseTrack>(response.ResponseBody);
                                        // A reply counts only when token, ip and socketIp are all
                                        // present; otherwise the next round polls again. A
                                        // continue in a do-while still passes through the
                                        // totalTimes check, so skipped rounds use up the budget.
                                        if (responseEntity != null && responseEntity.token != null && responseEntity.ip != null && responseEntity.socketIp != null)
                                        {
                                            var temp = AndroidDeviceManager.getInstance().FindDeviceByServiceId(responseEntity.serviceId);
                                            // A device already registered under this service id,
                                            // over USB or Wi-Fi, is not connected again, and
                                            // polling goes on.
                                            if (temp != null && temp.ConnectType == DeviceConnectEnum.USB)
                                            {
                                                continue;
                                            }
                                            else if (temp != null && temp.ConnectType == DeviceConnectEnum.WiFi)
                                            {
                                                continue;
                                            }
                                            ARDeviceInfo deviceInfo = null;
                                            deviceInfo = new ARDeviceInfo();

                                            deviceInfo.IPAddressPort = responseEntity.ip;
                                            deviceInfo.DeviceName = responseEntity.deviceName;
                                            deviceInfo.SerialNumber = responseEntity.serviceId;
                                            deviceInfo.ServiceId = responseEntity.serviceId;
                                            deviceInfo.ConnectType = DeviceConnectEnum.WiFi;
                                            deviceInfo.SocketIp = responseEntity.socketIp;

                                            // For a value with exactly one colon, the host part
                                            // before it is pinged. A failed ping raises error 101
                                            // and ends the poll; any other split skips the check.
                                            string[] ret = deviceInfo.IPAddressPort.Split(':');
                                            if (ret.Length == 2)
                                            {
                                                var sum = IsSameLAN(ret[0]);
                                                if (!sum)
                                                {
                                                    ARConnectErrorWifiEvent?.Invoke(deviceInfo, 101);
                                                    break;
                                                }
                                            }
                                            ConnectDevice(deviceInfo);

                                            // Success also breaks out, so the code after the loop
                                            // runs: the QR code is cleared and marked invalid,
                                            // which makes each code single-use.
                                            break;
                                            
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        continue;
                                    }
                                    finally
                                    {
                                        // Closes the response on every path out of the try,
                                        // including break and continue.
                                        response.Close();
                                    }
                                }
                                else
                                {
                                    // A non-OK reply is only logged, and the loop polls again.
                                    Trace.TraceInformation("wifi connect status:" + response.ResponseCode);
                                }
                            }
                        }
                    } while (totalTimes-- > 0);

                    // A poll cancelled during its last request returns here, because the cancel
                    // callback has already cleared the code and raised the event.
                    if (cancelToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // Logs the ip of the last parsed reply, or a placeholder text when there was
                    // none.
                    string serviceId = "track null";
                    if (responseEntity != null)
                    {
                        serviceId = responseEntity.ip;
                    }
                    Console.WriteLine("task IP:" + serviceId);
                    // Removing its own source and clearing the cache lets the next
                    // RequestQuickMarkData call fetch a new code.
                    _cancelList.Remove(tokenSource);
                    this.ClearQrCoder();

                    ARWifiQRInvalidEvent?.Invoke(true);
                }
            }, cancelToken);

            // Runs inside Cancel on the cancelling thread, which for earlier polls is MonitorData.
            // It undoes the same state as the normal end of the task.
            cancelToken.Register(() =>
            {
                _cancelList.Remove(tokenSource);
                this.ClearQrCoder();

                ARWifiQRInvalidEvent?.Invoke(true);

                Console.WriteLine("Canceled");
            });

            // The source is listed before the task starts, so a following MonitorData call can
            // cancel it.
            _cancelList.Add(tokenSource);
            t.Start();
        }

        /// <summary>
        /// Connects a device known from ConnectData directly, without the duplicate check and LAN
        /// ping that MonitorData performs.
        /// </summary>
        public void RadarConnect(ConnectData track)
        {
            ARDeviceInfo deviceInfo = new ARDeviceInfo();

            deviceInfo.IPAddressPort = track.ip;
            deviceInfo.DeviceName = track.deviceName;
            deviceInfo.SerialNumber = track.serviceId;
            deviceInfo.ServiceId = track.serviceId;
            deviceInfo.ConnectType = DeviceConnectEnum.WiFi;
            deviceInfo.SocketIp = track.socketIp;

            ConnectDevice(deviceInfo);
        }

        /// <summary>
        /// Raises the connecting state straight through WifiConnectQMsgEvevntMethod rather than the
        /// queue, then opens the WebSocket. Both callers here pass a new ARDeviceInfo, so a new
        /// AdWebSocketManager is created, subscribed to ConnectStateActionHandler and stored on the
        /// device for reuse.
        /// </summary>
        private void ConnectDevice(ARDeviceInfo deviceInfo)
        {
            AdConnectMessageQueueStack queueStack = new AdConnectMessageQueueStack();
            queueStack.ConnectEnumType = DeviceConnectEnum.WiFi;
            queueStack.DeviceInfo = deviceInfo;
            queueStack.StatusCode = AdWifiConnStatusCode.WIFIConnecting;
            WifiConnectQMsgEvevntMethod(queueStack);
            var wsManager = deviceInfo.soketManager as AdWebSocketManager;
            if (wsManager != null)
            {
                wsManager.AddWebSocket(deviceInfo.SocketIp, deviceInfo);
            }
            else
            {
                wsManager = new AdWebSocketManager();
                wsManager.ConnectStateAction += ConnectStateActionHandler;
                wsManager.AddWebSocket(deviceInfo.SocketIp, deviceInfo);
                deviceInfo.soketManager = wsManager;
            }
        }

        /// <summary>
        /// Waits for any running RequestQuickMarkData to finish, then drops the cached code.
        /// </summary>
        public void ClearQrCoder()
        {
            lock (_qrLock)
            {
                _qR_Coder = null;
            }
        }

        /// <summary>
        /// Turns a WebSocket state report into a queue message. EventWait is set only when this
        /// message lands in an empty queue; later messages rely on that earlier signal. Doing the
        /// count check and the enqueue under EnQueueMsgLock keeps them together relative to other
        /// producers.
        /// </summary>
        private void ConnectStateActionHandler(ARDeviceInfo track, AdWifiConnStatusCode statusCode, DeviceConnectEnum connectEnumType, object par)
        {
            AdConnectMessageQueueStack queueStack = new AdConnectMessageQueueStack();
            queueStack.DeviceInfo = track;
            queueStack.ConnectEnumType = connectEnumType;
            queueStack.StatusCode = statusCode;
            queueStack.Parameter = par;
            lock (this._msgQManager.EnQueueMsgLock)
            {
                if (this._msgQManager.ConnectMsgMQ.Count == 0)
                {
                    this._msgQManager.ConnectMsgMQ.Enqueue(queueStack);
                    this._msgQManager.EventWait.Set();
                }
                else
                {
                    this._msgQManager.ConnectMsgMQ.Enqueue(queueStack);
                }
            }
        }

        /// <summary>
        /// Handles each message on its own thread-pool task. Events therefore fire off the caller's
        /// thread, and two messages may be handled at the same time.
        /// </summary>
        public void WifiConnectQMsgEvevntMethod(AdConnectMessageQueueStack queueStack)
        {
            Task.Factory.StartNew(() =>
            {
                if (queueStack != null)
                {
                    ARDeviceInfo track = null;
                    ARDeviceInfo temp = null;
                    switch (queueStack.StatusCode)
                    {
                        case AdWifiConnStatusCode.WIFIConnecting:
                            // temp is still null here and in the ConnError case, so those handlers
                            // receive a null device.
                            ARConnectingWifiEvent?.Invoke(temp);
                            break;
                        case AdWifiConnStatusCode.ConnSuccess:
                        case AdWifiConnStatusCode.Error_VIP_NOT_MATCH:
                        case AdWifiConnStatusCode.Reconnect:
                            {
                                // CreateARDeviceInfo makes an HTTP call of up to 10 seconds before
                                // the registry is checked.
                                temp = CreateARDeviceInfo(queueStack.DeviceInfo, queueStack.ConnectEnumType);
                                track = AndroidDeviceManager.getInstance().FindDeviceByServiceId(temp.ServiceId);
                                if (track != null)
                                {
                                    // A device already on USB keeps priority: the new Wi-Fi link
                                    // is disconnected and no connected event fires. A Wi-Fi entry
                                    // is replaced by the fresh one. An entry of any other type
                                    // leaves the registry unchanged, and no event fires.
                                    if (track.ConnectType == DeviceConnectEnum.USB)
                                    {
                                        this.DisConnection(temp);
                                    }
                                    else if (track.ConnectType == DeviceConnectEnum.WiFi)
                                    {
                                        AndroidDeviceManager.getInstance().RemoveDeviceByServiceId(track);
                                        AndroidDeviceManager.getInstance().AddDeviceByServiceId(temp);
                                        ARConnectedWifiEvent?.Invoke(temp);
                                    }
                                }
                                else
                                {
                                    AndroidDeviceManager.getInstance().AddDeviceByServiceId(temp);
                                    ARConnectedWifiEvent?.Invoke(temp);
                                }
                                break;
                            }
                        case AdWifiConnStatusCode.Disconnect:
                            // The event carries the registered device, or null when no device
                            // matches the service id.
                            temp = AndroidDeviceManager.getInstance().FindDeviceByServiceId(queueStack.DeviceInfo.ServiceId);
                            if (temp != null)
                            {
                                AndroidDeviceManager.getInstance().RemoveDeviceByServiceId(temp);
                            }
                            ARDisconnectWifiEvent?.Invoke(temp);
                            break;
                        case AdWifiConnStatusCode.ConnError:
                            {
                                // The error code arrives as a boxed int; any other parameter is
                                // reported as -1.
                                if (queueStack.Parameter is int)
                                {
                                    int codeInt = Convert.ToInt32(queueStack.Parameter);
                                    ARConnectErrorWifiEvent?.Invoke(temp, codeInt);
                                }
                                else
                                {
                                    ARConnectErrorWifiEvent?.Invoke(temp, -1);
                                }
                                break;

                            }
                        case AdWifiConnStatusCode.AppStatus:
                        case AdWifiConnStatusCode.COPYING:
                        case AdWifiConnStatusCode.IMPORTING:
                        case AdWifiConnStatusCode.INSTALLING:
                            // Subscribers get the numeric value of the status enum itself.
                            int temoCode = Convert.ToInt32(queueStack.StatusCode);
                            ARAppStatusEvent?.Invoke(queueStack.DeviceInfo, temoCode);
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Fills the given device in place from its HTTP info endpoint (at IPAddressPort, with a
        /// 10-second timeout) and returns the same object. Any failure is swallowed, which leaves
        /// DeviceBaseData and DeviceStorage null; the connect type is set in every case.
        /// </summary>
        private ARDeviceInfo CreateARDeviceInfo(ARDeviceInfo track, DeviceConnectEnum connectEnumType)
        {
            DeviceBaseInfo baseInfo = null;
            List<StorageModel> storeList = null;
            try
            {
                HttpReqNetClientExtend httpCli = new HttpReqNetClientExtend();
                string reqDeviceInfoURL = string.Format(AdHttpRequestURLManager.getInstance().requestDeviceInfoURL, track.IPAddressPort);

                string resMsg = httpCli.RequestHttpData(reqDeviceInfoURL, 10000, "GET", "");

                AdHttpRequestDeviceInfoTrack reqDevInfoTrack = JsonConvert.DeserializeObject<AdHttpRequestDeviceInfoTrack>(resMsg);
                if (reqDevInfoTrack != null)
                {
                    baseInfo = new DeviceBaseInfo();
                    baseInfo.androidVersion = reqDevInfoTrack.androidVersion;
                    baseInfo.appStore = reqDevInfoTrack.appStore;
                    baseInfo.deviceBrand = reqDevInfoTrack.deviceBrand;
                    baseInfo.deviceModel = reqDevInfoTrack.deviceModel;
                    baseInfo.deviceName = reqDevInfoTrack.deviceName;
                    baseInfo.screenSize = reqDevInfoTrack.screenSize;
                    baseInfo.deviceName = reqDevInfoTrack.deviceName;
                    // For Wi-Fi devices built in this class, the serial number equals the service
                    // id.
                    baseInfo.phoneNumber = track.SerialNumber;

                    track.DeviceName = reqDevInfoTrack.deviceName;

                    track.subPlatform = reqDevInfoTrack.subPlatform;

                    // The parsed list is used as it is, so it may be null.
                    storeList = reqDevInfoTrack.storageDataList;
                }
            }
            catch (Exception ex)
            {
            }
            track.DeviceBaseData = baseInfo;
            track.DeviceStorage = storeList;
            track.ConnectType = connectEnumType;
            return track;
        }
        #endregion
    }
}
