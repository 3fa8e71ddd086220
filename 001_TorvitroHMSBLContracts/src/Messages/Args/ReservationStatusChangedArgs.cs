/*
 * Event data for a booking status change. The booking and previous status are fixed at
 * construction, while the source workstation name is settable and null until assigned.
 */
using Torvitro.HMS.BL.Contracts.Booking;

namespace Torvitro.HMS.BL.Contracts.Messages.Args
{
	public class ReservationStatusChangedArgs
	{
		public ReservationStatusChangedArgs(BookingModel booking, string previousStatus)
		{
			Booking = booking;
			PreviousStatus = previousStatus;
		}

		public BookingModel Booking { get; }
		public string PreviousStatus { get; }
		public string SourceWorkstationName { get; set; }
	}
}
