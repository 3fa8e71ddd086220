/*
 * Drives a searchable booking list whose filter can be filled in by navigation: the module calls
 * SetFilter with optional dates, a status and a query, which replace the current filter and run a
 * search. Every constructor turns off reload on activation and clears NeedReloading, so the list
 * is not searched anew just because it is shown again. The extended-search button is never
 * collapsed.
 */
using System;
using System.ComponentModel.Composition;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class BookingListViewModel : BaseSearchListViewModel {
        /// <summary>
        /// The constructors differ only in what the base gets for its filter: nothing, a plain
        /// BookingFilter, or a ready filter view model.
        /// </summary>
        public BookingListViewModel(BookingModuleViewModel bookingModule) : base(bookingModule) {
            ForceModelReloadOnActivation = false;
            NeedReloading = false;
        }
        public BookingListViewModel(BookingModuleViewModel bookingModule, BookingFilter defaultFilter)
            : base(bookingModule, defaultFilter) {
            ForceModelReloadOnActivation = false;
            NeedReloading = false;
        }

        public BookingListViewModel(BookingModuleViewModel bookingModule, BookingFilterViewModel filter)
            : base(bookingModule, filter) {
            ForceModelReloadOnActivation = false;
            NeedReloading = false;
        }

    

        [NavigationMethod(typeof(BookingModuleViewModel))]
        public void SetFilter(
            DateTime? bookingDateFrom = null,
            DateTime? bookingDateTo = null,
            DateTime? arrivalDateFrom = null,
            DateTime? arrivalDateTo = null,
            DateTime? departureDateFrom = null,
            DateTime? departureDateTo = null,
            bool? showEachGuestInReservation = null,
            string status = null,
            string query = null
            ) {

            // Resetting first keeps values from an earlier navigation from carrying over; only
            // arguments given now are laid on top of the defaults.
            ResetFilter();
            if (showEachGuestInReservation != null)
                ShowEachGuestInReservation = showEachGuestInReservation.Value;

            if (bookingDateFrom != null) Filter.BookingDateFrom = bookingDateFrom;
            if (bookingDateTo != null) Filter.BookingDateTo = bookingDateTo;
            if (arrivalDateFrom != null) Filter.ArrivalDateFrom = arrivalDateFrom;
            if (arrivalDateTo != null) Filter.ArrivalDateTo = arrivalDateTo;
            if (departureDateFrom != null) Filter.DepartureDateFrom = departureDateFrom;
            if (departureDateTo != null) Filter.DepartureDateTo = departureDateTo;
            // A null or empty status adds nothing; otherwise it is parsed and appended to whatever
            // statuses the reset left.
            if (!String.IsNullOrEmpty(status)) {
                Filter.Statuses.Add(ReservationStatus.Parse(status));
            }
            if (!String.IsNullOrEmpty(query))
                Filter.Query = query;

            // The search runs once, after every argument has been applied.
            CmdRefresh.Execute();

        }

        public override bool ExtendedSearchButtonCollapsed() {
            return false;
        }
    }
}
