/*
 * Serializable request contracts for availability queries, one keyed by a single room type and one
 * by a set of room types with quota and filtering options. Both pass the property id and date
 * range to AvailabilityRequest.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    [DataContract]
    public class AvailabilityForRoomsRequest : AvailabilityRequest
    {
        [DataMember]
        public long RoomTypeId { get; set; }
        [DataMember]
        public long? SharedBookingId { get; set; }
        [DataMember]
        public long? RepairRequestId { get; set; }
        [DataMember]
        public long[] LodgingReservationsIds { get; set; }

        /// <summary>
        /// Only the room type and shared booking are set here. RepairRequestId and
        /// LodgingReservationsIds stay null unless assigned afterwards.
        /// </summary>
        public AvailabilityForRoomsRequest(long propertyId, long roomTypeId, long? sharedBookingId, DateRange dateRange)
            : base(propertyId, dateRange)
        {
            RoomTypeId = roomTypeId;
            SharedBookingId = sharedBookingId;
        }
    }

    [DataContract]
    public class AvailabilityForRoomTypeRequest : AvailabilityRequest
    {
        [DataMember]
        public long[] RoomTypeIds { get; set; }
        [DataMember]
        public long? QuotaId { get; set; }
        [DataMember]
        public bool QuotaDetails { get; set; }
        [DataMember]
        public long[] ExcludedMarketSegments { get; set; }
        [DataMember]
        public bool ExcludeDayUseBookings { get; set; }
        [DataMember]
        public bool IgnoreGenderForBeds { get; set; }
        /// <summary>
        /// Only property and range are set; the room type ids, quota and segment filters start null
        /// and every flag starts false.
        /// </summary>
        public AvailabilityForRoomTypeRequest(long propertyId, DateRange dateRange)
            : base(propertyId, dateRange)
        {
        }
    }
}
