using Prism.Events;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.BL.Clients.Events
{
    /// <summary>
    /// Client-side event: the server changed the given reservations.
    /// </summary>
    public class ReservationUpdatedOnServer : PubSubEvent<ReservationUpdatedInfo[]>
    {
    }
}
