/*
 * The event carries a message number and two pointer-sized parameters, shaped like a window
 * message.
 */
using System;

namespace Project.Events
{
    public class FlashEvent : EventBase<FlashEventData>
    {
    }
    public class FlashEventData
    {
        public int msg { get; set; }
        public IntPtr wParam { get; set; }
        public IntPtr lParam { get; set; }
    }
}
