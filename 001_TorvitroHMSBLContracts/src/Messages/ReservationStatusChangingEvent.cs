/*
 * Prism pub-sub event that delivers ReservationStatusChangingArgs, with its booking and
 * notifications, to subscribers.
 */
using Torvitro.HMS.BL.Contracts.Messages.Args;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class ReservationStatusChangingEvent:PubSubEvent<ReservationStatusChangingArgs>
	{
	}
}
