using Core.AndroidSupport.AdbTool;
using Core.AndroidSupport.AndroidSocket.MutilConnect;
using Core.AndroidSupport.AndroidWebSocket;
using Core.AndroidSupport.Model;
using Core.AndroidSupport.Utility;
using Core.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using WebSocket4Net;

namespace Core.AndroidSupport.MonitorDevice
{
  public class ARMonitorDevice
  {
    /// <summary>
    /// statusCode is the integer value of an AdWifiConnStatusCode taken from a queued websocket
    /// message; only NotifyStart, BackupStart, DataUpdata and Disturb are forwarded through it.
    /// </summary>
    public delegate void ARAppStatusHandler(ARDeviceInfo deviceInfo, int statusCode);

    public delegate void ARChangeConnectTypeHandler(ARDeviceInfo deviceInfo);

    public delegate void ARConnectMessageHandler(string resourceName);

    /// <summary>
    /// errorCode is one of the short string codes chosen by the raisers in this class; level is
    /// passed through from the monitor and is 0 whenever this class raises the event itself.
    /// </summary>
    public delegate void ARDeviceConnectErrorHandler(string errorMsg, string errorCode, int level = 0);

    public delegate void ARDeviceConnectedHandler(ARDeviceInfo deviceInfo);

    public delegate void ARDeviceConnectingHandler(ARDeviceInfo deviceInfo);

    public delegate void ARDeviceDisconnectHandler(ARDeviceInfo deviceInfo);

    public delegate void ARDeviceOffLineHandler(string deviceName, string vpid);

    public delegate void ARInstallADBDriveHandler(string serialNumber, string deviceName, string vpid, bool isUniversal);

    /// <summary>
    /// A true return makes InstallOrUpdateApk run the whole check-and-install sequence again after
    /// a user-restricted install result.
    /// </summary>
    public delegate bool ARInstallAPKDeniedHandler(string deviceName);

    /// <summary>
    /// The return value is never read, because the event is raised with ?.Invoke and its result
    /// discarded.
    /// </summary>
    public delegate bool ARInstallAPKFailedHandler();

    public delegate void ARNormalConnectErrorHandler(string deviceName, string serialNumber, string vpid);

    public delegate void AROpenDebugCompleteHandler();

    /// <summary>
    /// The subscriber's answer goes back to ARDeviceMonitor as the result of
    /// deviceMonitor_OpenDebugModelEvent; with no subscriber the monitor gets false.
    /// </summary>
    public delegate bool AROpenDebugModelHandler(string deviceName, string serialNumber, string vpid, bool isUnauthorized, bool isCheckDrive);

    public delegate void AROpenUsbMTPModelHandler(string deviceName);

    private ARDeviceMonitor _deviceMonitor;

    /// <summary>
    /// Gate for deviceMonitor_ConnectedEvent: a caller that finds 0 takes it (the post-increment
    /// leaves 1); a caller that finds a nonzero value sleeps 500 ms and increments again until the
    /// running handler resets it to 0 at its end.
    /// </summary>
    private int connectedCount;

    /// <summary>
    /// Serializes the install, app start and USB-switch section of the connected handler so only
    /// one device runs it at a time.
    /// </summary>
    private object lockdevice = new object();

    /// <summary>
    /// Serializes the connecting handler so two arrivals cannot search and add to the shared device
    /// list at the same moment.
    /// </summary>
    private object lockConnecting = new object();

    /// <summary>
    /// Process-wide queue of websocket state messages: ConnectStateActionHandler fills it and
    /// ConnectQMsgEvevntMethod receives its items through ConnectMsgEvevnt.
    /// </summary>
    private AdHttpConnectMsgQManager _msgQManager = AdHttpConnectMsgQManager.getInstence();

    /// <summary>
    /// Device family this instance accepts; ALL disables the type check, and its ToString form is
    /// passed to ARDeviceMonitor and compared with DEVICEPVID type names.
    /// </summary>
    private SupportDeviceEnum _supportEnum;

    public event ARDeviceConnectingHandler ARDeviceConnectingEvent;

    public event ARDeviceConnectedHandler ARDeviceConnectedEvent;

    public event ARDeviceDisconnectHandler ARDeviceDisconnectEvent;

    public event ARInstallADBDriveHandler ARInstallADBDriveEvent;

    public event AROpenDebugModelHandler AROpenDebugModelEvent;

    public event ARDeviceOffLineHandler ARDeviceOffLineEvent;

    public event ARDeviceConnectErrorHandler ARDeviceConnectErrorEvent;

    public event ARNormalConnectErrorHandler ARNormalConnectErrorEvent;

    public event ARInstallAPKDeniedHandler ARInstallAPKDeniedEvent;

    public event ARInstallAPKFailedHandler ARInstallAPKFailedEvent;

    public event AROpenUsbMTPModelHandler AROpenUsbMTPModelEvent;

    public event AROpenDebugCompleteHandler AROpenDebugCompleteEvent;

    public event ARConnectMessageHandler ARConnectMessageEvent;

    public event ARChangeConnectTypeHandler ARChangeConnectTypeEvent;

    public event ARAppStatusHandler ARAppStatusEvent;

    /// <summary>
    /// Accepts every device type, so the connected handler skips its support check.
    /// </summary>
    public ARMonitorDevice()
    {
      _supportEnum = SupportDeviceEnum.ALL;
    }

    public ARMonitorDevice(SupportDeviceEnum supportDeviceEnum)
    {
      _supportEnum = supportDeviceEnum;
    }

    /// <summary>
    /// Must run before ReGetConnectedDevice or any handler that reads _deviceMonitor, since the
    /// monitor is created only here; the return value is whatever RegisterUsbMonitor reports.
    /// </summary>
    public int RegisterDevicesMonitor()
    {
      _msgQManager.ConnectMsgEvevnt += ConnectQMsgEvevntMethod;
      _deviceMonitor = new ARDeviceMonitor(_supportEnum.ToString());
      _deviceMonitor.DeviceConnectingEvent += deviceMonitor_DeviceConnectingEvent;
      _deviceMonitor.DeviceConnectEvent += deviceMonitor_ConnectedEvent;
      _deviceMonitor.DeviceDisconnectEvent += deviceMonitor_DisconnectedEvent;
      _deviceMonitor.InstallADBDriveEvent += deviceMonitor_InstallAdbDriveEvent;
      _deviceMonitor.OpenDebugModelEvent += deviceMonitor_OpenDebugModelEvent;
      _deviceMonitor.DeviceOffLineEvent += deviceMonitor_DeviceOffLineEvent;
      _deviceMonitor.OpenUsbMTPModelEvent += deviceMonitor_OpenUsbMTPModelEvent;
      _deviceMonitor.DeviceConnectErrorEvent += deviceMonitor_DeviceConnectErrorEvent;
      _deviceMonitor.NormalConnectErrorEvent += deviceMonitor_NormalConnectErrorEvent;
      return _deviceMonitor.RegisterUsbMonitor();
    }

    /// <summary>
    /// Detaches the connected, disconnected, driver, debug-mode and offline handlers; does nothing
    /// if RegisterDevicesMonitor was never called.
    /// </summary>
    public void UnRegisterDevicesMonitor()
    {
      if (_deviceMonitor != null)
      {
        _deviceMonitor.DeviceConnectEvent -= deviceMonitor_ConnectedEvent;
        _deviceMonitor.DeviceDisconnectEvent -= deviceMonitor_DisconnectedEvent;
        _deviceMonitor.InstallADBDriveEvent -= deviceMonitor_InstallAdbDriveEvent;
        _deviceMonitor.OpenDebugModelEvent -= deviceMonitor_OpenDebugModelEvent;
        _deviceMonitor.DeviceOffLineEvent -= deviceMonitor_DeviceOffLineEvent;
      }
    }

    /// <summary>
    /// Asks the monitor to re-check adb status for one device; the text filled through the ref
    /// argument is discarded. Throws if RegisterDevicesMonitor has not run, since _deviceMonitor is
    /// null.
    /// </summary>
    public void ReGetConnectedDevice(string serialNumber, string vpid)
    {
      string text = "";
      _deviceMonitor.GetAdbDeviceStatus(serialNumber, vpid, "", ref text);
    }

    private void OnConnectMessageEvent(string resourceName)
    {
      ARConnectMessageEvent?.Invoke(resourceName);
    }

    /// <summary>
    /// Looks up a display name from the vpid only when someone listens; the MTP, offline and driver
    /// handlers below follow the same pattern.
    /// </summary>
    private void deviceMonitor_NormalConnectErrorEvent(string serialNumber, string vpid)
    {
      if (ARNormalConnectErrorEvent != null)
      {
        string connectDeviceName = _deviceMonitor.GetConnectDeviceName(vpid);
        ARNormalConnectErrorEvent(connectDeviceName, serialNumber, vpid);
      }
    }

    /// <summary>
    /// Maps the monitor's ErrorEnum to the string code hosts receive; any other enum value raises
    /// nothing.
    /// </summary>
    private void deviceMonitor_DeviceConnectErrorEvent(ErrorEnum errorEnum, string errorMsg, int level)
    {
      if (errorEnum == ErrorEnum.NotFoundDevice)
      {
        ARDeviceConnectErrorEvent?.Invoke(errorMsg, "UNABLE_READ_DEVICE", level);
      }
      else if (errorEnum == ErrorEnum.ADBPort)
      {
        ARDeviceConnectErrorEvent?.Invoke(errorMsg, "ADBPORT_OCCUPY", level);
      }
      else if (errorEnum == ErrorEnum.NotSupportDevcie)
      {
        ARDeviceConnectErrorEvent?.Invoke(errorMsg, "NOTSUPPORTDEVICE", level);
      }
      else if (errorEnum == ErrorEnum.NotSupportDevcie_Mismatched)
      {
        ARDeviceConnectErrorEvent?.Invoke(errorMsg, "MISMATCHED", level);
      }
      else if (errorEnum == ErrorEnum.NormalError)
      {
        ARDeviceConnectErrorEvent?.Invoke(errorMsg, "ConnectError", level);
      }
    }

    private void deviceMonitor_OpenUsbMTPModelEvent(string vpid)
    {
      if (AROpenUsbMTPModelEvent != null)
      {
        string connectDeviceName = _deviceMonitor.GetConnectDeviceName(vpid);
        AROpenUsbMTPModelEvent(connectDeviceName);
      }
    }

    private void deviceMonitor_DeviceOffLineEvent(string serialNumber, string vpid)
    {
      if (ARDeviceOffLineEvent != null)
      {
        string connectDeviceName = _deviceMonitor.GetConnectDeviceName(vpid);
        ARDeviceOffLineEvent(connectDeviceName, vpid);
      }
    }

    /// <summary>
    /// Runs only when ARDeviceConnectingEvent has a subscriber. If a WiFi entry in the shared list
    /// has the same serial, that entry is reused and only its VPID is refreshed; otherwise a new
    /// ARDeviceInfo is filled from the USB data.
    /// </summary>
    private bool deviceMonitor_DeviceConnectingEvent(UsbDeviceInfo usbDeviceInfo)
    {
      bool flag = true;
      bool heldOverWiFi = false;
      lock (lockConnecting)
      {
        if (ARDeviceConnectingEvent != null)
        {
          ARDeviceInfo aRDeviceInfo = null;
          // Shared, process-wide list also read by the disconnect and queue handlers.
          List<ARDeviceInfo> connectedDevices = AndroidDeviceManager.getInstance().ConnectedDevices;
          if (connectedDevices == null || connectedDevices.Count == 0)
          {
            flag = true;
          }
          else
          {
            for (int i = 0; i < connectedDevices.Count; i++)
            {
              // Serials are compared case-insensitively; when several entries match, the last WiFi
              // match is the one reused.
              if (connectedDevices[i].SerialNumber.ToLower() == usbDeviceInfo.Serialnumber.ToLower())
              {
                flag = true;
                if (connectedDevices[i].ConnectType == DeviceConnectEnum.WiFi)
                {
                  heldOverWiFi = true;
                  aRDeviceInfo = connectedDevices[i];
                }
              }
            }
          }
          if (flag)
          {
            if (aRDeviceInfo == null)
            {
              aRDeviceInfo = new ARDeviceInfo();
            }
            // A reused WiFi entry keeps its serial and name so the existing record is still found
            // by its other identifiers.
            if (heldOverWiFi)
            {
              // VPID is built as Vid & Pid, e.g. Vid "1111" and Pid "2222" give "1111&2222"; the
              // disconnect handler later matches on both parts.
              aRDeviceInfo.VPID = usbDeviceInfo.Vid + "&" + usbDeviceInfo.Pid;
            }
            else
            {
              aRDeviceInfo.SerialNumber = usbDeviceInfo.Serialnumber;
              aRDeviceInfo.VPID = usbDeviceInfo.Vid + "&" + usbDeviceInfo.Pid;
              // Only the Vid is passed for the name lookup here, unlike the other handlers, which
              // pass the combined vpid.
              aRDeviceInfo.DeviceName = _deviceMonitor.GetConnectDeviceName(usbDeviceInfo.Vid);
            }
            // Only entries whose ConnectType is USB are added and announced, so a reused WiFi
            // entry is neither re-added nor reported as connecting; a new entry depends on
            // ARDeviceInfo's own default ConnectType.
            if (aRDeviceInfo.ConnectType == DeviceConnectEnum.USB)
            {
              AndroidDeviceManager.getInstance().AddDevice(aRDeviceInfo);
              ARDeviceConnectingEvent(aRDeviceInfo);
              Trace.TraceInformation("Android device Start Connecting Success");
              Trace.TraceInformation(string.Format("------------- DeviceName:{0} ---------", aRDeviceInfo.DeviceName));
              Trace.TraceInformation(string.Format("------------- SerialNumber:{0} -------", aRDeviceInfo.SerialNumber));
              Trace.TraceInformation(string.Format("------------- VPID:{0} ---------------", aRDeviceInfo.VPID));
              Trace.TraceInformation(string.Format("------------- ConnectType:{0}---------", aRDeviceInfo.ConnectType));
            }
          }
        }
      }
      // Runs outside the lock: with zero or one device in the list the adb process is killed; a
      // null list makes the comparison false, so nothing is killed.
      if (AndroidDeviceManager.getInstance().ConnectedDevices?.Count < 2)
      {
        AdbHelper.KillAdbProcess();
      }
      return flag;
    }

    /// <summary>
    /// Check run before the USB connect flow: returns false only when the app answers /adbconnect
    /// with a token whose serviceId already belongs to a WiFi device in the list; with no devices,
    /// a null argument, a failed request or a parse error it returns true.
    /// </summary>
    private bool serviceManager_ConnectingSocketPrepareCompleteEvent(ARDeviceInfo deviceObject)
    {
      bool result = true;
      ARDeviceInfo aRDeviceInfo = deviceObject;
      if (AndroidDeviceManager.getInstance().GetDeviceCount() != 0 && aRDeviceInfo != null)
      {
        Trace.TraceInformation("Device Check Request Start.");
        SocketFactory.getInstance().SetConnectMode(aRDeviceInfo.SerialNumber, ConnectModeEnum.Usb, null);
        int httpSocket = SocketFactory.getInstance().GetHttpSocket(aRDeviceInfo.SerialNumber);
        aRDeviceInfo.IPAddressPort = string.Format("127.0.0.1:{0}", httpSocket);
        Core.BasicHttpLib.HttpReqNetClient httpReqNetClient = new Core.BasicHttpLib.HttpReqNetClient(string.Format("http://{0}/adbconnect", aRDeviceInfo.IPAddressPort), "GET");
        httpReqNetClient.ContentType("application/json");
        if (httpReqNetClient != null)
        {
          Core.BasicHttpLib.HttpResponse httpResponse = httpReqNetClient.GetHttpResponse("");
          if (httpResponse != null)
          {
            // ResponseCode is compared with the enum name "OK", not the number 200.
            if (httpResponse.ResponseCode == HttpStatusCode.OK.ToString())
            {
              try
              {
                AndroidHttpWifiResponseTrack androidHttpWifiResponseTrack = JsonConvert.DeserializeObject<AndroidHttpWifiResponseTrack>(httpResponse.ResponseBody);
                // A reply without a token is treated as no app service, and the result stays true.
                if (androidHttpWifiResponseTrack != null && androidHttpWifiResponseTrack.token != null)
                {
                  // Side effect kept even when true is returned: the device record takes the
                  // serviceId the app reports.
                  deviceObject.ServiceId = androidHttpWifiResponseTrack.serviceId;
                  ARDeviceInfo aRDeviceInfo2 = AndroidDeviceManager.getInstance().FindDeviceByServiceId(androidHttpWifiResponseTrack.serviceId);
                  if (aRDeviceInfo2 != null && aRDeviceInfo2.ConnectType == DeviceConnectEnum.WiFi)
                  {
                    Trace.TraceInformation("WIFI Connected" + httpResponse.ResponseCode);
                    result = false;
                  }
                }
              }
              catch (Exception ex)
              {
                // Parse failures are only logged, leaving the result true; finally closes the
                // response on every path through the try, including this one.
                Trace.TraceInformation("Device Check Request Error:" + httpResponse.ResponseCode + "\n" + ex.StackTrace);
              }
              finally
              {
                httpResponse.Close();
              }
            }
            else
            {
              Trace.TraceInformation("Device Check Request Error:" + httpResponse.ResponseCode);
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Ignores the event when serial or vpid is empty. Otherwise it looks up the record added by
    /// the connecting handler and stops early if the pre-check reports an existing WiFi session for
    /// the same service.
    /// </summary>
    private void deviceMonitor_ConnectedEvent(string serialNumber, string vpid)
    {
      Trace.TraceInformation("Android device connected, SerialNumber:" + serialNumber);
      if (string.IsNullOrEmpty(serialNumber))
      {
        Trace.TraceInformation("Device serialNumber is null, disconnect.");
      }
      else if (string.IsNullOrEmpty(vpid))
      {
        Trace.TraceInformation("Device vpid is null, disconnect.");
      }
      else
      {
        // May be null when the connecting handler did not add the device, for instance when it had
        // no subscriber.
        ARDeviceInfo aRDeviceInfo = AndroidDeviceManager.getInstance().FindDevice(serialNumber);
        if (serviceManager_ConnectingSocketPrepareCompleteEvent(aRDeviceInfo))
        {
          int num = -1;
          // num 0 accepts the device; -1 means its type name matches no SupportDeviceEnum member;
          // -2 means it matches a member other than the configured one.
          if (_supportEnum != SupportDeviceEnum.ALL)
          {
            string deviceTypeName = DEVICEPVID.Instance().GetDeviceTypeName(vpid);
            if (_supportEnum.ToString() == deviceTypeName)
            {
              num = 0;
            }
            else
            {
              foreach (SupportDeviceEnum value in System.Enum.GetValues(typeof(SupportDeviceEnum)))
              {
                // For example, with _supportEnum set to one family and a device reporting a
                // different family that is also an enum member, num becomes -2 and MISMATCHED is
                // raised below.
                if (value != SupportDeviceEnum.ALL && value.ToString() == deviceTypeName)
                {
                  num = -2;
                  break;
                }
              }
            }
          }
          else
          {
            num = 0;
          }
          if (num == 0)
          {
            // Waits while another connected handler holds the gate, checking every 500 ms.
            while (connectedCount++ != 0)
            {
              Thread.Sleep(500);
            }
            lock (lockdevice)
            {
              // Hosts are told debug mode is complete before the potentially slow install and
              // start begin.
              AROpenDebugCompleteEvent?.Invoke();
              if (aRDeviceInfo != null)
              {
                if (aRDeviceInfo.ConnectType == DeviceConnectEnum.USB)
                {
                  // The serial from the connected event overwrites the stored one so the adb calls
                  // below use the exact value the monitor reported.
                  aRDeviceInfo.SerialNumber = serialNumber;
                  bool isInstallApk = true;
                  InstallOrUpdateApk(aRDeviceInfo, ref isInstallApk);
                  if (isInstallApk)
                  {
                    StartAndroidApp(aRDeviceInfo);
                  }
                }
                else
                {
                  // isSwitchFromWIFI marks the record so the disconnect handler restores WiFi
                  // instead of removing the device.
                  aRDeviceInfo.isSwitchFromWIFI = true;
                  aRDeviceInfo.ConnectType = DeviceConnectEnum.USB;
                  SocketFactory.getInstance().SetConnectMode(aRDeviceInfo.SerialNumber, ConnectModeEnum.Usb, null);
                  ARChangeConnectTypeEvent?.Invoke(aRDeviceInfo);
                }
              }
              else
              {
                Trace.TraceInformation("Only connection one device, return connnect device.");
              }
            }
          }
          else if (num == -1)
          {
            // Unknown device types and mismatched families go through the shared mapper, which
            // turns them into NOTSUPPORTDEVICE and MISMATCHED.
            deviceMonitor_DeviceConnectErrorEvent(ErrorEnum.NotSupportDevcie, "Not support android device.", 0);
          }
          else if (num == -2)
          {
            deviceMonitor_DeviceConnectErrorEvent(ErrorEnum.NotSupportDevcie_Mismatched, "Not support android device.", 0);
          }
          // Releases the gate; this runs only when the pre-check passed, which is also the only
          // path that takes the gate.
          connectedCount = 0;
        }
      }
    }

    /// <summary>
    /// Returns false only when the shared list is null or empty; a device that had switched from
    /// WiFi is set back to WiFi and kept, and any other match is removed and disconnected.
    /// </summary>
    private bool deviceMonitor_DisconnectedEvent(UsbDeviceInfo usbDeviceInfo)
    {
      if (usbDeviceInfo != null && !string.IsNullOrEmpty(usbDeviceInfo.Serialnumber))
      {
        // Sockets for the serial are closed before anything else, even for a device that will fall
        // back to WiFi.
        SocketFactory.getInstance().CloseSocketWhenDeviceDisconnect(usbDeviceInfo.Serialnumber);
      }
      ARDeviceInfo aRDeviceInfo = AndroidDeviceManager.getInstance().FindDevice(usbDeviceInfo.Serialnumber);
      if (aRDeviceInfo != null && aRDeviceInfo.isSwitchFromWIFI)
      {
        aRDeviceInfo.isSwitchFromWIFI = false;
        aRDeviceInfo.ConnectType = DeviceConnectEnum.WiFi;
        SocketFactory.getInstance().SetConnectMode(aRDeviceInfo.SerialNumber, ConnectModeEnum.Wifi, null);
        ARChangeConnectTypeEvent?.Invoke(aRDeviceInfo);
        return true;
      }
      List<ARDeviceInfo> connectedDevices = AndroidDeviceManager.getInstance().ConnectedDevices;
      if (connectedDevices == null || connectedDevices.Count == 0)
      {
        return false;
      }
      // Locks on the list object itself while searching and removing.
      lock (connectedDevices)
      {
        ARDeviceInfo aRDeviceInfo2 = null;
        for (int i = 0; i < connectedDevices.Count; i++)
        {
          // A record matches when its VPID contains both ids and the serial matches
          // case-insensitively, e.g. VPID "1111&2222" matches Vid "1111" and Pid "2222".
          if (!string.IsNullOrEmpty(connectedDevices[i].VPID) && connectedDevices[i].VPID.Contains(usbDeviceInfo.Vid) && connectedDevices[i].VPID.Contains(usbDeviceInfo.Pid) && connectedDevices[i].SerialNumber.ToLower() == usbDeviceInfo.Serialnumber.ToLower())
          {
            aRDeviceInfo2 = connectedDevices[i];
            break;
          }
        }
        if (aRDeviceInfo2 != null)
        {
          AndroidDeviceManager.getInstance().RemoveDevice(aRDeviceInfo2);
          ARDeviceDisconnectEvent?.Invoke(aRDeviceInfo2);
          // WiFi records are closed by ServiceId and USB records by serial, the same key scheme
          // DisConnection expects.
          DisConnection(aRDeviceInfo2.ConnectType == DeviceConnectEnum.WiFi ? aRDeviceInfo2.ServiceId : aRDeviceInfo2.SerialNumber);
        }
        else
        {
          Trace.TraceInformation("Not exist device connected. connected Count:" + connectedDevices.Count + "; Disconnect usb vpid:" + usbDeviceInfo.Vid);
        }
      }
      return true;
    }

    private void deviceMonitor_InstallAdbDriveEvent(string serialNumber, string vpid, bool isUniversal)
    {
      if (ARInstallADBDriveEvent != null)
      {
        string connectDeviceName = _deviceMonitor.GetConnectDeviceName(vpid);
        ARInstallADBDriveEvent(serialNumber, connectDeviceName, vpid, isUniversal);
      }
    }

    /// <summary>
    /// An unauthorized device first raises debug-complete, then still asks the host what to do.
    /// </summary>
    private bool deviceMonitor_OpenDebugModelEvent(string serialNumber, string vpid, bool isUnauthorized, bool isCheckDrive)
    {
      if (isUnauthorized)
      {
        AROpenDebugCompleteEvent?.Invoke();
      }
      if (AROpenDebugModelEvent != null)
      {
        string connectDeviceName = _deviceMonitor.GetConnectDeviceName(vpid);
        return AROpenDebugModelEvent(connectDeviceName, serialNumber, vpid, isUnauthorized, isCheckDrive);
      }
      return false;
    }

    private void OnConnectErrorEvent(string message, string errorCode)
    {
      ARDeviceConnectErrorEvent?.Invoke(message, errorCode, 0);
    }

    /// <summary>
    /// Wraps one websocket state change into a queue item. Under EnQueueMsgLock, EventWait is set
    /// only when the queue was empty before this enqueue; later items are added without signalling.
    /// </summary>
    private void ConnectStateActionHandler(ARDeviceInfo track, AdWifiConnStatusCode statusCode, DeviceConnectEnum connectEnumType, object par)
    {
      AdConnectMessageQueueStack adConnectMessageQueueStack = new AdConnectMessageQueueStack();
      adConnectMessageQueueStack.DeviceInfo = track;
      adConnectMessageQueueStack.ConnectEnumType = connectEnumType;
      adConnectMessageQueueStack.StatusCode = statusCode;
      adConnectMessageQueueStack.Parameter = par;
      lock (_msgQManager.EnQueueMsgLock)
      {
        if (_msgQManager.ConnectMsgMQ.Count == 0)
        {
          _msgQManager.ConnectMsgMQ.Enqueue(adConnectMessageQueueStack);
          _msgQManager.EventWait.Set();
        }
        else
        {
          _msgQManager.ConnectMsgMQ.Enqueue(adConnectMessageQueueStack);
        }
      }
    }

    /// <summary>
    /// Each message is handled on a new task from Task.Factory.StartNew, so messages can be
    /// processed concurrently and finish out of order; status codes not listed in the switch are
    /// ignored.
    /// </summary>
    public void ConnectQMsgEvevntMethod(AdConnectMessageQueueStack queueStack)
    {
      Task.Factory.StartNew(delegate
      {
        if (queueStack != null)
        {
          ARDeviceInfo aRDeviceInfo = null;
          switch (queueStack.StatusCode)
          {
            case AdWifiConnStatusCode.Disconnect:
              AndroidDeviceManager.getInstance().RemoveDevice(queueStack.DeviceInfo);
              ARDeviceDisconnectEvent?.Invoke(queueStack.DeviceInfo);
              break;
            // A connect error raises the generic RemoveDeviceConnectError code only when the
            // message carries a device.
            case AdWifiConnStatusCode.ConnError:
              if (queueStack.DeviceInfo != null)
              {
                ARDeviceConnectErrorEvent?.Invoke(ErrorEnum.NormalError.ToString(), "RemoveDeviceConnectError", 0);
              }
              break;
            case AdWifiConnStatusCode.ADBHandshake:
              {
                // CreateARDeviceInfo fills and returns the same object it is given, so
                // aRDeviceInfo2 is the queued device itself, now marked USB.
                ARDeviceInfo aRDeviceInfo2 = CreateARDeviceInfo(queueStack.DeviceInfo, queueStack.ConnectEnumType);
                aRDeviceInfo = AndroidDeviceManager.getInstance().FindDeviceByServiceId(aRDeviceInfo2.ServiceId);
                // Reference comparison: a different record with the same serviceId is an older
                // session. A WiFi one is closed, removed and reported disconnected before the new
                // one is announced; a USB one is left in place.
                if (aRDeviceInfo != null && aRDeviceInfo != aRDeviceInfo2)
                {
                  if (aRDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                  {
                    DisConnection(aRDeviceInfo.ConnectType == DeviceConnectEnum.WiFi ? aRDeviceInfo.ServiceId : aRDeviceInfo.SerialNumber);
                    AndroidDeviceManager.getInstance().RemoveDeviceByServiceId(aRDeviceInfo);
                    ARDeviceDisconnectEvent?.Invoke(aRDeviceInfo);
                    ARDeviceConnectedEvent?.Invoke(aRDeviceInfo2);
                  }
                  else if (aRDeviceInfo.ConnectType == DeviceConnectEnum.USB)
                  {
                    ARDeviceConnectedEvent?.Invoke(aRDeviceInfo2);
                  }
                }
                else
                {
                  ARDeviceConnectedEvent?.Invoke(aRDeviceInfo2);
                }
                break;
              }
            case AdWifiConnStatusCode.NotifyStart:
            case AdWifiConnStatusCode.BackupStart:
            case AdWifiConnStatusCode.DataUpdata:
            case AdWifiConnStatusCode.Disturb:
              {
                // The enum's numeric value is what hosts receive as statusCode.
                int statusCode = Convert.ToInt32(queueStack.StatusCode);
                ARAppStatusEvent?.Invoke(queueStack.DeviceInfo, statusCode);
                break;
              }
          }
        }
      });
    }

    /// <summary>
    /// Fetches the app's device-info JSON from the device's IPAddressPort and copies it onto the
    /// passed record, which is also the return value. On a null parse result or an exception,
    /// DeviceBaseData and DeviceStorage become null, and ConnectType is set to USB in every case.
    /// </summary>
    public ARDeviceInfo CreateARDeviceInfo(ARDeviceInfo deviceInfo, DeviceConnectEnum connectEnumType)
    {
      DeviceBaseInfo deviceBaseInfo = null;
      List<StorageModel> deviceStorage = null;
      try
      {
        Core.BasicHttpLib.HttpReqNetClientExtend httpReqNetClientExtend = new Core.BasicHttpLib.HttpReqNetClientExtend();
        string url = string.Format(AdHttpRequestURLManager.getInstance().requestDeviceInfoURL, deviceInfo.IPAddressPort);
        // 10000 is the timeout argument passed to RequestHttpData.
        string text = httpReqNetClientExtend.RequestHttpData(url, 10000, "GET", "");
        AdHttpRequestDeviceInfoTrack adHttpRequestDeviceInfoTrack = JsonConvert.DeserializeObject<AdHttpRequestDeviceInfoTrack>(text);
        if (adHttpRequestDeviceInfoTrack != null)
        {
          deviceBaseInfo = new DeviceBaseInfo();
          deviceBaseInfo.androidVersion = adHttpRequestDeviceInfoTrack.androidVersion;
          deviceBaseInfo.appStore = adHttpRequestDeviceInfoTrack.appStore;
          deviceBaseInfo.deviceBrand = adHttpRequestDeviceInfoTrack.deviceBrand;
          deviceBaseInfo.deviceModel = adHttpRequestDeviceInfoTrack.deviceModel;
          deviceBaseInfo.deviceName = adHttpRequestDeviceInfoTrack.deviceName;
          deviceBaseInfo.screenSize = adHttpRequestDeviceInfoTrack.screenSize;
          // Order matters: the base info keeps the record's previous name, and only afterwards is
          // the record's DeviceName replaced with the name the app reported.
          deviceBaseInfo.deviceName = deviceInfo.DeviceName;
          // phoneNumber is filled with the device serial.
          deviceBaseInfo.phoneNumber = deviceInfo.SerialNumber;
          deviceStorage = adHttpRequestDeviceInfoTrack.storageDataList;
          deviceInfo.DeviceName = adHttpRequestDeviceInfoTrack.deviceName;
          deviceInfo.subPlatform = adHttpRequestDeviceInfoTrack.subPlatform;
        }
        else
        {
          Trace.TraceInformation(string.Format("Get DeviceBaseInfo failed:{0}", text));
        }
      }
      catch (Exception ex)
      {
        Trace.TraceError(string.Format("Get DeviceBaseInfo Exception:{0}", ex.StackTrace));
      }
      deviceInfo.DeviceBaseData = deviceBaseInfo;
      deviceInfo.DeviceStorage = deviceStorage;
      deviceInfo.ConnectType = DeviceConnectEnum.USB;
      return deviceInfo;
    }

    /// <summary>
    /// Status strings from AdbHelper drive the flow. "0002" returns at once; "0000" or "0001"
    /// installs. An install result of "0003" uninstalls and installs again, and a failed uninstall
    /// returns silently. Any other check result leaves installResult empty, which raises no failure
    /// event.
    /// </summary>
    private void InstallOrUpdateApk(ARDeviceInfo deviceInfo, ref bool isInstallApk)
    {
      string text = AdbHelper.CheckIfAppInstalled(deviceInfo.SerialNumber);
      if (text == "0002")
      {
        isInstallApk = true;
        return;
      }
      string installResult = "";
      if (text == "0000" || text == "0001")
      {
        OnConnectMessageEvent("Connecting_Install_Apk");
        installResult = AdbHelper.InstallApp(deviceInfo.SerialNumber);
      }
      if (installResult == "0003")
      {
        if (!AdbHelper.UnInstallApp(deviceInfo.SerialNumber))
        {
          Trace.TraceInformation("UnIntall failed.");
          return;
        }
        OnConnectMessageEvent("Connecting_Install_Apk");
        installResult = AdbHelper.InstallApp(deviceInfo.SerialNumber);
      }
      if (installResult == "0000")
      {
        isInstallApk = true;
      }
      else
      {
        // Only when a subscriber approves does the method call itself and start over from the
        // installed check; it keeps recursing while the subscriber approves and the result stays
        // restricted.
        if (installResult == "INSTALL_FAILED_USER_RESTRICTED" && ARInstallAPKDeniedEvent != null && ARInstallAPKDeniedEvent(deviceInfo.DeviceName))
        {
          InstallOrUpdateApk(deviceInfo, ref isInstallApk);
          return;
        }
        // A restricted result contains "INSTALL_", so the failure event fires here unless an
        // approved retry returned above.
        if (installResult == "DEFAULT" || installResult.Contains("INSTALL_"))
        {
          ARInstallAPKFailedEvent?.Invoke();
        }
        Trace.TraceInformation("Install update apk to device, result:" + text);
      }
    }

    /// <summary>
    /// Stops the app, then tries to start it up to four times in a row with no delay; only a
    /// successful start creates the ServiceManager that later calls SocketPrepareCompleteEvent.
    /// </summary>
    private void StartAndroidApp(ARDeviceInfo deviceInfo)
    {
      Trace.TraceInformation("Start android apk service.");
      AdbHelper.stopApp(deviceInfo.SerialNumber);
      bool started = false;
      OnConnectMessageEvent("Connecting_Start_Apk");
      for (int i = 0; i < 4; i++)
      {
        if (AdbHelper.startApp(deviceInfo.SerialNumber))
        {
          started = true;
          break;
        }
      }
      if (!started)
      {
        OnConnectErrorEvent("Start DroidKit for Android Application failed!", "START_APP_FAILED");
      }
      else
      {
        ServiceManager serviceManager = new ServiceManager(deviceInfo);
        serviceManager.SocketPrepareCompleteEvent += SocketPrepareCompleteEvent;
        serviceManager.WaitServiceSocket();
      }
    }

    /// <summary>
    /// Detaches itself first so a ServiceManager reports completion to this class once. A result of
    /// 0 (socket opened) or 1 (WiFi session already active) ends the attempts; otherwise it retries
    /// every second.
    /// </summary>
    private void SocketPrepareCompleteEvent(ServiceManager serviceManager)
    {
      if (serviceManager != null)
      {
        serviceManager.SocketPrepareCompleteEvent -= SocketPrepareCompleteEvent;
      }
      Trace.TraceInformation("Start query android device info.");
      ARDeviceInfo deviceObject = serviceManager.deviceObject;
      SocketFactory.getInstance().SetConnectMode(deviceObject.SerialNumber, ConnectModeEnum.Usb, null);
      int httpSocket = SocketFactory.getInstance().GetHttpSocket(deviceObject.SerialNumber);
      deviceObject.IPAddressPort = string.Format("127.0.0.1:{0}", httpSocket);
      int num = CreateDeviceConnectSocket(serviceManager, deviceObject);
      if (num == 0 || num == 1)
      {
        return;
      }
      // One first attempt plus up to 15 retries gives at most 16 requests, spread over roughly 15
      // seconds plus request time.
      for (int i = 0; i < 15; i++)
      {
        Thread.Sleep(1000);
        num = CreateDeviceConnectSocket(serviceManager, deviceObject);
        if (num == 0 || num == 1)
        {
          break;
        }
      }
      // Only -1 reaches here, after every attempt failed.
      if (num == -1)
      {
        ARDeviceConnectErrorEvent?.Invoke(ErrorEnum.NormalError.ToString(), "ConnectError", 0);
      }
    }

    /// <summary>
    /// Returns 0 when the websocket was added, 1 when the reported serviceId already belongs to a
    /// WiFi device, and -1 for a null or non-OK response, a missing token or an exception.
    /// </summary>
    private int CreateDeviceConnectSocket(ServiceManager serviceManager, ARDeviceInfo deviceInfo)
    {
      int result = -1;
      Core.BasicHttpLib.HttpReqNetClient httpReqNetClient = new Core.BasicHttpLib.HttpReqNetClient(string.Format("http://{0}/adbconnect", deviceInfo.IPAddressPort), "GET");
      httpReqNetClient.ContentType("application/json");
      Core.BasicHttpLib.HttpResponse httpResponse = httpReqNetClient.GetHttpResponse("");
      if (httpResponse != null)
      {
        if (httpResponse.ResponseCode == HttpStatusCode.OK.ToString())
        {
          try
          {
            AndroidHttpWifiResponseTrack androidHttpWifiResponseTrack = JsonConvert.DeserializeObject<AndroidHttpWifiResponseTrack>(httpResponse.ResponseBody);
            if (androidHttpWifiResponseTrack != null && androidHttpWifiResponseTrack.token != null)
            {
              ARDeviceInfo aRDeviceInfo = AndroidDeviceManager.getInstance().FindDeviceByServiceId(androidHttpWifiResponseTrack.serviceId);
              if (aRDeviceInfo != null && aRDeviceInfo.ConnectType == DeviceConnectEnum.WiFi)
              {
                Trace.TraceInformation("WIFI 1 Connected" + httpResponse.ResponseCode);
                // Returning from inside the try still runs the finally block, so the response is
                // closed.
                return 1;
              }
              int webSocket = SocketFactory.getInstance().GetWebSocket(deviceInfo.SerialNumber);
              string text = string.Format("127.0.0.1:{0}", webSocket);
              deviceInfo.CleanSocketIp = string.Format("127.0.0.1:{0}", SocketFactory.getInstance().GetCleanWebSocket(deviceInfo.SerialNumber));
              serviceManager.deviceObject.ServiceId = androidHttpWifiResponseTrack.serviceId;
              Trace.TraceInformation("--------USB Connecte Device Track Info-------");
              Trace.TraceInformation("version:" + androidHttpWifiResponseTrack.version);
              Trace.TraceInformation("platform:" + androidHttpWifiResponseTrack.platform);
              Trace.TraceInformation("deviceName:" + androidHttpWifiResponseTrack.deviceName);
              Trace.TraceInformation("--------USB Connecte Device Track Info End-------");
              AdWebSocketManager adWebSocketManager = deviceInfo.soketManager as AdWebSocketManager;
              // A new AdWebSocketManager is hooked to ConnectStateActionHandler; Delegate.Combine
              // here acts like +=. A record that already has one keeps it and is not hooked again,
              // so retries do not add duplicate handlers.
              if (adWebSocketManager == null)
              {
                deviceInfo.soketManager = new AdWebSocketManager();
                adWebSocketManager = (deviceInfo.soketManager as AdWebSocketManager);
                adWebSocketManager.ConnectStateAction = (Action<ARDeviceInfo, AdWifiConnStatusCode, DeviceConnectEnum, object>)Delegate.Combine(adWebSocketManager.ConnectStateAction, new Action<ARDeviceInfo, AdWifiConnStatusCode, DeviceConnectEnum, object>(ConnectStateActionHandler));
              }
              adWebSocketManager.AddWebSocket(text, deviceInfo);
              Trace.TraceInformation("MonitorData Connected Success:" + httpResponse.ResponseCode);
              result = 0;
            }
          }
          catch (Exception ex)
          {
            Trace.TraceInformation("MonitorData Error:" + httpResponse.ResponseCode + "\n" + ex.ToString());
          }
          finally
          {
            httpResponse.Close();
          }
        }
        else
        {
          Trace.TraceInformation("MonitorData httpReq is Failed:" + httpResponse.ResponseCode);
        }
      }
      return result;
    }

    /// <summary>
    /// Empty or null serials are ignored.
    /// </summary>
    public void WakeupDeviceScreen(string serialNumber)
    {
      if (!string.IsNullOrEmpty(serialNumber))
      {
        AdbHelper.Wakeupscreen(serialNumber);
      }
    }

    /// <summary>
    /// deviceId is the ServiceId for WiFi devices and the serial for USB devices, as the callers in
    /// this class pass it; empty values are ignored.
    /// </summary>
    public void DisConnection(string deviceId)
    {
      if (!string.IsNullOrEmpty(deviceId))
      {
        AndroidDeviceManager.getInstance().DisConnected(deviceId);
      }
    }
  }
}
