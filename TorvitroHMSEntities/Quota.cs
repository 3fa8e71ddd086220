/*
 * Describes an allotment of rooms for a property over a date range. It is optionally tied to a
 * company profile or a group booking, and may be nested under a parent quota. QuotaItems holds its
 * per room type lines, while OccupationItems, SharedBookings and ChannelQuotas link it to
 * occupancy, shared bookings and channels. Its state is described by flags for active, soft and
 * no-blocks, a nullable blocks release date, a cut-off threshold in days and an optional daily
 * rate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class Quota : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public long? GroupBookingId { get; set; }

        [DataMember]
        public GroupBooking GroupBooking { get; set; }

        /// <summary>
        /// Self-reference: a quota may have a parent quota, and the id is null for a top-level one.
        /// </summary>
        [DataMember]
        public long? ParentId { get; set; }

        [DataMember]
        public Quota Parent { get; set; }

        [DataMember]
        public DateRange Range { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsSoft { get; set; }

        [DataMember]
        public bool NoBlocks { get; set; }

        [DataMember]
        public DateTime? BlocksReleaseDate { get; set; }

        [DataMember]
        public int CutOffThresholdDays { get; set; }

        /// <summary>
        /// A charge unit code stored as a string, as it is on quota items and reservations.
        /// </summary>
        [DataMember]
        public string StayChargeUnit { get; set; }

        /// <summary>
        /// Number of the contract or group the quota belongs to.
        /// </summary>
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public long? DailyRateId { get; set; }

        [DataMember]
        public DailyRate DailyRate { get; set; }

        [DataMember]
        public List<QuotaItem> QuotaItems { get; set; }

        [DataMember]
        public List<OccupationMatrix> OccupationItems { get; set; }

        [DataMember]
        public List<SharedBooking> SharedBookings { get; set; }

        [DataMember]
        public List<Channels.ChannelQuota> ChannelQuotas { get; set; }
    }
}
