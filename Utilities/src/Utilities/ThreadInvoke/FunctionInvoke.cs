/*
 * Runs a caller's action in one of three places: synchronously on the WPF application dispatcher,
 * on a task started by the default task factory, or on a newly created thread. Each path wraps the
 * action the same way: an exception is caught, its message and stack trace are written to Trace,
 * an optional error callback runs, and an optional completion callback runs from a finally block.
 * The shorter overloads of InvokeByMainThread and InvokeByThread only supply default values and
 * pass them on to the longest overload. No state is kept between calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Windows;
using log4net;

namespace Utilities.ThreadInvoke
{
    public static class FunctionInvoke
    {
        /// <summary>
        /// """Invoke the Main Thread"""
        /// </summary>
        /// <param name="action"></param>
        public static void InvokeByMainThread(Action action)
        {
            InvokeByMainThread(action, null);
        }

        public static void InvokeByMainThread(Action action, Action<string> errorCallback)
        {
            InvokeByMainThread(action, errorCallback, null);
        }

        /// <summary>
        /// """Invoke the Main Thread"""
        /// </summary>
        /// <param name="action"></param>
        public static void InvokeByMainThread(Action action, Action<string> errorCallback, Action filnallyCallback)
        {
            // A null action returns before anything is dispatched, so neither callback runs.
            if (action == null)
            {
                return;
            }

            // Without a current WPF Application, such as in a console or test host, the call does
            // nothing, and no callback runs.
            if (Application.Current != null)
            {
                // Dispatcher.Invoke blocks the caller until the delegate has finished on the
                // dispatcher thread; it runs inline if the caller already is that thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The exception is swallowed here, so the caller of Invoke never sees it and
                    // learns of a failure only through errorCallback.
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError($"Exception Message: {ex.Message}");
                        Trace.TraceError($"Exception StackTrace: {ex.StackTrace}");
                        if (errorCallback != null)
                        {
                            errorCallback(ex.Message);
                        }
                    }
                    finally
                    {
                        // Runs after success and after failure, and on failure only after
                        // errorCallback has returned.
                        if(filnallyCallback != null)
                        {
                            filnallyCallback();
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// sleepTime(ms)
        /// </summary>
        /// <param name="action"></param>
        /// <param name="sleepTime">ms</param>
        public static void InvokeByTaskFactory(Action action, int sleepTime = 0, 
            TaskCreationOptions creationOptions = TaskCreationOptions.None, Action ErrorEvent = null,
            Action<bool> completeCallback = null)
        {
            if (action == null)
            {
                return;
            }

            // The Task returned by StartNew is discarded, so the caller cannot await it; the end
            // of the work is reported only through completeCallback.
            Task.Factory.StartNew(new Action(() =>
             {
                 bool isError = false;
                 // The delay runs on the task's thread before the action, so the caller is not
                 // held up; a sleepTime of 0 skips it.
                 if (sleepTime != 0)
                 {
                     Thread.Sleep(sleepTime);
                 }
                 try
                 {
                     action();
                 }
                 catch (Exception ex)
                 {
                     // isError decides completeCallback's argument: a throwing action causes
                     // ErrorEvent() and then completeCallback(false), while a normal return causes
                     // only completeCallback(true).
                     isError = true;
                     Trace.TraceError($"Exception Message: {ex.Message}");
                     Trace.TraceError($"Exception StackTrace: {ex.StackTrace}");
                     if (ErrorEvent != null)
                     {
                         ErrorEvent();
                     }
                 }
                 finally
                 {
                     if (completeCallback != null)
                     {
                         completeCallback?.Invoke(!isError);
                     }
                 }
             }), creationOptions);
        }

        /// <summary>
        /// Passes an empty name, which leaves the thread unnamed, and the next overload makes it a
        /// background thread.
        /// </summary>
        public static void InvokeByThread(Action action)
        {
            InvokeByThread(action, "");
        }

        public static void InvokeByThread(Action action, Action<string> errorCallBack)
        {
            InvokeByThread(action, "", errorCallBack);
        }

        public static void InvokeByThread(Action action, Action<string> errorCallBack, Action<bool> completeCallback)
        {
            InvokeByThread(action, "", errorCallBack, completeCallback);
        }


        public static void InvokeByThread(Action action, string threadName)
        {
            InvokeByThread(action, threadName, true);
        }

        public static void InvokeByThread(Action action, string threadName, bool isBackground)
        {
            InvokeByThread(action, threadName, isBackground, null);
        }

        public static void InvokeByThread(Action action, string threadName, Action<string> errorCallBack)
        {
            InvokeByThread(action, threadName, true, errorCallBack);
        }
        public static void InvokeByThread(Action action, string threadName, Action<string> errorCallBack, Action<bool> finalCallBack)
        {
            InvokeByThread(action, threadName, true, errorCallBack, finalCallBack);
        }

        public static void InvokeByThread(Action action, string threadName, bool isBackground, Action<string> errorEvent)
        {
            InvokeByThread(action, threadName, isBackground, errorEvent, null);
        }

        /// <summary>
        /// Runs the action on a new thread
        /// </summary>
        /// <param name="action"></param>
        /// <param name="threadName"></param>
        /// <param name="isBackground">Immediate Work Thread</param>
        public static void InvokeByThread(Action action, string threadName, bool isBackground, Action<string> ErrorEvent, Action<bool> finallyCallBack)
        {
            //make worker thread
            Thread t1 = new Thread(() =>
            {
                // True is reported to finallyCallBack only when the action returned without
                // throwing.
                bool isError = false;
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    isError = true;
                    Trace.TraceError($"Exception Message: {ex.Message}");
                    Trace.TraceError($"Exception StackTrace: {ex.StackTrace}");

                    if (ErrorEvent != null)
                    {
                        ErrorEvent(ex.Message);
                    }
                }
                finally
                {
                    if (finallyCallBack != null)
                        finallyCallBack(!isError);
                }
            });

            //set Culture Info
            t1.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            //set Name for debugging
            if (!string.IsNullOrEmpty(threadName))
            {
                // The name is set only when threadName is non-empty, so threads started through
                // the overloads that pass "" stay unnamed.
                t1.Name = threadName;
            }

            // A background thread does not keep the process alive; with isBackground false the
            // process waits for the action to finish before it exits.
            t1.IsBackground = isBackground;
            //run
            t1.Start();
        }
    }
}
