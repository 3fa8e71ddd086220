/*
 * Maps an external booking source id to a company commission and the channel quota it belongs to,
 * both through required keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class ChannelBookingSource : TaggedEntity
    {
        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public long CompanyComissionId { get; set; }

        [DataMember]
        public CompanyComission CompanyComission { get; set; }

        /// <summary>
        /// QuotaId refers to a ChannelQuota, not a hotel Quota; ChannelQuota.BookingSources is the
        /// other side.
        /// </summary>
        [DataMember]
        public long QuotaId { get; set; }

        [DataMember]
        public ChannelQuota Quota { get; set; }
    }
}
