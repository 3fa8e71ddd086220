using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>The fiscalization queue of the workstations changed.</summary>
    [DataContract]
    public class FiscalizationQueueChangedEvent : IEvent
    {
        [DataMember]
        public long[] WorkstationIds { get; set; }
    }
}
