/*
 * Event data for a room occupation change, holding the room and the shared booking ids before and
 * after, each of which may be null.
 */
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Messages.Args
{
	public class RoomOccupationChangedEventArgs
	{
		public RoomOccupationChangedEventArgs(Room room, long? previousSharedBookingId, long? currentSharedBooking)
		{
			Room = room;
			this.PreviousSharedBookingId = previousSharedBookingId;
			this.CurrentSharedBooking = currentSharedBooking;
		}

		public Room Room { get; private set; }

		public long? PreviousSharedBookingId { get; private set; }

		public long? CurrentSharedBooking { get; private set; }

		public override string ToString()
		{
			// A null Room prints an empty code, and null ids also print empty, for example "Room:
			// 101; PrevSharedBookingId: ; CurrentSharedBookingId: 5".
			return $"Room: { this.Room?.Code }; PrevSharedBookingId: { this.PreviousSharedBookingId }; CurrentSharedBookingId: { this.CurrentSharedBooking }";
		}
	}
}
