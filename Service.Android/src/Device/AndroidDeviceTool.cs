using Core.AndroidConnect.New.Info;
using Core.AndroidSupport.Cmd;
using Core.AndroidSupport.Utility;
using Core.BasicHttpLib;
using Project.AndroidData.Connect;
using Service.Android.Connection;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Service.Android.Device
{
    /// <summary>
    /// Per-device work on a connected phone: lookups among the tracked devices, and adb (the startup folder's
    /// adb.exe, through ShellCmd) or agent requests for root checks, file pulls and thumbnails.
    /// </summary>
    public class AndroidDeviceTool
    {
        private static readonly AndroidDeviceTool _instance = new AndroidDeviceTool();

        public static AndroidDeviceTool Instance => _instance;

        internal static string Adb(string serialNumber, string arguments) => new ShellCmd().SyncCmdExcute($"-s \"{serialNumber}\" {arguments}");

        /// <summary>
        /// An empty serial number picks the first connected device; null when none matches.
        /// </summary>
        public AdbDevice GetDeviceFromSerialNumber(string serialNumber)
        {
            var devices = AndroidConnect.AdbDevices;
            return string.IsNullOrEmpty(serialNumber)
                ? devices.FirstOrDefault()
                : devices.FirstOrDefault(d => string.Equals(d.SerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase));
        }

        public string GetDeviceIpAddressBySerialNumber(string serialNumber) => GetDeviceFromSerialNumber(serialNumber)?.IP;

        /// <summary>
        /// True when adb lists the phone as attached and authorised.
        /// </summary>
        public bool IsDeviceAvailable(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
                return false;
            return new ShellCmd().SyncCmdExcute("devices").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Any(p => p.Length == 2 && p[0].Equals(serialNumber, StringComparison.OrdinalIgnoreCase) && p[1] == "device");
        }

        public bool CheckIsRoot(string serialNumber) => Adb(serialNumber, "shell su -c id").Contains("uid=0");

        /// <summary>
        /// Opens, on the phone, the settings page of the agent app, where the user grants its permissions.
        /// </summary>
        public void EnterAndroidApplicationInfo(string serialNumber)
        {
            string ip = GetDeviceIpAddressBySerialNumber(serialNumber);
            if (string.IsNullOrEmpty(ip))
                return;
            new HttpReqNetClientExtend().RequestHttpData(string.Format(AdHttpRequestURLManager.getInstance().requestWhatsAppAppInfoURL, ip, DeviceConfig.packageName), 10000, "GET", "");
        }

        /// <summary>
        /// Pulls a phone file to localPath; a failed or broken pull leaves no file behind. With deleteSource the
        /// phone's copy is removed after a complete pull.
        /// </summary>
        public bool DownloadFileByADB(string serialNumber, string devicePath, string localPath, bool deleteSource)
        {
            if (string.IsNullOrEmpty(devicePath) || string.IsNullOrEmpty(localPath))
                return false;
            string result = Adb(serialNumber, $"pull \"{devicePath}\" \"{localPath}\"");
            bool success = File.Exists(localPath) && !result.Contains("error");
            if (!success)
            {
                Trace.TraceError($"adb pull {devicePath} failed: {result}");
                try { File.Delete(localPath); } catch { }
                return false;
            }
            if (deleteSource)
                Adb(serialNumber, $"shell rm \"{devicePath}\"");
            return true;
        }

        public string GetThumbnial(string serialNumber, SELLEVEXAlbum.Types.Photo photo) =>
            FetchThumbnail(serialNumber, string.IsNullOrEmpty(photo.PThumbnailUrl) ? photo.PDownloadUrl : photo.PThumbnailUrl, photo.PName);

        public string GetThumbnial(string serialNumber, SELLEVEXMedia media) =>
            FetchThumbnail(serialNumber, media.MThumbnailUrl, media.MName + ".jpg");

        public string GetThumbnial(string serialNumber, IMBSMSChat.Types.Message.Types.Attachment attachment) =>
            FetchThumbnail(serialNumber, attachment.AUrl, attachment.APartId + "_" + attachment.AName);

        /// <summary>
        /// For other items (chat attachments of other apps) the item's ThumbnailUrl names a local file, returned as
        /// is, or a phone path, pulled into the cache.
        /// </summary>
        public string GetThumbnial(string serialNumber, object item)
        {
            string path = item?.GetType().GetProperty("ThumbnailUrl")?.GetValue(item) as string;
            if (string.IsNullOrEmpty(path) || File.Exists(path))
                return path;
            string local = Path.Combine(ThumbnailFolder(serialNumber), Path.GetFileName(path));
            return File.Exists(local) || DownloadFileByADB(serialNumber, path, local, false) ? local : null;
        }

        private static string ThumbnailFolder(string serialNumber)
        {
            string folder = Path.Combine(Path.GetTempPath(), "AndroidThumbnails", serialNumber ?? "");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Downloads an agent thumbnail address (a path on the phone's forwarded port) into the cache folder and
        /// returns the local file, or null when the phone gives nothing.
        /// </summary>
        private string FetchThumbnail(string serialNumber, string url, string name)
        {
            string ip = GetDeviceIpAddressBySerialNumber(serialNumber);
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(ip))
                return null;
            string local = Path.Combine(ThumbnailFolder(serialNumber), string.Join("_", (name ?? "thumb").Split(Path.GetInvalidFileNameChars())));
            if (File.Exists(local))
                return local;
            byte[] data = new HttpReqNetClientExtend().RequestHttpByteData(string.Format(AdHttpRequestURLManager.getInstance().requestDownloadURL, ip, url.StartsWith("/") ? url : "/" + url), 10000, "GET", "");
            if (data == null || data.Length == 0)
                return null;
            File.WriteAllBytes(local, data);
            return local;
        }
    }
}
