/*
 * Prism event published with the room view model whose timeline selection changed.
 */
using Prism.Events;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine.Events
{
	public class TimelineRoomSelectionChanged : PubSubEvent<RoomInfoViewModel>
	{
	}
}
