/*
 * Attaches one package to one timeline period through the required ReservationTimelineId and
 * PackageId, each with its object. DayNo and Count are nullable ints, so either may be absent, and
 * ServiceItems is null until it is filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ReservationTimelinePackage : TaggedEntity
    {
        [DataMember]
        public long ReservationTimelineId { get; set; }

        [DataMember]
        public ReservationTimeline Timeline { get; set; }

        [DataMember]
        public long PackageId { get; set; }

        [DataMember]
        public Package Package { get; set; }

        [DataMember]
        public int? DayNo { get; set; }

        [DataMember]
        public int? Count { get; set; }

        [DataMember]
        public List<Service> ServiceItems { get; set; }
    }
}
