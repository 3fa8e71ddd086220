using Torvitro.HMS.Entities;
using Prism.Events;

namespace Torvitro.HMS.Desktop.BookingModule.Events
{
    /// <summary>
    /// Carries the hall reservation whose data was changed on the event card.
    /// </summary>
    public class LodgingReservationChangedEvent : PubSubEvent<LodgingReservation>
    {
    }
}
