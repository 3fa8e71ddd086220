/*
 * Lists reservations with unpaid deposits due in a date window and offers a bulk room-allocation
 * command. The constructor narrows the filter to the Reservation status with UnpaidOnly set, and
 * to a due window running from the day before the property's current date up to that date.
 * ResetFilter reapplies the flag and window after the base reset. The previous and next commands
 * move only the window's end, and no updated reservation is reported as matching this list.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Booking.Allocation;
using Torvitro.HMS.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Events;
using Prism.Commands;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class UnpaidListViewModel : BaseSearchListViewModel {

        public UnpaidListViewModel(BookingModuleViewModel navigationModel, BookingModuleViewModelContext context)
            : base(navigationModel, new UnpaidFilterViewModel(context, context.ClientContext)) {
                Filter.Model.Statuses = new[] { ReservationStatus.Reservation };
            Filter.Model.UnpaidOnly = true;
            // With a current date of day D, the window runs from D-1 to D.
            Filter.DepositDueDateFrom = Context.CurrentProperty.CurrentDate.AddDays(-1);
            Filter.DepositDueDateTo = Context.CurrentProperty.CurrentDate;
        }

        protected override void CmdPrevDateExecute() {
            // Only the end moves: one step back turns D-1..D into D-1..D-1 and leaves the start
            // where it was.
            if (Filter.DepositDueDateTo.HasValue) {
                Filter.DepositDueDateTo = Filter.DepositDueDateTo.Value.AddDays(-1);
            }
            base.CmdPrevDateExecute();
        }

        protected override void CmdNextDateExecute() {
            if (Filter.DepositDueDateTo.HasValue) {
                Filter.DepositDueDateTo = Filter.DepositDueDateTo.Value.AddDays(1);
            }
            base.CmdNextDateExecute();
        }

        protected override void Refresh(bool force) {
            base.Refresh(force);
        }

        [NavigationMethod(typeof(BookingModuleViewModel))]
        public void SetFilter(DateTime? depositDueDateFrom = null, DateTime? depositDueDateTo = null, string anchorName = null) {
            if (depositDueDateFrom != null) Filter.DepositDueDateFrom = depositDueDateFrom;
            if (depositDueDateTo != null) Filter.DepositDueDateTo = depositDueDateTo;

        }

        protected override ObservableCollection<NamedCommand> InitializeContextCommands() {
            var results = base.InitializeContextCommands();
            // Execution is tied to the bookings bulk-change permission, and the command can run
            // only while rows are selected.
            results.Add(new NamedCommand(
                "CmdAssignRooms".Loc(),
                new DelegateCommand(CmdAssignRoomsExecute, CmdAssignRoomsCanExecute)
                )
            .WithIcon("\uF236", true)
            .WithToolTip("Allocate rooms for selected bookings".Loc())
            .WithExecutePermissions(TorvitroPermission.Booking_BulkChange));
            return results;
        }

        private bool CmdAssignRoomsCanExecute() {
            // The null-conditional makes a null selection give false, the same as an empty one.
            return base.SelectedItems?.Any() == true;
        }
        private void CmdAssignRoomsExecute() {
            // Takes the models of the selected reservation rows and keeps those whose first listed
            // guest is the main guest.
            var selection = SelectedItems.OfType<ReservationDtoViewModel>().Select(r => r.Model).Where(x => x.Guests.First().Id == x.MainGuestId).ToList();
            var form = new AllocateRoomsViewModel(Context, BookingModule.Context.BookingService, selection);
            Context.ModalDialogService.ShowDialog(form);
            // A forced refresh reloads the list once the dialog call returns.
            Refresh(true);
        }

        protected override bool ReservationMatchesList(ReservationUpdatedInfo reservationListInfo) {
            return false;
        }

        protected override void ResetFilter() {
            base.ResetFilter();
            Filter.Model.UnpaidOnly = true;
            Filter.DepositDueDateFrom = Context.CurrentProperty.CurrentDate.AddDays(-1);
            Filter.DepositDueDateTo = Context.CurrentProperty.CurrentDate;

        }
    }
}
