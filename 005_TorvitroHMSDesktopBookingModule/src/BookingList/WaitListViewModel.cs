/*
 * Wait-list screen: WaitListFilterViewModel seeds the filter with only the WaitList status, and
 * WaitListViewModel builds its search list on that filter. An updated reservation counts as
 * belonging here when its status equals WaitList.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Desktop.Common;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {

    public class WaitListFilterViewModel : BookingFilterViewModel {
        /// <summary>
        /// One static BookingFilter serves as the defaults for every instance, and the base is
        /// handed it on each construction.
        /// </summary>
        private static readonly BookingFilter FilterDefaults = new BookingFilter {
            Statuses = new[] {
                ReservationStatus.WaitList
            }
        };

        public WaitListFilterViewModel(ViewModelContext viewModelContext, IClientContext clientContext)
            : base(viewModelContext, clientContext, FilterDefaults) {
        }
    }



    public class WaitListViewModel : BaseSearchListViewModel {

        public WaitListViewModel(BookingModuleViewModel navigationModel,
                                 BookingModuleViewModelContext context)
            : base(navigationModel, new WaitListFilterViewModel(context, context.ClientContext)) {

        }

        protected override bool ReservationMatchesList(ReservationUpdatedInfo reservationListInfo) {
            return reservationListInfo.Status == ReservationStatus.WaitList;
        }


    }
}
