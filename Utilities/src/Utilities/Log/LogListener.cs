using System;
using System.Diagnostics;
using System.IO;
using Utilities.AppTool;

namespace Utilities.Log
{
    /// <summary>
    /// Writes every Trace message, time-stamped, to a daily file in the "ErrorLog" folder of the
    /// application data folder (the folder the feedback dialog collects).
    /// </summary>
    public class LogListener : TraceListener
    {
        private readonly object _lock = new object();

        public LogListener() : this(Path.Combine(ApplicationTool.GetAPPDATAPath(), "ErrorLog"))
        {
        }

        public LogListener(string folderPath)
        {
            FolderPath = folderPath;
            Directory.CreateDirectory(folderPath);
        }

        public string FolderPath { get; }

        public string FilePath => Path.Combine(FolderPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log");

        public override void Write(string message)
        {
            lock (_lock)
            {
                File.AppendAllText(FilePath, message);
            }
        }

        public override void WriteLine(string message)
        {
            Write(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, message, Environment.NewLine));
        }
    }
}
