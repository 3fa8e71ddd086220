/*
 * Data contract for one span of time during which a room is taken, with optional relocation source
 * and target rooms and cleaned and repaired flags. Each typed constructor fills in exactly one
 * cause for the span: a reservation, a repair request or a lodging reservation. The other two
 * causes stay null, so a reader can tell which one applies by checking which one is set.
 */
using System;
using System.Runtime.Serialization;
using Booking = Torvitro.HMS.BL.Contracts.Booking;
using Entities = Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Rooms
{
    [DataContract]
    public class RoomOccupationInfo
    {
        public RoomOccupationInfo(long roomId, DateTime dateTimeFrom, DateTime dateTimeTo, Booking.ReservationDto reservationInfo)
        {
            RoomId = roomId;
            DateTimeFrom = dateTimeFrom;
            DateTimeTo = dateTimeTo;
            ReservationInfo = reservationInfo;
        }

        public RoomOccupationInfo(long roomId, DateTime dateTimeFrom, DateTime dateTimeTo, Entities.RepairRequest repairRequest)
        {
            RoomId = roomId;
            DateTimeFrom = dateTimeFrom;
            DateTimeTo = dateTimeTo;
            RepairRequest = repairRequest;
        }

        public RoomOccupationInfo(long roomId, DateTime dateTimeFrom, DateTime dateTimeTo, Events.LodgingReservationDto lodgingReservation)
        {
            RoomId = roomId;
            DateTimeFrom = dateTimeFrom;
            DateTimeTo = dateTimeTo;
            LodgingReservation = lodgingReservation;
        }

        /// <summary>
        /// Needed for deserialization and for callers that set members one by one; it leaves all
        /// three causes null.
        /// </summary>
        public RoomOccupationInfo() { }

        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public long? RelocatingFromRoomId { get; set; }

        [DataMember]
        public long? RelocatingToRoomId { get; set; }

        [DataMember]
        public DateTime DateTimeFrom { get; set; }

        [DataMember]
        public DateTime DateTimeTo { get; set; }

        /// <summary>
        /// Not marked as a data member, so it is lost when the object is serialized and is 0 on the
        /// receiving side.
        /// </summary>
        public long RoomTypeId { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public bool IsCleaned { get; set; }

        [DataMember]
        public bool IsRepaired { get; set; }

        [DataMember]
        public Booking.ReservationDto ReservationInfo { get; set; }

        [DataMember]
        public Entities.RepairRequest RepairRequest { get; set; }

        [DataMember]
        public Events.LodgingReservationDto LodgingReservation { get; set; }
    }
}
