using System.Threading;

namespace Core.BasicHttpLib
{
    /// <summary>
    /// State of a running transfer: a suspended task waits on AutoReset; IsSkip or cts stops it.
    /// </summary>
    public class TaskModel
    {
        public int TransferDataType { get; set; }
        public AutoResetEvent AutoReset { get; set; }
        public bool IsSuspend { get; set; }
        public bool IsSkip { get; set; }
        public CancellationTokenSource cts { get; set; }
    }
}
