/*
 * Its payload is a callback through which subscribers hand the publisher a string-to-bool check.
 */
using System;

namespace Project.Events
{
    public class CheckHasAvailableCountPubSubEvent : EventBase<Action<Func<string, bool>>>
    {
    }
}
