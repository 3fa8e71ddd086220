using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings
{
    /// <summary>
    /// One guest of a reservation, shown with the reservation's tags.
    /// </summary>
    public class ReservationGuestViewModel : ContextAwareViewModel<ReservationGuest>
    {
        private TagsViewModel _tags;

        public ReservationGuestViewModel(ReservationDto reservation, ReservationGuest guest, ViewModelContext context)
            : base(context)
        {
            Reservation = reservation;
            UpdateModel(guest);
        }

        public ReservationDto Reservation { get; }

        public long? GuestId => Model?.Id;

        public string GuestName => Model?.GetFullName();

        public TagsViewModel Tags => _tags ?? (_tags = new TagsViewModel(Dictionaries, Reservation, Context.SecurityContext));

        public override string ToString()
        {
            return GuestName;
        }
    }
}
