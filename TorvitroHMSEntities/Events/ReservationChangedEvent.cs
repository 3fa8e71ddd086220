/*
 * Reports a batch of changed reservations at once, each as a short ReservationUpdatedInfo record.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>Reservations changed on the server.</summary>
    [DataContract]
    public class ReservationChangedEvent : IEvent
    {
        [DataMember]
        public ReservationUpdatedInfo[] Reservations { get; set; }
    }
}
