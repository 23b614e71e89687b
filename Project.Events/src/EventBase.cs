/*
 * Shared Prism pub-sub bases, one without a payload and one carrying a typed payload.
 */
using Prism.Events;

namespace Project.Events
{
    public abstract class EventBase : PubSubEvent
    {
    }
    public abstract class EventBase<T> : PubSubEvent<T>
    {
    }
}
