/*
 * Entity for one date range of a shared booking in a room type and optionally a specific room,
 * grouping the reservation timelines and occupation items that fall on it; GetRatesCount counts
 * how many distinct rates those timelines use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;
using System.Linq;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class SharedTimeline : TaggedEntity
    {
        [DataMember]
        public long SharedBookingId { get; set; }

        [DataMember]
        public SharedBooking SharedBooking { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        /// <summary>
        /// Date reads DateTimeFrom from this object, so it throws when DateRange is null.
        /// </summary>
        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public List<ReservationTimeline> Timelines { get; set; }

        [DataMember]
        public List<OccupationMatrix> OccupationItems { get; set; }

        /// <summary>The date of the night (the start of the range).</summary>
        public DateTime Date => DateRange.DateTimeFrom.Date;

        /// <summary>Number of different rates among the live timelines.</summary>
        public int GetRatesCount()
        {
            // Deleted timelines are skipped and equal RateId values count once: live timelines on
            // rates A, A and B give 2, and a null list gives 0.
            return Timelines == null ? 0 : Timelines.Where(t => !t.IsDeleted).Select(t => t.RateId).Distinct().Count();
        }
    }
}
