// Stand-in for Prism's event aggregator (Prism.Events), written from the callers in this repository.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    // One instance of each event type, handed to every publisher and subscriber.
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out EventBase found))
                    events[typeof(TEventType)] = found = new TEventType();
                return (TEventType)found;
            }
        }
    }

    // Subscribers are called on the publisher's thread. A subscriber is held weakly: once its target
    // has been collected it is dropped, so a page or model that is gone is no longer called.
    public abstract class EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        private class Subscription
        {
            public Delegate Strong;
            public WeakReference Target;
            public MethodInfo Method;
            public Type DelegateType;

            public Delegate Action
            {
                get
                {
                    if (Strong != null) return Strong;
                    var target = Target.Target;
                    return target == null ? null : Delegate.CreateDelegate(DelegateType, target, Method);
                }
            }

            public bool Matches(Delegate action) => Strong != null ? Equals(Strong, action)
                : Method == action.Method && ReferenceEquals(Target.Target, action.Target);
        }

        protected void InternalSubscribe(Delegate action)
        {
            var s = new Subscription();
            if (action.Target == null) s.Strong = action;
            else
            {
                s.Target = new WeakReference(action.Target);
                s.Method = action.Method;
                s.DelegateType = action.GetType();
            }
            lock (subscriptions) subscriptions.Add(s);
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (subscriptions) subscriptions.RemoveAll(s => s.Matches(action));
        }

        protected void InternalPublish(Action<Delegate> invoke)
        {
            List<Subscription> list;
            lock (subscriptions) list = new List<Subscription>(subscriptions);
            foreach (var s in list)
            {
                var action = s.Action;
                if (action != null) invoke(action);
                else lock (subscriptions) subscriptions.Remove(s);
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action) => InternalSubscribe(action);

        public void Unsubscribe(Action action) => InternalUnsubscribe(action);

        public void Publish() => InternalPublish(d => ((Action)d)());
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public void Unsubscribe(Action<TPayload> action) => InternalUnsubscribe(action);

        public void Publish(TPayload payload) => InternalPublish(d => ((Action<TPayload>)d)(payload));
    }
}
