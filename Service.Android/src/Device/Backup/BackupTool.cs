using System;
using System.Diagnostics;
using System.IO;

namespace Service.Android.Device.Backup
{
    /// <summary>
    /// Copies the phone's own databases (messages, contacts, call log, calendar, WhatsApp, LINE) out of the
    /// protected data folder with root rights, for the deleted-data readers.
    /// </summary>
    public class BackupTool
    {
        private static readonly string[] Databases =
        {
            "/data/data/com.android.providers.telephony/databases/mmssms.db",
            "/data/data/com.google.android.apps.messaging/databases/bugle_db",
            "/data/data/com.android.providers.contacts/databases/contacts2.db",
            "/data/data/com.android.providers.contacts/databases/calllog.db",
            "/data/data/com.android.providers.calendar/databases/calendar.db",
            "/data/data/com.whatsapp/databases/msgstore.db",
            "/data/data/com.whatsapp/databases/wa.db",
            "/data/data/jp.naver.line.android/databases/naver_line",
        };

        private readonly string _serialNumber;

        public BackupTool(string serialNumber)
        {
            _serialNumber = serialNumber;
        }

        /// <summary>
        /// Copies each database through a phone scratch folder with the given root command (e.g. "su") and pulls it
        /// into a new local folder, which is returned; databases the phone lacks are left out.
        /// </summary>
        public string GetDeviceBDStart(string rootCommand)
        {
            string folder = Path.Combine(Path.GetTempPath(), "AndroidDB", _serialNumber + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"));
            Directory.CreateDirectory(folder);
            const string scratch = "/sdcard/.dbbackup";
            AndroidDeviceTool.Adb(_serialNumber, $"shell {rootCommand} -c \"mkdir -p {scratch}\"");
            foreach (string db in Databases)
            {
                string name = Path.GetFileName(db);
                AndroidDeviceTool.Adb(_serialNumber, $"shell {rootCommand} -c \"cp {db} {scratch}/{name}\"");
                if (!AndroidDeviceTool.Instance.DownloadFileByADB(_serialNumber, scratch + "/" + name, Path.Combine(folder, name), true))
                    Trace.TraceInformation($"Database {db} not copied from {_serialNumber}");
            }
            AndroidDeviceTool.Adb(_serialNumber, $"shell rm -r {scratch}");
            return folder;
        }
    }
}
