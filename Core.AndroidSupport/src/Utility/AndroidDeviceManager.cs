/*
 * Keeps the list of connected Android devices as ARDeviceInfo entries on one shared, lazily
 * created instance and answers lookups on it. Entries are matched case-insensitively by serial
 * number, by service id or by address and port; adds skip duplicates, and removals drop the first
 * match. Connection queries find an entry by address and then call its soketManager, but only when
 * that object implements IWSOperate. Disconnecting closes the socket manager, then removes the
 * entry by service id for Wi-Fi or by serial otherwise. Nothing here locks the list.
 */
using Core.AndroidSupport.Interface;
using Core.AndroidSupport.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Core.AndroidSupport.Utility
{
    public class AndroidDeviceManager
    {
        private static AndroidDeviceManager _instance;
        /// <summary>
        /// Public and replaceable from outside; the add methods recreate it when null, and most
        /// others treat null as empty.
        /// </summary>
        public List<ARDeviceInfo> ConnectedDevices = new List<ARDeviceInfo>();

        /// <summary>
        /// Created on the first call without locking; later calls return that same object.
        /// </summary>
        public static AndroidDeviceManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new AndroidDeviceManager();
            }
            return _instance;
        }

        /// <summary>
        /// Skips a device whose serial already appears, ignoring case, so "AB12" is not added
        /// beside "ab12". A null SerialNumber on the incoming device, or on an entry reached before
        /// a match, throws inside Find; the catch treats that as no match, so the device is
        /// appended.
        /// </summary>
        public void AddDevice(ARDeviceInfo aRDeviceInfo)
        {
            if (aRDeviceInfo == null) return;
            Trace.TraceInformation("AddDevice:" + aRDeviceInfo.SerialNumber);
            if (ConnectedDevices == null)
            {
                ConnectedDevices = new List<ARDeviceInfo>();
            }
            // The first device is added without any comparison, so even one with a null serial is
            // accepted.
            if (ConnectedDevices.Count == 0)
            {
                ConnectedDevices.Add(aRDeviceInfo);
                return;
            }
            ARDeviceInfo aRDeviceInfo2 = null;
            try
            {
                aRDeviceInfo2 = ConnectedDevices.Find((ARDeviceInfo c) => c.SerialNumber.ToLower() == aRDeviceInfo.SerialNumber.ToLower());
            }
            catch
            {
                aRDeviceInfo2 = null;
            }
            if (aRDeviceInfo2 == null)
            {
                ConnectedDevices.Add(aRDeviceInfo);
            }
        }

        //20190403 identify one deviceInfo 
        public void AddDeviceByServiceId(ARDeviceInfo aRDeviceInfo)
        {
            // Applies the same duplicate rule keyed on ServiceId. Stored entries with a null
            // ServiceId never match. A null ServiceId on the incoming device throws at its first
            // comparison and, through the catch, is appended.
            if (aRDeviceInfo == null) return;
            if (ConnectedDevices == null)
            {
                ConnectedDevices = new List<ARDeviceInfo>();
            }
            if (ConnectedDevices.Count == 0)
            {
                ConnectedDevices.Add(aRDeviceInfo);
                return;
            }
            ARDeviceInfo aRDeviceInfo2 = null;
            try
            {
                aRDeviceInfo2 = ConnectedDevices.Find((ARDeviceInfo c) =>
                {
                    if (c.ServiceId != null && c.ServiceId.ToLower() == aRDeviceInfo.ServiceId.ToLower())
                    {
                        return true;
                    }
                    return false;
                }
                );
            }
            catch
            {
                aRDeviceInfo2 = null;
            }
            if (aRDeviceInfo2 == null)
            {
                ConnectedDevices.Add(aRDeviceInfo);
            }
        }

        /// <summary>
        /// Removes only the first entry whose serial equals the given one, ignoring case. Stored
        /// null serials compare as empty and so never match, because an empty argument returns
        /// before the loop.
        /// </summary>
        public void RemoveDevice(ARDeviceInfo aRDeviceInfo)
        {
            if (aRDeviceInfo == null || ConnectedDevices == null || ConnectedDevices.Count == 0)
            {
                return;
            }
            Trace.TraceInformation("RemoveDevice:" + aRDeviceInfo.SerialNumber);
            try
            {
                if (string.IsNullOrEmpty(aRDeviceInfo.SerialNumber))
                {
                    return;
                }

                int index = -1;
                var compari = aRDeviceInfo.SerialNumber.ToLower();
                for (int i = 0; i < ConnectedDevices.Count; i++)
                {
                    string connectedSerialNumber = "";
                    if (ConnectedDevices[i].SerialNumber != null)
                    {
                        connectedSerialNumber = ConnectedDevices[i].SerialNumber.ToLower();
                    }
                    if (connectedSerialNumber == compari)
                    {
                        index = i;
                        break;
                    }
                 }
                if (index > -1 && index < ConnectedDevices.Count)
                {
                    ConnectedDevices.RemoveAt(index);
                }
            }
            catch (Exception es)
            {
                System.Diagnostics.Trace.TraceError("Remove device exception:" + es.Message);
            }
        }

        /// <summary>
        /// An entry is removed only when both its SerialNumber and its ServiceId equal the given
        /// ServiceId, ignoring case. With ServiceId "ab12", an entry with serial "x" and service id
        /// "AB12" stays. Failures are swallowed without a trace.
        /// </summary>
        public void RemoveDeviceByServiceId(ARDeviceInfo aRDeviceInfo)
        {
            if (aRDeviceInfo == null || ConnectedDevices == null || ConnectedDevices.Count == 0)
            {
                return;
            }
            try
            {
                if (string.IsNullOrEmpty(aRDeviceInfo.ServiceId))
                {
                    return;
                }

                int index = -1;
                var compari = aRDeviceInfo.ServiceId.ToLower();
                for (int i = 0; i < ConnectedDevices.Count; i++)
                {
                    var connSerialNumber = ConnectedDevices[i].ServiceId != null ? ConnectedDevices[i].ServiceId.ToLower() : "";
                    string connectedSerialNumber = ConnectedDevices[i].SerialNumber != null ? ConnectedDevices[i].SerialNumber.ToLower() : "";
                    
                    if (connectedSerialNumber == compari && connSerialNumber == compari)
                    {
                        index = i;
                        break;
                    }
                }
                if (index > -1 && index < ConnectedDevices.Count)
                {
                    ConnectedDevices.RemoveAt(index);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Matches the argument against either SerialNumber or ServiceId, so a service id also
        /// finds a device here; the first hit in list order wins.
        /// </summary>
        public ARDeviceInfo FindDevice(string serialNumber)
        {
            if (ConnectedDevices == null || ConnectedDevices.Count == 0 || string.IsNullOrEmpty(serialNumber))
            {
                return null;
            }
            Trace.TraceInformation("FindDevice:" + serialNumber);
            ARDeviceInfo aRDeviceInfo = null;
            try
            {
                for (int i = 0; i < ConnectedDevices.Count; i++)
                {
                    var connectedSerialNumber = ConnectedDevices[i].SerialNumber != null ? ConnectedDevices[i].SerialNumber.ToLower() : "";
                    var connectedSoketId = ConnectedDevices[i].ServiceId != null ? ConnectedDevices[i].ServiceId.ToLower() : "";
                    if (connectedSerialNumber == serialNumber.ToLower() || connectedSoketId == serialNumber.ToLower())
                    {
                        aRDeviceInfo = ConnectedDevices[i];
                        break;
                    }
                }
            }
            catch (Exception es)
            {
                System.Diagnostics.Trace.TraceError("Remove device exception:" + es.Message);
            }
            return aRDeviceInfo;
        }

        /// <summary>
        /// Matches ServiceId only; entries without one compare as empty and cannot match the
        /// non-empty argument.
        /// </summary>
        public ARDeviceInfo FindDeviceByServiceId(string serviceId)
        {
            if (ConnectedDevices == null || ConnectedDevices.Count == 0 || string.IsNullOrEmpty(serviceId))
            {
                return null;
            }
            ARDeviceInfo aRDeviceInfo = null;
            try
            {
                for (int i = 0; i < ConnectedDevices.Count; i++)
                {
                    var connectedSoketId = ConnectedDevices[i].ServiceId != null ? ConnectedDevices[i].ServiceId.ToLower() : "";
                    if (connectedSoketId == serviceId.ToLower())
                    {
                        aRDeviceInfo = ConnectedDevices[i];
                        break;
                    }
                }
            }
            catch (Exception es)
            {
                System.Diagnostics.Trace.TraceError("Remove device exception:" + es.Message);
            }
            return aRDeviceInfo;
        }

        /// <summary>
        /// Both sides lose their last character before the comparison, so "host:8081" finds an
        /// entry stored as "host:8082". The first such entry in list order is returned.
        /// </summary>
        public ARDeviceInfo FindDeviceByDeviceIPAddressPort(string iPAddressPort)
        {
            if (ConnectedDevices == null || ConnectedDevices.Count == 0 || string.IsNullOrEmpty(iPAddressPort))
            {
                return null;
            }
            ARDeviceInfo aRDeviceInfo = null;
            try
            {
                for (int i = 0; i < ConnectedDevices.Count; i++)
                {
                    var connectedipPortAddress = ConnectedDevices[i].IPAddressPort != null ? ConnectedDevices[i].IPAddressPort.ToLower() : "";
                    // An entry with no stored address cannot match and is skipped.
                    if (connectedipPortAddress.Length == 0)
                    {
                        continue;
                    }
                    connectedipPortAddress = connectedipPortAddress.Substring(0, connectedipPortAddress.Length - 1);
                    var ipAddressPort = iPAddressPort.ToLower().Substring(0, iPAddressPort.Length - 1);
                    if (connectedipPortAddress == ipAddressPort)
                    {
                        aRDeviceInfo = ConnectedDevices[i];
                        break;
                    }
                }
            }
            catch (Exception es)
            {
                System.Diagnostics.Trace.TraceError("Remove device exception:" + es.Message);
            }
            return aRDeviceInfo;
        }

        /// <summary>
        /// Returns false when no entry matches the address or its soketManager is not an
        /// IWSOperate.
        /// </summary>
        public bool IsConnectedDevice(string iPAddressPort)
        {
            bool flag = false;
            var deviceInfo = FindDeviceByDeviceIPAddressPort(iPAddressPort);
            if (deviceInfo != null)
            {
                if (deviceInfo.soketManager is IWSOperate iWebSoketManager)
                {
                    flag = iWebSoketManager.IsConnected();
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns -2 when no entry matches or there is no IWSOperate manager. Otherwise it returns
        /// the manager's IsSameNet result, computed from the stored IPAddressPort rather than the
        /// argument; the two may differ in their last character.
        /// </summary>
        public int CheckDeviceStatus(string iPAddressPort)
        {
            var status = -2;
            var deviceInfo = FindDeviceByDeviceIPAddressPort(iPAddressPort);
            if (deviceInfo != null)
            {
                if (deviceInfo.soketManager is IWSOperate iWebSoketManager)
                {
                    status = iWebSoketManager.IsSameNet(deviceInfo.IPAddressPort);
                }
            }
            return status;
        }
        /// <summary>
        /// Returns true at once if already connected. Otherwise it calls TryConnect with waitTime
        /// unchanged and reports the state afterwards. An unknown address or a manager that is not
        /// IWSOperate gives false.
        /// </summary>
        public bool TryConnect(string iPAddressPort, int waitTime)
        {
            bool flag = false;
            var deviceInfo = FindDeviceByDeviceIPAddressPort(iPAddressPort);
            if (deviceInfo != null)
            {
                if (deviceInfo.soketManager is IWSOperate iWebSoketManager)
                {
                    if (!iWebSoketManager.IsConnected())
                    {
                        iWebSoketManager.TryConnect(waitTime);
                        if (iWebSoketManager.IsConnected())
                        {
                            flag = true;
                        }
                    }
                    else
                        flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Only removes the list entry and leaves the socket manager untouched. As in
        /// RemoveDeviceByServiceId, both serial and service id must equal the argument. A null
        /// ConnectedDevices throws inside the try and is traced.
        /// </summary>
        public void DisConnected(string deviceId)
        {
            try
            {
                if (string.IsNullOrEmpty(deviceId))
                {
                    return;
                }

                int index = -1;
                var compari = deviceId.ToLower();
                for (int i = 0; i < ConnectedDevices.Count; i++)
                {
                    var connSerialNumber = ConnectedDevices[i].ServiceId != null ? ConnectedDevices[i].ServiceId.ToLower() : "";
                    string connectedSerialNumber = ConnectedDevices[i].SerialNumber != null ? ConnectedDevices[i].SerialNumber.ToLower() : "";

                    if (connectedSerialNumber == compari && connSerialNumber == compari)
                    {
                        index = i;
                        break;
                    }

                }
                if (index > -1 && index < ConnectedDevices.Count)
                {
                    ConnectedDevices.RemoveAt(index);
                }
            }
            catch (Exception es)
            {
                System.Diagnostics.Trace.TraceError("Remove device exception:" + es.Message);
            }
        }

        /// <summary>
        /// Closes the socket first, then removes the entry. If soketManager is not an IWSOperate,
        /// nothing happens and the entry stays in the list.
        /// </summary>
        public void DisConnected(ARDeviceInfo deviceInfo)
        {
            if (deviceInfo == null)
            {
                return;
            }
            if (deviceInfo.soketManager is IWSOperate iWebSoketManager)
            {
                iWebSoketManager.DisConnected();
                // Wi-Fi entries are removed by service id, which requires the serial to equal the
                // service id as well; all other connection types are removed by serial.
                if (deviceInfo.ConnectType == DeviceConnectEnum.WiFi)
                {
                    RemoveDeviceByServiceId(deviceInfo);
                }
                else
                    RemoveDevice(deviceInfo);
            }
        }

        public void DisAllConnected()
        {
            if (ConnectedDevices != null && ConnectedDevices.Count > 0)
            {
                // Works on a copy because each DisConnected call removes from ConnectedDevices;
                // walking the live list by index would skip the entry that shifts into a removed
                // slot.
                var devivelist = new List<ARDeviceInfo>(ConnectedDevices);
                for (int i = 0; i < devivelist.Count; i++)
                {
                    DisConnected(devivelist[i]);
                }
            }
        }

        public int GetDeviceCount()
        {
            if (ConnectedDevices == null)
            {
                return 0;
            }
            return ConnectedDevices.Count;
        }

        /// <param name="deviceInfo"></param>
        /// <param name="type">1:webSoket  2:user port</param>
        /// <returns></returns>
        public int GetConnectPort(ARDeviceInfo deviceInfo, int type)
        {
            // Returns -1 unless the chosen address splits on ':' into exactly two parts:
            // "host:8080" gives 8080, while "a:b:c" or an empty address gives -1. A type other
            // than 1 or 2, or type 1 without an IWSOperate manager, leaves the address empty. A
            // non-numeric port or a null deviceInfo throws inside the try and is traced, leaving
            // -1.
            int port = -1;
            try
            {
                IWSOperate iWebSoketManager = deviceInfo.soketManager as IWSOperate;
                string connectedIPAddress = "";
                if (iWebSoketManager != null && type == 1)
                {
                    connectedIPAddress = iWebSoketManager.GetWebSocketIPAddressPort();
                }
                else if (type == 2)
                {
                    connectedIPAddress = deviceInfo.IPAddressPort;
                }
                if (!string.IsNullOrEmpty(connectedIPAddress))
                {
                    string[] array = connectedIPAddress.Split(':');
                    if (array.Length == 2)
                    {
                        port = Convert.ToInt32(array[1]);
                    }
                }
            }
            catch(Exception es)
            {
                Trace.TraceError(string.Format("GetWebSocketPort Convert failed : {0}", es.Message));
            }
            return port;
        }
    }
}
