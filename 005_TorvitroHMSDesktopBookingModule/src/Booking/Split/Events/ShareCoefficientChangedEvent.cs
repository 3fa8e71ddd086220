/*
 * Defines a Prism event that carries a share editor cell between subscribers.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share;
using Prism.Events;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Events
{
    public class ShareCoefficientChangedEvent : PubSubEvent<ShareEditorCell>
    {
    }
}
