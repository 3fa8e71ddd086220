using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.HiLevelLog
{
    /// <summary>
    /// A business-level log record about an entity (changed value, message or user comment).
    /// Records written in one session (for example one save of a booking) share the Session key.
    /// </summary>
    [DataContract]
    public class HiLevelLogEntry
    {
        [DataMember]
        public long Id { get; set; }

        /// <summary>Full type name of the entity the record is about.</summary>
        [DataMember]
        public string EntityType { get; set; }

        [DataMember]
        public string EntityId { get; set; }

        [DataMember]
        public string Session { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public LogLevel Level { get; set; }

        [DataMember]
        public string Subsystem { get; set; }

        [DataMember]
        public string MessageType { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string ParameterName { get; set; }

        [DataMember]
        public string OldValue { get; set; }

        [DataMember]
        public string NewValue { get; set; }

        [DataMember]
        public string OldValueReadable { get; set; }

        [DataMember]
        public string NewValueReadable { get; set; }

        [DataMember]
        public string UserLogin { get; set; }

        [DataMember]
        public string Workstation { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
