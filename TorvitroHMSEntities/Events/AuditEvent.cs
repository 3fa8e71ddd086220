using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>Progress of the night audit of a property.</summary>
    [DataContract]
    public class AuditEvent : IEvent
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public AuditStatus Status { get; set; }

        /// <summary>The property date being audited.</summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>The user who runs the audit.</summary>
        [DataMember]
        public long? UserId { get; set; }
    }
}
