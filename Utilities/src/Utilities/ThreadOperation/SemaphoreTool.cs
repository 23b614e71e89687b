using System;
using System.Threading;
using System.Threading.Tasks;

namespace Utilities.ThreadOperation
{
    /// <summary>
    /// Runs actions on tasks, at most maxCount at once. With a known total (> 0), the call that
    /// queues the last action waits until every action has finished.
    /// </summary>
    public class SemaphoreTool
    {
        private readonly SemaphoreSlim _semaphore;
        private readonly int _total;
        private int _queued;
        private int _running;
        private readonly ManualResetEventSlim _allDone = new ManualResetEventSlim(true);
        private volatile bool _isSkip;

        public SemaphoreTool(int total, int maxCount)
        {
            _total = total;
            _semaphore = new SemaphoreSlim(maxCount, maxCount);
        }

        public void InvokeByTask(Action<object> action, object parameter)
        {
            _queued++;
            if (!_isSkip)
            {
                _semaphore.Wait();
                lock (_allDone)
                {
                    _running++;
                    _allDone.Reset();
                }
                Task.Factory.StartNew(p =>
                {
                    try
                    {
                        if (!_isSkip)
                            action(p);
                    }
                    finally
                    {
                        _semaphore.Release();
                        lock (_allDone)
                        {
                            if (--_running == 0)
                                _allDone.Set();
                        }
                    }
                }, parameter);
            }
            if (_total > 0 && _queued >= _total)
                _allDone.Wait();
        }

        /// <summary>True when no queued action is still running.</summary>
        public bool IsAllFinished => _allDone.IsSet;

        public void SkipThread()
        {
            _isSkip = true;
        }
    }
}
