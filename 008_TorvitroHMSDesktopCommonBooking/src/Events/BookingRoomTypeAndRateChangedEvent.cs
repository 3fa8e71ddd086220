/*
 * Prism pub/sub event whose payload pairs a required room type id with an optional rate id, both
 * set once through the RoomTypeAndRate constructor.
 */
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Events
{
    public class BookingRoomTypeAndRateChangedEvent : PubSubEvent<RoomTypeAndRate>
    {
    }

    public class RoomTypeAndRate
    {
        public long RoomTypeId { get; set; }
        public long? RateId { get; set; }

        public RoomTypeAndRate(long roomTypeId, long? rateId)
        {
            RoomTypeId = roomTypeId;
            RateId = rateId;
        }
    }
}
