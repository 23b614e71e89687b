using System;
using System.Collections.Generic;
using System.Linq;
using IPhoneConnector;
using IPhoneConnector.Exceptions;
using Service.iOSSupport.Model;

namespace Service.iOSSupport
{
    /// <summary>
    /// Keeps the connected iOS devices: each device the connector reports is connected (pairing, session, base values,
    /// then the identity values and factory record) and kept while it stays; the modules take the current one.
    /// </summary>
    public class DeviceManager
    {
        private static DeviceManager _instance;
        private static readonly object _lock = new object();
        private readonly List<DeviceData> _devices = new List<DeviceData>();
        private DeviceConnector _connector;

        /// <summary>A device connected (true: newly added).</summary>
        public event Action<DeviceData, bool> DeviceConnected;
        public event Action<DeviceData> DeviceDisconnected;
        /// <summary>A device waits for its passcode to be entered before it pairs.</summary>
        public event Action<DeviceData> NeedInputPasscode;

        /// <summary>The one manager the modules share.</summary>
        public static DeviceManager Instance()
        {
            lock (_lock)
                return _instance ?? (_instance = new DeviceManager());
        }

        /// <summary>Starts listening for devices; the devices present are connected at once.</summary>
        public void Start()
        {
            if (_connector != null)
                return;
            _connector = new DeviceConnector();
            _connector.DeviceAdded += OnDeviceAdded;
            _connector.DeviceRemoved += OnDeviceRemoved;
            _connector.Start(false);
        }

        /// <summary>The last connected device, or null when none is connected.</summary>
        public DeviceData GetCurrentDevice()
        {
            lock (_devices)
                return _devices.LastOrDefault();
        }

        private void OnDeviceAdded(IPhone iphone)
        {
            var device = new DeviceData(iphone);
            try
            {
                iphone.InitDeviceConnect();
            }
            catch (IPhoneNeedInputPasscodeException)
            {
                NeedInputPasscode?.Invoke(device);
                return;
            }
            catch (Exception e) when (e is DownloadNewtestiTunesException || e is MobileDriverVersionTooLowException)
            {
                // iTunes or the driver is too old (IPhone logs which): the device is not kept.
                return;
            }
            if (!iphone.IsConnected)
                return;
            iphone.LoadDeviceProperties();
            lock (_devices)
                _devices.Add(device);
            DeviceConnected?.Invoke(device, true);
        }

        private void OnDeviceRemoved(IPhone iphone)
        {
            DeviceData device;
            lock (_devices)
            {
                device = _devices.FirstOrDefault(d => d.IPhone == iphone);
                _devices.Remove(device);
            }
            if (device != null)
                DeviceDisconnected?.Invoke(device);
        }
    }
}
