using System.Diagnostics;

namespace LogLib
{
    /// <summary>
    /// The iPhone parts' log: each message goes to System.Diagnostics.Trace with its kind, where Utilities'
    /// LogListener writes it to the day's log file.
    /// </summary>
    public static class LogMessager
    {
        public enum LogMessageType { Debug, Info, Error }

        public static void Write(string message, LogMessageType type)
        {
            Trace.WriteLine(message, type.ToString());
        }

        public static void WriteDebug(string message) => Write(message, LogMessageType.Debug);

        public static void WriteInfo(string message) => Write(message, LogMessageType.Info);

        public static void WriteError(string message) => Write(message, LogMessageType.Error);
    }
}
