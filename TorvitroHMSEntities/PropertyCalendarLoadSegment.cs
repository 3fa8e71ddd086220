/*
 * Holds a load-segment figure for one date and room type category: a room count, stay revenue, a
 * multiplier and an optional planned RevPAR, along with a status string and a revenue management
 * group. Unlike the property calendars it derives from TorvitroEntity and has no PropertyId. Each
 * row carries three dates: Date, TargetDate and AnalysisDate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class PropertyCalendarLoadSegment : TorvitroEntity
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public DateTime TargetDate { get; set; }

        [DataMember]
        public DateTime AnalysisDate { get; set; }

        [DataMember]
        public long LoadSegmentId { get; set; }

        [DataMember]
        public LoadSegment LoadSegment { get; set; }

        [DataMember]
        public long RoomTypeCategoryId { get; set; }

        [DataMember]
        public RoomTypeCategory RoomTypeCategory { get; set; }

        [DataMember]
        public decimal Multiplier { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string RevenueManagementGroup { get; set; }

        [DataMember]
        public int RoomsCount { get; set; }

        [DataMember]
        public decimal StayRevenue { get; set; }

        /// <summary>
        /// Nullable, unlike the other money and count fields.
        /// </summary>
        [DataMember]
        public decimal? PlanRevPar { get; set; }
    }
}
