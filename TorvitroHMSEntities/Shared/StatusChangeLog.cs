using System;
using System.Runtime.Serialization;
using Quirco.Common.Workflow;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// One status change of a workflow entity: the codes before and after, and the property
    /// (hotel) date it happened on; who and when come from the entity audit fields.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class StatusChangeLog : TaggedEntity, IStatusLogEntry
    {
        [DataMember]
        public string PreviousStatus { get; set; }

        [DataMember]
        public string NewStatus { get; set; }

        [DataMember]
        public DateTime PropertyDate { get; set; }
    }
}
