using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.Infrastructure;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
    /// <summary>
    /// Navigates to the folio anchor of the group booking when the step performs navigation, so the
    /// balance can be settled there.
    /// </summary>
    public class FolioNavigateStep : NavigateToAnchorStep<GroupBookingModel>
    {
        public FolioNavigateStep(GroupBookingViewModel groupBooking)
            : base(groupBooking, GroupBookingLink.AnchorFolio)
        {
        }
    }
}
