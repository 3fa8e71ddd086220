/*
 * Lists guests who are in the house, with filter defaults selecting the in-house and
 * temporarily-out statuses, and counts an updated reservation as belonging here when its status is
 * one of those two.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class InHouseListViewModel : BaseSearchListViewModel {
        private static readonly BookingFilter FilterDefaults = new BookingFilter {
            Statuses = new[] {
                ReservationStatus.InHouse,
                ReservationStatus.TemporaryOut
            }
        };

        public InHouseListViewModel(BookingModuleViewModel navigationModel, BookingModuleViewModelContext context)
            : base(navigationModel, new BookingFilterViewModel(context, context.ClientContext, FilterDefaults)) {
        }

        /// <summary>
        /// The update info carries its status as a code, so it is compared with each status's Code
        /// value.
        /// </summary>
        protected override bool ReservationMatchesList(ReservationUpdatedInfo reservationListInfo) {
            return reservationListInfo.Status == ReservationStatus.InHouse.Code ||
                   reservationListInfo.Status == ReservationStatus.TemporaryOut.Code;
        }
    }
}
