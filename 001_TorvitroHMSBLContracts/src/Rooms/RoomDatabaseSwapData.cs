/*
 * Plain data for one room: its number, extension, whether it is occupied, and the reservation
 * number and main guest name.
 */
namespace Torvitro.HMS.BL.Contracts.Rooms
{
	public class RoomDatabaseSwapData
	{
		public string RoomNo { get; set; }
		public string ExtensionNumber { get; set; }

		public bool IsOccupied { get; set; }

		public string ReservationGenericNo { get; set; }

		public string MainGuestFullname { get; set; }
	}
}
