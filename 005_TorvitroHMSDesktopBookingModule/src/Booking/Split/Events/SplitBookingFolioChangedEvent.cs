/*
 * Defines a Prism event that carries a guest folio view model.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Events
{
    public class SplitBookingFolioChangedEvent : PubSubEvent<GuestFolioViewModel>
    {
    }
}
