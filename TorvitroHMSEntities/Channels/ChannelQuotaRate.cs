/*
 * Joins one ChannelQuota to one ChannelRate by required keys; the Rates lists on both sides hold
 * these links, giving a many-to-many between quotas and rates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class ChannelQuotaRate : TaggedEntity
    {
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public ChannelRate Rate { get; set; }

        [DataMember]
        public long QuotaId { get; set; }

        [DataMember]
        public ChannelQuota Quota { get; set; }
    }
}
