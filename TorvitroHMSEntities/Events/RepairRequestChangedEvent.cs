/*
 * Event telling subscribed clients which repair request, by RepairRequestId, has changed.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>A repair request changed.</summary>
    [DataContract]
    public class RepairRequestChangedEvent : IEvent
    {
        [DataMember]
        public long RepairRequestId { get; set; }
    }
}
