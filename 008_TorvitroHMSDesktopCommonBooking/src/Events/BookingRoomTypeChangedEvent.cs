/*
 * Prism pub/sub event with a nullable long payload, so subscribers may receive null.
 */
using Torvitro.HMS.Entities.Shared;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Events
{
    public class BookingRoomTypeChangedEvent : PubSubEvent<long?> { }
}
