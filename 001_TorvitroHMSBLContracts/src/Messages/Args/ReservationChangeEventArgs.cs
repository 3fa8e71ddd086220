/*
 * Event data for a booking change: the booking, an opaque context object and a notification
 * container, plus the booking's previous stay info read at construction.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Messages.Args
{
    public class ReservationChangeEventArgs
    {
        public ReservationChangeEventArgs(BookingModel booking, object context, NotificationContainer notifications)
        {
            Booking = booking;
            // PreviousStayInfo is read once here, so a null booking throws at construction.
            // Reassigning that property on the booking later does not change PreviousInfo.
            PreviousInfo = booking.PreviousStayInfo;
            Notifications = notifications;
            Context = context;
        }

        /// <summary>
        /// Starts as true for every new instance and can be set afterwards.
        /// </summary>
        public bool SavePending { get; set; } = true;

        public BookingModel Booking { get; }
        public BookingStayInfo PreviousInfo { get; set; }
        public NotificationContainer Notifications { get; private set; }
        public object Context { get; set; }
    }
}
