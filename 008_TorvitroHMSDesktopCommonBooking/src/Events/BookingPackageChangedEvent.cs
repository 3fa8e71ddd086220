/*
 * Prism pub/sub event whose payload is a BookingPackageModel.
 */
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Events
{
    public class BookingPackageChangedEvent : PubSubEvent<BookingPackageModel>
    {
    }
}
