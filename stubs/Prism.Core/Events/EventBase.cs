// Stand-in for Prism.Core 6 (Prism.Events): the subscriber list shared by all event types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// This stub has no Unsubscribe or Contains, unlike Prism's EventBase, so a subscription ends
    /// only once its weakly held target is collected.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<EventSubscription> _subscriptions = new List<EventSubscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        internal SubscriptionToken InternalSubscribe(EventSubscription subscription)
        {
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        internal void InternalPublish(params object[] args)
        {
            List<Tuple<EventSubscription, Delegate>> live;
            lock (_subscriptions)
            {
                live = _subscriptions.Select(s => Tuple.Create(s, s.GetAction())).ToList();
                _subscriptions.RemoveAll(s => live.Any(l => l.Item1 == s && l.Item2 == null));
            }
            foreach (var entry in live.Where(l => l.Item2 != null))
                entry.Item1.Invoke(entry.Item2, args, SynchronizationContext);
        }
    }
}
