/*
 * Groups a thread name, background flag, scheduling priority and culture into one settable object.
 */
using System;
using System.Threading;
using System.Globalization;

namespace Utilities.ThreadInvoke
{
    public class ThreadInvokeParameter
    {
        public string ThreadName { get; set; }
        public Boolean IsBackgroud { get; set; }
        public ThreadPriority Priority { get; set; }
        public CultureInfo CurrentCulture { get; set; }
    }
}
