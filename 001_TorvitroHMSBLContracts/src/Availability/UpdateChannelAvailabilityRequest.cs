/*
 * Asks for channel availability to be updated for one channel quota over a date range, limited to
 * the given room type ids.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    [DataContract]
    public class UpdateChannelAvailabilityRequest
    {
        [DataMember]
        public long ChannelQuotaId { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        /// <summary>
        /// null значит все типы в отеле
        /// </summary>
        [DataMember]
        public long[] RoomTypeIds { get; set; }

        public UpdateChannelAvailabilityRequest(long channelQuotaId, DateRange dateRange, long[] roomTypeIds)
        {
            ChannelQuotaId = channelQuotaId;
            DateRange = dateRange;
            RoomTypeIds = roomTypeIds;
        }

        /// <summary>
        /// The parameterless constructor leaves ChannelQuotaId at 0 and both DateRange and
        /// RoomTypeIds null.
        /// </summary>
        public UpdateChannelAvailabilityRequest()
        {
        }
    }
}
