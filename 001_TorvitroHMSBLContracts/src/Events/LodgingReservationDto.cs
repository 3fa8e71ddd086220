/*
 * Carries an event lodging reservation across the service boundary and converts it back to the
 * LodgingReservation entity. A separate contract filters such reservations by date range and group
 * booking.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Events
{
    public class LodgingReservationDto
    {
        [DataMember] public DateTime AssemblyStart { get; set; }

        [DataMember] public DateTime DisassemblyEnd { get; set; }

        [DataMember] public DateTime StartDate { get; set; }

        [DataMember] public DateTime EndDate { get; set; }

        [DataMember] public long RateId { get; set; }

        [DataMember] public long RoomId { get; set; }

        [DataMember] public long GroupBookingId { get; set; }

        [DataMember] public Booking.Groups.GroupBookingDto GroupBooking { get; set; }

        [DataMember] public long? EventTypeId { get; set; }

        [DataMember] public int GuestsCount { get; set; }
    }

    public static class LodgingReservationDtoHelper
    {
        /// <summary>
        /// Copies each DTO field one to one into a new entity. The nested group booking is rebuilt
        /// with only Id, GenericNo, Name and Notes, and its Id comes from GroupBookingId rather
        /// than from the nested DTO. A null nested booking stays null. A null argument throws
        /// NullReferenceException, because the extension dereferences it at once.
        /// </summary>
        public static LodgingReservation GetLodgingReservation(this LodgingReservationDto lodgingReservationDto)
        {
            return new LodgingReservation
            {
                AssemblyStart = lodgingReservationDto.AssemblyStart,
                DisassemblyEnd = lodgingReservationDto.DisassemblyEnd,
                StartDate = lodgingReservationDto.StartDate,
                EndDate = lodgingReservationDto.EndDate,
                RateId = lodgingReservationDto.RateId,
                RoomId = lodgingReservationDto.RoomId,
                GroupBookingId = lodgingReservationDto.GroupBookingId,
                GroupBooking = lodgingReservationDto.GroupBooking != null
                    ? new GroupBooking
                    {
                        Id = lodgingReservationDto.GroupBookingId,
                        GenericNo = lodgingReservationDto.GroupBooking.GenericNo,
                        Name = lodgingReservationDto.GroupBooking.Name,
                        Notes = lodgingReservationDto.GroupBooking.Notes
                    }
                    : null,
                EventTypeId = lodgingReservationDto.EventTypeId,
                GuestsCount = lodgingReservationDto.GuestsCount
            };
        }
    }

    [DataContract]
    public class LodgingReservationFilter
    {
        [DataMember] public DateTime? DateFrom { get; set; }

        [DataMember] public DateTime? DateTo { get; set; }

        [DataMember] public long? GroupBookingId { get; set; }
    }
}
