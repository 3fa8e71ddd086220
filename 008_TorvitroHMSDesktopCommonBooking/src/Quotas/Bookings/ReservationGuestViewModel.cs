/*
 * Shows one guest of a reservation on top of the reservation's view model, adding the guest's id
 * and names. Each of these is null when no guest is given, and ToString returns the full name.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings
{
    /// <summary>
    /// One guest of a reservation: the reservation's data shown for that guest.
    /// </summary>
    public class ReservationGuestViewModel : ReservationDtoViewModel
    {
        public ReservationGuestViewModel(ReservationDto reservation, ReservationGuest guest, ViewModelContext context)
            : base(reservation, context)
        {
            Guest = guest;
        }

        public ReservationGuest Guest { get; }

        public long? GuestId => Guest?.Id;

        public string GuestName => Guest?.GetFullName();

        public string GuestNameNoTitle => Guest?.GetFullNameNoTitle();

        public override string ToString()
        {
            return GuestName;
        }
    }
}
