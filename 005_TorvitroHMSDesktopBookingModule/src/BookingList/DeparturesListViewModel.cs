/*
 * Lists reservations departing on one day, using DepartureFilterViewModel so the day's start and
 * end move together. The previous and next commands shift the day before the base command runs,
 * and Refresh pins the end to the start before searching, so each search spans just the start date
 * when one is set.
 */
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Events;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using System;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class DeparturesListViewModel : BaseSearchListViewModel {
        public DeparturesListViewModel(BookingModuleViewModel navigationModel, BookingModuleViewModelContext context)
            : base(navigationModel, new DepartureFilterViewModel(context, context.ClientContext)) {
        }

        /// <summary>
        /// A start on day D becomes D-1, and the filter's setter moves DepartureDateTo with it; a
        /// missing start leaves the filter as it is.
        /// </summary>
        protected override void CmdPrevDateExecute() {
            if (Filter.DepartureDateFrom.HasValue) {
                Filter.DepartureDateFrom = Filter.DepartureDateFrom.Value.AddDays(-1);
            }
            base.CmdPrevDateExecute();
        }

        protected override void CmdNextDateExecute() {
            if (Filter.DepartureDateFrom.HasValue) {
                Filter.DepartureDateFrom = Filter.DepartureDateFrom.Value.AddDays(1);
            }
            base.CmdNextDateExecute();
        }

        protected override void Refresh(bool force) {
            if (Filter.DepartureDateFrom.HasValue) {
                Filter.DepartureDateTo = Filter.DepartureDateFrom.Value;
            }
            base.Refresh(force);
        }

        [NavigationMethod(typeof(BookingModuleViewModel))]
        public void SetFilter(DateTime? departureDateFrom = null, DateTime? departureDateTo = null, string anchorName = null) {
            if(departureDateFrom != null) Filter.DepartureDateFrom = departureDateFrom;
            if (departureDateTo != null) Filter.DepartureDateTo = departureDateTo;
            
        }

        protected override bool ReservationMatchesList(ReservationUpdatedInfo reservationListInfo) {
            // Only the date parts are compared, so a departure at 14:00 on day D matches a start
            // of D at midnight; with no start date nothing matches.
            if (Filter.DepartureDateFrom != null) {
                return reservationListInfo.DepartureDate.Date == Filter.DepartureDateFrom.Value.Date;
            }
            return false;
        }
    }
}
