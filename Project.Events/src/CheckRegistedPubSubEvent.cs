/*
 * Its payload is a callback through which subscribers hand the publisher an object-to-VerifyResult
 * check.
 */
using Service.DllResSvrLibrary;
using System;

namespace Project.Events
{
    public class CheckRegistedPubSubEvent : EventBase<Action<Func<Object, VerifyResult>>>
    {
    }
}
