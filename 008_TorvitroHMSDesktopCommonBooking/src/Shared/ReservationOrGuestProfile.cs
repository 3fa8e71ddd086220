/*
 * Puts a reservation or a guest profile into one shape with id, number and name, flagged by
 * IsGuestProfile, so both kinds can be listed and displayed together.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Clients;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared;

public class ReservationOrGuestProfile {
    public ReservationOrGuestProfile(ReservationDto res) {
        Id = res.ReservationId;
        GenericNo = res.GenericNo;
        Name = res.ReservationName;
        IsGuestProfile = false;
    }

    public ReservationOrGuestProfile(GuestProfileDto profile) {
        Id = profile.Id;
        GenericNo = profile.GenericNo;
        Name = profile.FullName;
        IsGuestProfile = true;
    }

    public long Id { get; set; }
    public string GenericNo { get; set; }
    public bool IsGuestProfile { get; set; }
    public string Name { get; set; }

    /// <summary>
    /// Starts with a fixed bracketed tag chosen by IsGuestProfile, then GenericNo and Name joined
    /// by single spaces; a null part simply becomes empty.
    /// </summary>
    public string InfoString => (IsGuestProfile ? "[Профиль]" : "[Бронь]") + " " + GenericNo + " " + Name;

    public override string ToString() {
        return InfoString;
    }
}
