/*
 * Event telling subscribed clients which property, by PropertyId, had its availability change.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>Availability of a property changed.</summary>
    [DataContract]
    public class PropertyAvailabilityChangedEvent : IEvent
    {
        [DataMember]
        public long PropertyId { get; set; }
    }
}
