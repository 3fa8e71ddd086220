/*
 * Lists only group bookings that are events: the shared list is built with a filter whose IsEvent
 * is true, and the title and load caption are localized event-specific strings.
 */
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.Desktop.Common.Booking;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList
{
    public class GroupBookingEventsListViewModel : GroupBookingListViewModelBase
    {
        public override string Title { get { return "Search events".Loc(); } }
        public override string LoadText { get { return "Load events".Loc(); } }

        public GroupBookingEventsListViewModel(GroupBookingModuleViewModel moduleViewModel, BookingModuleViewModelContext context) 
            : base(moduleViewModel, context, new GroupBookingFilter { IsEvent = true })
        {
        }
    }
}
