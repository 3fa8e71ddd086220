/*
 * Pairs one reservation guest entity with a reservation DTO, both serialized as data contract
 * members.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class ReservationGuestDto
    {
        [DataMember] public ReservationGuest Guest { get; set; }

        [DataMember] public ReservationDto Reservation { get; set; }
    }
}
