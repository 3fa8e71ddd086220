using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>Reservations were created in bulk for the quota (of a group booking).</summary>
    [DataContract]
    public class MassReservationsCreatedEvent : IEvent
    {
        [DataMember]
        public long? QuotaId { get; set; }
    }
}
