// Stand-in for Prism.Core 6 (Prism.Events): an event without payload.
using System;

namespace Prism.Events
{
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive = false)
        {
            return InternalSubscribe(new EventSubscription(action, threadOption, keepSubscriberReferenceAlive, null));
        }

        public void Publish()
        {
            InternalPublish();
        }
    }
}
