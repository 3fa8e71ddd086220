/*
 * Prism pub/sub event whose payload is a GuestsLayout.
 */
using Torvitro.HMS.Entities.Shared;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Events
{
    public class BookingRateParamsChangedEvent : PubSubEvent<GuestsLayout> { }
}
