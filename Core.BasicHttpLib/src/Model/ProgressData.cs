/*
 * Progress snapshot passed to download callbacks; Download reuses one instance, so a handler that
 * keeps the reference sees later values.
 */
namespace Core.BasicHttpLib.Model
{
    public class ProgressData
    {
        private string taskId;
        public string TaskId
        {
            get { return taskId; }
            set { taskId = value; }
        }

        private long received;
        public long Received
        {
            get { return received; }
            set { received = value; }
        }

        private long totalSize;
        public long TotalSize
        {
            get { return totalSize; }
            set { totalSize = value; }
        }

        private TaskState state;
        public TaskState State
        {
            get { return state; }
            set { state = value; }
        }
    }
    /// <summary>
    /// Download reports waiting before the request, running once a 200 or 206 arrives, and succeed
    /// after the stream ends.
    /// </summary>
    public enum TaskState
    {
        waiting = 0,
        running = 1,
        pause = 2,
        failed = 3,
        cancel = 4,
        succeed = 5
    }
}
