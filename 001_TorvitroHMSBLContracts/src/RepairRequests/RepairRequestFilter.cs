/*
 * Two data contracts for repair requests. The first pairs a user id with a task count. The second
 * is a filter whose criteria are all nullable or reference types, so any of them can be left
 * unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.RepairRequests
{
    [DataContract]
    public class ServiceRequestAssignee
    {
        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public int TasksCount { get; set; }
    }
    [DataContract]
    public class RepairRequestFilter
    {
        [DataMember]
        public long? PropertyId { get; set; }

        /// <summary>
        /// Three date criteria (start, has-repair and finish) each come as a From/To pair of
        /// nullable dates, and either end of a pair can be given alone.
        /// </summary>
        [DataMember]
        public DateTime? StartRepairOnDateFrom { get; set; }

        [DataMember]
        public DateTime? StartRepairOnDateTo { get; set; }

        [DataMember]
        public DateTime? HasRepairOnDateFrom { get; set; }

        [DataMember]
        public DateTime? HasRepairOnDateTo { get; set; }

        [DataMember]
        public DateTime? FinishRepairOnDateFrom { get; set; }

        [DataMember]
        public DateTime? FinishRepairOnDateTo { get; set; }

        /// <summary>
        /// Status is a single string here, while PropertyCalendarLoadSegmentsFilter takes an array
        /// of status strings.
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// The id criteria mix List&lt;long&gt; and long[]. Both default to null when not assigned.
        /// </summary>
        [DataMember]
        public List<long> RoomTypeIds { get; set; }

        [DataMember]
        public List<long> RoomIds { get; set; }

        [DataMember]
        public long? AssignedUserId { get; set; }

        [DataMember]
        public List<long> LocationIds { get; set; }

        [DataMember]
        public List<long> RepairTypeIds { get; set; }

        [DataMember]
        public string[] OutOfOrderTypes { get; set; }

        [DataMember]
        public long[] RepairRequestIds { get; set; }

        /// <summary>
        /// Nullable, so the filter can express true, false or unset.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
    }
}
