/*
 * Prism pub-sub event that delivers a ReservationChangeEventArgs payload to subscribers.
 */
using Torvitro.HMS.BL.Contracts.Messages.Args;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class ReservationUpdatedEvent : PubSubEvent<ReservationChangeEventArgs>
	{ }
}
