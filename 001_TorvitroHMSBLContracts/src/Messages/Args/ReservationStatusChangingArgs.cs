/*
 * Payload for ReservationStatusChangingEvent with the booking, the new status string and a
 * NotificationContainer, all fixed at construction; only SourceWorkstationName stays settable, and
 * nothing is null-checked.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Messages.Args
{
	public class ReservationStatusChangingArgs
	{
		public ReservationStatusChangingArgs(BookingModel booking, NotificationContainer notifications, string newStatus)
		{
			Booking = booking;
			NewStatus = newStatus;
			Notifications = notifications;
		}

		public BookingModel Booking { get; }

		public NotificationContainer Notifications { get; }

		public string NewStatus { get; }
		public string SourceWorkstationName { get; set; }
	}
}
