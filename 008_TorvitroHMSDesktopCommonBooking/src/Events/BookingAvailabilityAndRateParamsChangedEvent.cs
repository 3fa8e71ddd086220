/*
 * Prism pub/sub event whose payload is a BookingModel.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Events
{
    public class BookingAvailabilityAndRateParamsChangedEvent : PubSubEvent<BookingModel>
    {
    }
}
