/*
 * Carries a BegionTime integer and a CancellationTokenSource together as one settable object.
 */
using System;
using System.Threading;

namespace Utilities.ThreadInvoke
{
    public class TaskInvokeParameter
    {
        public Int32 BegionTime { get; set; }
        public CancellationTokenSource Cancellation { get; set; }
    }
}
