/*
 * Provides the group reservation search view: it supplies localized title and load text and hands
 * the base list a new default GroupBookingFilter to start from.
 */
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList;
using Torvitro.HMS.Desktop.Common.Booking;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule
{
    public class GroupBookingListViewModel : GroupBookingListViewModelBase
    {
        public override string Title => "Search group reservations".Loc();

        public override string LoadText => "Load Group Bookings".Loc();

        /// <summary>
        /// This constructor takes the group booking module rather than the front desk module,
        /// together with the shared booking context.
        /// </summary>
        public GroupBookingListViewModel(
            GroupBookingModuleViewModel moduleViewModel,
            BookingModuleViewModelContext context) :
            base(moduleViewModel,
                context,
                new GroupBookingFilter())
        {
        }
    }
}
