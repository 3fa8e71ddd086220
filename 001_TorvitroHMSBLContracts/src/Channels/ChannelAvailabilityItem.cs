/*
 * Pairs a date range with the number of rooms available in it, as one element of a room type's
 * availability list.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Channels
{
    [DataContract]
    public class ChannelAvailabilityItem 
    {
        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public int AvailableRoomsCount { get; set; }

        /// <summary>
        /// Parameterless constructor lets serializers create the item before filling its members.
        /// </summary>
        public ChannelAvailabilityItem()
        {
        }

        public ChannelAvailabilityItem(DateRange dateRange, int availableRoomsCount)
        {
            // Takes the range through Clone() so the item keeps its own DateRange object rather
            // than the caller's.
            this.DateRange = dateRange.Clone();
            this.AvailableRoomsCount = availableRoomsCount;
        }
    }
}
