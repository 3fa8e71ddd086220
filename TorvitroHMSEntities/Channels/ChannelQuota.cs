/*
 * Ties a channel to a property and an optional hotel quota under an external id, with stay days,
 * booking horizon and an active flag. It holds the booking sources and the rate links that use it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class ChannelQuota : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long ChannelId { get; set; }

        [DataMember]
        public Channel Channel { get; set; }

        /// <summary>
        /// Nullable, so a channel quota may exist without a hotel Quota.
        /// </summary>
        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public int StayDays { get; set; }

        [DataMember]
        public List<ChannelBookingSource> BookingSources { get; set; }

        /// <summary>
        /// Holds ChannelQuotaRate links, each joining this quota to one ChannelRate.
        /// </summary>
        [DataMember]
        public List<ChannelQuotaRate> Rates { get; set; }

        [DataMember]
        public int BookingHorizonDays { get; set; }
    }
}
