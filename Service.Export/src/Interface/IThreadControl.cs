/*
 * Thread control contract: skip the current work, optionally with a callback or for a given
 * ThreadHandle, or skip without a request.
 */
using System;
using Utilities.ThreadOperation;

namespace Service.Export.Interface
{
    /// <summary>
    /// 线程控制
    /// </summary>
    public interface IThreadControl
    {
        /// <summary>
        /// 跳过
        /// </summary>
        void SkipThread();
        void SkipThread(Func<bool> callBack);

        void SkipThread(ThreadHandle handleModel, Func<bool> callBack = null);


        void SkipThreadWithoutRequest();
    }
}
