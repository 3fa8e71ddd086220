/*
 * Prism pub-sub event that delivers a RoomOccupationChangedEventArgs payload to subscribers.
 */
using Torvitro.HMS.BL.Contracts.Messages.Args;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class RoomOccupationChangedEvent : PubSubEvent<RoomOccupationChangedEventArgs>
	{}
}
