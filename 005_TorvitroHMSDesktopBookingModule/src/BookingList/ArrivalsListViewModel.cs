/*
 * Lists reservations arriving on the filter's date. The previous and next day commands shift that
 * date by one day before the base handling runs, a navigation method can set it, and a bulk
 * command allocates rooms to the selected bookings. A reservation update keeps its row only while
 * it is still in Reservation status and arrives on the filtered day.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Booking.Allocation;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Events;
using Unity;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Workflow;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList
{
	public class ArrivalsListViewModel : BaseSearchListViewModel
    {
        public ArrivalsListViewModel(BookingModuleViewModel navigationModel, BookingModuleViewModelContext context) : base(navigationModel, new ArrivalFilterViewModel(context, context.ClientContext))
        {
            // This is set once in the constructor, so every search from this list carries late
            // bookings in its filter model.
            Filter.Model.ForceLateBookings = true;
        }



        protected override void CmdPrevDateExecute()
        {
            var arrivalFilter = (ArrivalFilterViewModel)Filter;

            // When no date is chosen, the date is left unchanged and only the base handling runs.
            if (arrivalFilter.Date != null)
            {
                arrivalFilter.Date = arrivalFilter.Date.Value.AddDays(-1);
            }
            base.CmdPrevDateExecute();
        }

        protected override void CmdNextDateExecute()
        {
            var arrivalFilter = (ArrivalFilterViewModel)Filter;

            if (arrivalFilter.Date != null)
            {
                arrivalFilter.Date = arrivalFilter.Date.Value.AddDays(1);
            }
            base.CmdNextDateExecute();
        }

        [NavigationMethod(typeof(BookingModuleViewModel))]
        public void SetFilter(DateTime? date = null, string anchorName = null)
        {
            // A null date keeps the current filter, and anchorName is not read here.
            if (date != null) ((ArrivalFilterViewModel)Filter).Date = date;
        }

        protected override ObservableCollection<NamedCommand> InitializeContextCommands()
        {
            var cmds = base.InitializeContextCommands();
            cmds.Add(new NamedCommand("CmdAssignRooms".Loc(),
                    new DelegateCommand(CmdAssignRoomsExecute, CmdAssignRoomsCanExecute))
            .WithIcon("\uF236", true)
            .WithToolTip("Allocate rooms for selected bookings".Loc() )
            .WithExecutePermissions(TorvitroPermission.Booking_BulkChange) );
            return cmds;
        }

		private bool CmdAssignRoomsCanExecute()
		{
			// The command is enabled only when at least one row is selected, and a null selection
			// counts as none.
			return SelectedItems?.Any() == true;
		}

		private void CmdAssignRoomsExecute()
		{
			// Only reservation rows whose first guest is the main guest are passed on. First
			// throws if a reservation has no guests.
			var selectedItems = SelectedItems.OfType<ReservationDtoViewModel>().Select(r => r.Model).Where(x => x.Guests.First().Id == x.MainGuestId).ToList();
			var vm = new AllocateRoomsViewModel(Context, BookingModule.Context.BookingService, selectedItems);
			Context.ModalDialogService.ShowDialog(vm);
			// The dialog is modal, so the list refreshes after it closes and shows the allocations
			// made there.
			Refresh();
		}

        protected override bool ReservationMatchesList(ReservationUpdatedInfo reservationListInfo)
        {
           // This uses the lower arrival bound, or the property's current date when that bound is
           // null, as the filter leaves it for today.
           var departureDate = Filter.ArrivalDateFrom?.Date ?? Context.CurrentProperty.CurrentDate.Date;

            // The two comparisons require an exact day match, so a filter day of the 12th accepts
            // only arrivals on the 12th.
            return reservationListInfo.Status == (string)(EntityEnum<ReservationStatus>)ReservationStatus.Reservation &&
                        departureDate <= reservationListInfo.ArrivalDate.Date &&
                        reservationListInfo.ArrivalDate.Date <= departureDate;
        }
    }
}
