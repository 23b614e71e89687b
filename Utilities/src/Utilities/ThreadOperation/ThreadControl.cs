using System;
using System.Diagnostics;
using System.Threading;

namespace Utilities.ThreadOperation
{
    public abstract class ThreadControl
    {
        private AutoResetEvent _autoReset = new AutoResetEvent(false);

        private bool _isPaused = false;

        #region Event

        public virtual void OnThreadPaused() { }

        public virtual void OnCurretnThreadSkiped(ThreadHandle handle) { }

        #endregion

        public bool IsSkip { get; private set; }

        // 在线程执行方法，判断线程是否继续、停止或暂停
        public void CheckThread()
        {
            if (_isPaused)
            {
                this._autoReset?.WaitOne();
            }
        }

        public void SkipThread(Func<bool> callBack)
        {
            this.SkipThread(null, callBack);
        }

        public void SkipThread(ThreadHandle handleModel, Func<bool> callBack = null)
        {
            if (handleModel == null)
            {
                handleModel = new ThreadHandle();
            }

            if (handleModel.IsHandled)
            {
                IsSkip = handleModel.IsSkip;
            }
            else if (callBack != null)
            {
                PauseThread();
                IsSkip = callBack.Invoke();

                handleModel.IsHandled = true;
                handleModel.IsSkip = IsSkip;
            }

            ResetThread();

            this.OnCurretnThreadSkiped(handleModel);
        }

        public void SkipThreadWithoutRequest()
        {
            ThreadHandle handle = new ThreadHandle() { IsHandled = true, IsSkip = true };
            this.SkipThread(handle);
        }

        public void PauseThread()
        {
            _isPaused = true;
            this.OnThreadPaused();
        }

        public void Sleep(int time)
        {
            Thread.Sleep(time);
        }

        public void ResetThread()
        {
            if (_isPaused)
            {
                this._autoReset?.Set();
                _isPaused = false;
            }
        }

        // 线程相关的错误与相关信息写入log
        public void WriteInfo(string msg)
        {
            Trace.TraceInformation(this.GetType().Name + ": " + msg);
        }

        public void WriteDebugInfo(string msg)
        {
        }

        public void WriteError(string msg)
        {
            Trace.TraceError(this.GetType().Name + ": " + msg);
        }

        public void WriteDEBUGError(string msg)
        {
        }

        public void WriteWarning(string msg)
        {
            Trace.TraceWarning(this.GetType().Name + ": " + msg);
        }

        public void WriteDBUGWarning(string msg)
        {
#if DEBUG
            this.WriteWarning(msg);
#endif
        }
    }

    public class ThreadHandle
    {
        public bool IsHandled { get; set; }
        public bool IsSkip { get; set; }
    }
}
