/*
 * Four dashboard-related data contracts. The first is a request for one property and date,
 * optionally narrowed to a room category. The second is a property summary with code, name and
 * room, component and lodging totals. The third is a date-range filter for one property, and the
 * fourth is per-day statistics with counts of unassigned arrivals and wait-list entries.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public class DashboardRequest
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Nullable, so a request can leave the room category unset, unlike PropertyId and Date.
        /// </summary>
        [DataMember]
        public long? RoomCategoryId { get; set; }
    }

    [DataContract]
    public class PropertyInfo
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int TotalReservableRooms { get; set; }

        [DataMember]
        public int TotalReservableComponents { get; set; }

        [DataMember]
        public int TotalLodgings { get; set; }
    }

    [DataContract]
    public class DailyPropertyStatsFilter
    {

        /// <summary>
        /// DateFrom and DateTo are both non-nullable, so the filter always carries a full range. If
        /// they are not assigned, both hold DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }

        [DataMember]
        public DateTime DateTo { get; set; }

        [DataMember]
        public long PropertyId { get; set; }
    }

    [DataContract]
    public class DailyPropertyStats
    {
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Each stats row names its own date and property, so rows for several days or properties
        /// can share one collection.
        /// </summary>
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public int UnassignedArrivalsCount { get; set; }

        [DataMember]
        public int WaitListCount { get; set; }
    }
}
