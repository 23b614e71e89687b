// Stands in for Apple's MobileDevice and CoreFoundation libraries (iTunesMobileDevice.dll, CoreFoundation.dll) as the
// iPhone code reaches them through AppleMobileDeviceAPI: only the entry points the code calls. Each iPhone is a folder
// of test data; nothing talks to a real device.
// Root folder: environment variable IPHONE_STANDIN_DIR, else the path written in "iphone.dir" beside this assembly.
// Layout: <root>/devices/<udid>/values.plist (dict: domain -> dict of values; the domain "" is the default one),
//         <root>/devices/<udid>/diagnostics/<entry>.plist (the IORegistry entry the diagnostics relay answers; no
//         folder: the device has no diagnostics service), <root>/devices/<udid>/afc/... (the media file system),
//         <root>/devices/<udid>/applications.plist (the installed apps).
// Core Foundation objects are held as plist-cil objects behind handles; data bytes live in unmanaged memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Claunia.PropertyList;

namespace IPhoneConnector
{
    public delegate void DeviceEventSink(IntPtr str, IntPtr user);

    [StructLayout(LayoutKind.Sequential)]
    public struct AMDeviceNotificationCallbackInfo
    {
        public IntPtr dev;
        /// <summary>1: connected, 2: disconnected.</summary>
        public uint msg;
    }

    public delegate void DeviceNotificationCallback(ref AMDeviceNotificationCallbackInfo callback_info);

    public static unsafe class AppleMobileDeviceAPI
    {
        const int Error = unchecked((int)0xE8000001);
        const int NotConnected = unchecked((int)0xE8000084);
        const int ServiceNotFound = unchecked((int)0xE8000022);

        static readonly object _lock = new object();
        static readonly Dictionary<long, object> _objects = new Dictionary<long, object>();
        static long _next = 0x1000;

        class Device { public string Folder; public NSDictionary Values; public bool Connected; public bool Session; }
        class Service { public Device Device; public string Name; public Queue<NSObject> Replies = new Queue<NSObject>(); }
        class Data { public byte[] Bytes; public IntPtr Memory; }

        static string Root()
        {
            string root = Environment.GetEnvironmentVariable("IPHONE_STANDIN_DIR");
            string dirFile = Path.Combine(Path.GetDirectoryName(typeof(AppleMobileDeviceAPI).Assembly.Location), "iphone.dir");
            if (string.IsNullOrEmpty(root) && File.Exists(dirFile))
                root = File.ReadAllText(dirFile).Trim();
            return root;
        }

        static IntPtr Keep(object value)
        {
            lock (_lock)
            {
                long handle = _next++;
                _objects[handle] = value;
                return new IntPtr(handle);
            }
        }

        static T Get<T>(long handle) where T : class
        {
            lock (_lock)
                return _objects.TryGetValue(handle, out object value) ? value as T : null;
        }

        static T Get<T>(IntPtr handle) where T : class => Get<T>(handle.ToInt64());

        static NSObject ToNS(IntPtr handle)
        {
            object value = Get<object>(handle);
            return value is Data data ? new NSData(data.Bytes) : value as NSObject;
        }

        #region device notification and connection

        /// <summary>Reports each device folder present now as connected, at once, on the caller's thread.</summary>
        public static int AMDeviceNotificationSubscribe(DeviceNotificationCallback callback, uint unused1, uint unused2, uint unused3, ref IntPtr notification)
        {
            notification = Keep(callback);
            string root = Root();
            string devices = root == null ? null : Path.Combine(root, "devices");
            if (devices == null || !Directory.Exists(devices))
                return 0;
            foreach (string folder in Directory.GetDirectories(devices).OrderBy(f => f))
            {
                var info = new AMDeviceNotificationCallbackInfo { dev = Keep(new Device { Folder = folder }), msg = 1 };
                callback(ref info);
            }
            return 0;
        }

        public static int AMDeviceConnect(IntPtr device)
        {
            Device dev = Get<Device>(device);
            if (dev == null || !Directory.Exists(dev.Folder))
                return NotConnected;
            string values = Path.Combine(dev.Folder, "values.plist");
            dev.Values = File.Exists(values) ? PropertyListParser.Parse(new FileInfo(values)) as NSDictionary : new NSDictionary();
            dev.Connected = true;
            return 0;
        }

        public static int AMDeviceDisconnect(IntPtr device)
        {
            Device dev = Get<Device>(device);
            if (dev == null)
                return NotConnected;
            dev.Connected = false;
            return 0;
        }

        public static int AMDeviceStartSession(IntPtr device)
        {
            Device dev = Get<Device>(device);
            if (dev == null || !dev.Connected)
                return NotConnected;
            dev.Session = true;
            return 0;
        }

        public static int AMDeviceStopSession(IntPtr device)
        {
            Device dev = Get<Device>(device);
            if (dev == null || !dev.Session)
                return unchecked((int)0xE800001E);
            dev.Session = false;
            return 0;
        }

        /// <summary>Returns 1: the stand-in's devices are paired with this machine.</summary>
        public static int AMDeviceIsPaired(IntPtr device) => Get<Device>(device) == null ? 0 : 1;

        public static int AMDevicePair(IntPtr device) => Get<Device>(device) == null ? NotConnected : 0;

        public static int AMDeviceValidatePairing(IntPtr device) => Get<Device>(device) == null ? NotConnected : 0;

        /// <summary>1: USB.</summary>
        public static int AMDeviceGetInterfaceType(IntPtr device) => 1;

        public static IntPtr AMDeviceCopyDeviceIdentifier(IntPtr device)
        {
            Device dev = Get<Device>(device);
            return dev == null ? IntPtr.Zero : StringToCFString(Path.GetFileName(dev.Folder));
        }

        #endregion

        #region values

        static NSObject Value(IntPtr device, string domain, string key)
        {
            Device dev = Get<Device>(device);
            if (dev == null || !dev.Session || dev.Values == null || key == null)
                return null;
            if (dev.Values.TryGetValue(domain ?? "", out NSObject section) && section is NSDictionary values
                && values.TryGetValue(key, out NSObject value))
                return value;
            return null;
        }

        static string Text(NSObject value)
        {
            switch (value)
            {
                case null: return null;
                case NSNumber number when number.isBoolean(): return number.ToBool() ? "1" : "0";
                case NSNumber number when number.isInteger(): return number.ToLong().ToString();
                case NSData data: return Encoding.UTF8.GetString(data.Bytes);
                default: return value.ToString();
            }
        }

        public static string AMDeviceCopyValue(IntPtr device, string domain, string key) => Text(Value(device, domain, key));

        public static string AMDeviceCopyValue(IntPtr device, int domain, string key) => Text(Value(device, "", key));

        public static string AMDeviceCopyValueStr(IntPtr device, string domain, string key) => Text(Value(device, domain, key));

        public static IntPtr AMDeviceCopyValue_Int(IntPtr device, int domain, IntPtr key)
        {
            NSObject value = Value(device, "", CFStringRefToString(key));
            return value == null ? IntPtr.Zero : Keep(value);
        }

        public static IntPtr getiTunesSetting(IntPtr device, string domain)
        {
            NSObject value = Get<Device>(device)?.Values?.ObjectForKey(domain);
            return value == null ? IntPtr.Zero : Keep(value);
        }

        /// <summary>Changes the backup password kept in the domain com.apple.mobile.backup: the old one must match; status is left as given.</summary>
        public static int AMChangeBackupPassword(string uuid, string oldPassword, string newPassword, ref int status)
        {
            string root = Root();
            string values = root == null ? null : Path.Combine(root, "devices", uuid ?? "", "values.plist");
            if (values == null || !File.Exists(values))
                return 1;
            var dict = (NSDictionary)PropertyListParser.Parse(new FileInfo(values));
            if (!(dict.ObjectForKey("com.apple.mobile.backup") is NSDictionary backup))
                dict["com.apple.mobile.backup"] = backup = new NSDictionary();
            string current = backup.ObjectForKey("Password")?.ToString() ?? "";
            if (current != (oldPassword ?? ""))
                return 3;
            backup["Password"] = new NSString(newPassword ?? "");
            backup["WillEncrypt"] = new NSNumber(!string.IsNullOrEmpty(newPassword));
            PropertyListParser.SaveAsXml(dict, new FileInfo(values));
            return 0;
        }

        public static void AMSInitialize() { }

        #endregion

        #region services

        public static int AMDeviceStartService(IntPtr device, string name, ref IntPtr handle, IntPtr unknown)
        {
            long connection = 0;
            int err = AMDeviceSecureStartServiceEx(device, name, unknown, ref connection);
            handle = new IntPtr(connection);
            return err;
        }

        /// <summary>afc, notification_proxy and mobilesync always start; the diagnostics relay only on a device with diagnostics.</summary>
        public static int AMDeviceSecureStartServiceEx(IntPtr device, string name, IntPtr options, ref long connection)
        {
            Device dev = Get<Device>(device);
            if (dev == null || !dev.Session)
                return NotConnected;
            if (name == "com.apple.afc2")
                return ServiceNotFound;
            if (name == "com.apple.mobile.diagnostics_relay" && !Directory.Exists(Path.Combine(dev.Folder, "diagnostics")))
                return ServiceNotFound;
            connection = Keep(new Service { Device = dev, Name = name }).ToInt64();
            return 0;
        }

        public static long AMDServiceConnectionCreateEx(IntPtr service, IntPtr unknown1, IntPtr unknown2) => service.ToInt64();

        public static uint AMDServiceConnectionGetSecureIOContextEx(long connection) => 0;

        public static long AMDServiceConnectionGetSocketEx(long connection) => Get<Service>(connection) == null ? 0 : connection;

        public static int AMDServiceConnectionInvalidateEx(long connection)
        {
            lock (_lock)
                return _objects.Remove(connection) ? 0 : Error;
        }

        public static void CFReleaseEx(long handle) { }

        public static int AMDListenForNotificationsEx(long connection, DeviceEventSink sink, IntPtr user) => Get<Service>(connection) == null ? Error : 0;

        /// <summary>
        /// The diagnostics relay answers "IORegistry" with the entry file named by EntryClass or EntryName
        /// (Diagnostics.IORegistry holds it), "Goodbye" with success, any other request or a missing entry with a failure.
        /// </summary>
        public static int AMDServiceConnectionSendMessage(long connection, IntPtr message, int format)
        {
            Service service = Get<Service>(connection);
            if (service == null || !(ToNS(message) is NSDictionary request))
                return Error;
            var reply = new NSDictionary();
            string kind = request.ObjectForKey("Request")?.ToString();
            string entry = (request.ObjectForKey("EntryClass") ?? request.ObjectForKey("EntryName"))?.ToString();
            string file = entry == null ? null : Path.Combine(service.Device.Folder, "diagnostics", entry + ".plist");
            if (kind == "Goodbye")
                reply["Status"] = new NSString("Success");
            else if (kind == "IORegistry" && file != null && File.Exists(file))
            {
                var diagnostics = new NSDictionary();
                diagnostics["IORegistry"] = PropertyListParser.Parse(new FileInfo(file));
                reply["Diagnostics"] = diagnostics;
                reply["Status"] = new NSString("Success");
            }
            else
                reply["Status"] = new NSString("Failure");
            service.Replies.Enqueue(reply);
            return 0;
        }

        public static int AMDServiceConnectionReceiveMessage(long connection, ref IntPtr message, IntPtr format)
        {
            Service service = Get<Service>(connection);
            if (service == null || service.Replies.Count == 0)
                return Error;
            message = Keep(service.Replies.Dequeue());
            return 0;
        }

        /// <summary>
        /// Answers from applications.plist (dict: bundle id -> dict of attributes) in the device folder: the apps whose
        /// ApplicationType is the one the options ask for (all when they name none); no file: no apps.
        /// </summary>
        public static int AMDeviceLookupApplications(IntPtr device, IntPtr options, ref IntPtr result)
        {
            Device dev = Get<Device>(device);
            if (dev == null || !dev.Session)
                return NotConnected;
            string file = Path.Combine(dev.Folder, "applications.plist");
            string type = (ToNS(options) as NSDictionary)?.ObjectForKey("ApplicationType")?.ToString();
            var apps = new NSDictionary();
            if (File.Exists(file))
                foreach (var app in (NSDictionary)PropertyListParser.Parse(new FileInfo(file)))
                    if (type == null || (app.Value as NSDictionary)?.ObjectForKey("ApplicationType")?.ToString() == type)
                        apps[app.Key] = app.Value;
            result = Keep(apps);
            return 0;
        }

        #endregion

        #region afc

        public static int AFCConnectionOpen(IntPtr socket, uint ioTimeout, ref IntPtr connection)
        {
            Service service = Get<Service>(socket);
            if (service == null)
                return Error;
            connection = Keep(service);
            return 0;
        }

        public static int AFCConnectionSetSecureContext(IntPtr connection, int context) => Get<Service>(connection) == null ? Error : 0;

        public static int AFCConnectionClose(IntPtr connection)
        {
            lock (_lock)
                return _objects.Remove(connection.ToInt64()) ? 0 : Error;
        }

        /// <summary>Answers with the item's size and kind for a file or folder under afc/.</summary>
        public static int AFCFileInfoOpen(IntPtr connection, string path, ref IntPtr info)
        {
            Service service = Get<Service>(connection);
            if (service == null)
                return Error;
            string local = Path.Combine(service.Device.Folder, "afc", (path ?? "").TrimStart('/'));
            var dict = new NSDictionary();
            if (File.Exists(local))
            {
                dict["st_ifmt"] = new NSString("S_IFREG");
                dict["st_size"] = new NSString(new FileInfo(local).Length.ToString());
            }
            else if (Directory.Exists(local))
                dict["st_ifmt"] = new NSString("S_IFDIR");
            else
                return 8;
            info = Keep(dict);
            return 0;
        }

        #endregion

        #region Core Foundation

        public static IntPtr StringToCFString(string value) => value == null ? IntPtr.Zero : Keep(new NSString(value));

        public static string CFStringRefToString(IntPtr value) => (Get<object>(value) as NSObject)?.ToString();

        public static string CFStringRefToStringA(IntPtr value) => CFStringRefToString(value);

        public static IntPtr CFDataCreate(IntPtr allocator, byte[] bytes, uint length)
        {
            var data = new Data { Bytes = bytes.Take((int)length).ToArray() };
            data.Memory = Marshal.AllocHGlobal(Math.Max(1, data.Bytes.Length));
            Marshal.Copy(data.Bytes, 0, data.Memory, data.Bytes.Length);
            return Keep(data);
        }

        public static int CFDataGetLength(IntPtr data) => Get<Data>(data)?.Bytes.Length ?? 0;

        public static IntPtr CFDataGetBytePtr(IntPtr data) => Get<Data>(data)?.Memory ?? IntPtr.Zero;

        public static IntPtr CFPropertyListCreateXMLData(IntPtr allocator, IntPtr propertyList)
        {
            NSObject value = ToNS(propertyList);
            if (value == null)
                return IntPtr.Zero;
            byte[] xml = Encoding.UTF8.GetBytes(value.ToXmlPropertyList());
            return CFDataCreate(IntPtr.Zero, xml, (uint)xml.Length);
        }

        public static IntPtr CFPropertyListCreateWithData(IntPtr allocator, IntPtr data, int options, IntPtr format, char[] error)
        {
            Data bytes = Get<Data>(data);
            if (bytes == null)
                return IntPtr.Zero;
            try
            {
                return Keep(PropertyListParser.Parse(bytes.Bytes));
            }
            catch (Exception e)
            {
                e.Message.CopyTo(0, error, 0, Math.Min(error.Length, e.Message.Length));
                return IntPtr.Zero;
            }
        }

        public static IntPtr CFDictionaryCreate(IntPtr allocator, ref IntPtr keys, ref IntPtr values, int count, IntPtr keyCallBacks, IntPtr valueCallBacks)
        {
            var dict = new NSDictionary();
            if (count > 0)
                dict[CFStringRefToString(keys)] = ToNS(values);
            return Keep(dict);
        }

        public static void* CFDictionaryCreateMutable(int allocator, int capacity, IntPtr keyCallBacks, IntPtr valueCallBacks)
        {
            return (void*)Keep(new NSDictionary());
        }

        public static void CFDictionarySetValue(void* dict, void* key, void* value)
        {
            if (Get<object>((IntPtr)dict) is NSDictionary target)
                target[CFStringRefToString((IntPtr)key)] = ToNS((IntPtr)value);
        }

        public static IntPtr CFArrayCreate(IntPtr allocator, IntPtr[] values, int count, IntPtr callBacks)
        {
            return Keep(new NSArray(values.Take(count).Select(ToNS).ToArray()));
        }

        #endregion
    }
}
