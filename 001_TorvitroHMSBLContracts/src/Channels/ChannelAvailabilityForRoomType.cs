/*
 * Groups the availability items of one room type, identified by its id, into a single serializable
 * entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Channels
{
    [DataContract]
    public class ChannelAvailabilityForRoomType
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public List<ChannelAvailabilityItem> Items { get; set; }
    }
}
