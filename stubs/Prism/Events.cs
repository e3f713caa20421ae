// Stand-in for Prism's event aggregator (Prism.Events), which no package registry serves here:
// one event object per event type; subscribers are held strongly and called synchronously.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    /// <summary>
    /// In Prism the payload-less PubSubEvent also derives from EventBase and publishes with no
    /// argument, but here only the generic one exists.
    /// </summary>
    public abstract class EventBase
    {
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Returns nothing, whereas Prism's Subscribe returns a SubscriptionToken. So a subscriber
        /// can be removed only by passing the same delegate to Unsubscribe.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            _subscribers.Add(action);
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            _subscribers.Remove(action);
        }

        public bool Contains(Action<TPayload> action)
        {
            return _subscribers.Contains(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in _subscribers.ToArray())
                subscriber(payload);
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        /// <summary>
        /// No lock is taken, unlike Prism's EventAggregator, which guards its table of events with
        /// one.
        /// </summary>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            if (!_events.TryGetValue(typeof(TEventType), out var e))
                _events[typeof(TEventType)] = e = new TEventType();
            return (TEventType)e;
        }
    }
}
