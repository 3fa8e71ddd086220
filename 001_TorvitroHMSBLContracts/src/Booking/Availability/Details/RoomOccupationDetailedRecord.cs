/*
 * Serializable record of one room's occupation over a date range. It links the room to a repair
 * request, quota, shared booking and reservations, and carries a busy flag and a gender value.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking.Availability.Details
{
    [DataContract]
    public class RoomOccupationDetailedRecord
    {
        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }
        [DataMember]
        public bool IsDirectReservation { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public long? RepairRequestId { get; set; }

        [DataMember]
        public RepairRequest RepairRequest { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        [DataMember]
        public long? SharedBookingId { get; set; }

        [DataMember]
        public ReservationDto[] Reservations { get; set; }

        [DataMember]
        public bool Busy { get; set; }

        [DataMember]
        public string Gender { get; set; }

        /// <summary>
        /// Only identifiers come from item. IsDirectReservation is true only when item's RoomId
        /// equals roomId, so a null item gives false and null ids. DateRange, Reservations, Busy,
        /// Gender, RepairRequest and Quota must be assigned after construction.
        /// </summary>
        public RoomOccupationDetailedRecord(long roomId, long roomTypeId,  OccupationItemDto item)
        {
            RoomId = roomId;
            RoomTypeId = roomTypeId;
            IsDirectReservation = item?.RoomId == roomId;
            RepairRequestId = item?.RepairRequestId;
            SharedBookingId = item?.SharedBookingId;
            QuotaId = item?.QuotaId;
        }
    }
}
