/*
 * Prism pub-sub event whose payload is the GuestProfile entity itself.
 */
using Torvitro.HMS.Entities;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class GuestProfileUpdatedEvent : PubSubEvent<GuestProfile>
	{
	}
}
