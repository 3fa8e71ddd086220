/*
 * Prism pub-sub event with a GuestProfile payload, the counterpart of GuestProfileUpdatedEvent.
 */
using Torvitro.HMS.Entities;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class GuestProfileUpdatingEvent : PubSubEvent<GuestProfile>
	{
	}
}
