/*
 * Prism pub/sub event whose payload is a StayChargeUnit value.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Events
{
    public class BookingStayUnitChangedEvent : PubSubEvent<StayChargeUnit>
    {
    }
}
