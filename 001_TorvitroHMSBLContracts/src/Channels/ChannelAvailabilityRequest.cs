/*
 * Bundles per-room-type availability lists with a channel quota and timing values: a split time,
 * the property's current date and the moment the figures were calculated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Channels;

namespace Torvitro.HMS.BL.Contracts.Channels
{
    [DataContract]
    public class ChannelAvailabilityRequest
    {
        [DataMember]
        public List<ChannelAvailabilityForRoomType> Availability { get; set; }

        [DataMember]
        public ChannelQuota Quota { get; set; }

        [DataMember]
        public TimeSpan SplitTime { get; set; }

        [DataMember]
        public DateTime PropertyCurrentDate { get; set; }

        [DataMember]
        public DateTime CalculationDateTime { get; set; }
    }
}
