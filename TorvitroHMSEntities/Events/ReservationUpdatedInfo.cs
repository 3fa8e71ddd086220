/*
 * Serializable short record of one changed reservation: its Id, status and arrival and departure
 * dates. It is carried in ReservationChangedEvent.Reservations and also implements IEvent itself.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>Short data of a reservation changed on the server.</summary>
    [DataContract]
    public class ReservationUpdatedInfo : IEvent
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public DateTime ArrivalDate { get; set; }

        [DataMember]
        public DateTime DepartureDate { get; set; }
    }
}
