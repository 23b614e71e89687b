/*
 * Its payload is a callback through which subscribers hand the publisher an action that takes
 * CommitInfo.
 */
using Service.DllResSvrLibrary;
using System;

namespace Project.Events
{
    public class CommitDevicePubSubEvent : EventBase<Action<Action<CommitInfo>>>
    {
    }
}
