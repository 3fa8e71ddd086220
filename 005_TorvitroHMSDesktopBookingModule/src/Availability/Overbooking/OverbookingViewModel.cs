/*
 * Shows bookings in Reservation status for one date range, filtered by the range's start and end.
 * The card's model is that range, and the card offers no main commands.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingList;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Operations;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Overbooking
{
    public class OverbookingViewModel : CardViewModel<DateRange>
    {
        public OverbookingViewModel(ViewModelContext context, BookingModuleViewModel bookingModuleViewModel, DateRange dateRange) : base(context.TaskManager, context.ModalDialogService, true)
        {
            DateRange = dateRange;
            // The card model comes from the constructor argument, since GetLoadOperation supplies
            // none.
            UpdateModel(dateRange);

            // Only bookings in Reservation status are listed, with the range's start and end as
            // the booking-date bounds and each guest's completed visits count included.
            BookingListViewModel = new BaseSearchListViewModel(bookingModuleViewModel, new BookingFilter
            {
                Statuses = new[] { ReservationStatus.Reservation},
                BookingDateFrom = dateRange.DateTimeFrom,
                BookingDateTo = dateRange.DateTimeTo,
				IncludeGuestCompletedVisitsCount =  true
            });
            // Starts the list query at once, so results begin loading when the card is created.
            BookingListViewModel.RefreshPublic();
        }

        public DateRange DateRange { get; set; }
        public BaseSearchListViewModel BookingListViewModel { get; private set; }

        public override string DisplayName => LocFormat("Overbooking {0}", DateRange);

        #region Overrides of BaseCardViewModel<DateRange>

        protected override Operation<DateRange> GetLoadOperation()
        {
            return null;
        }

        protected override void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
        {
            base.InitializeMainCommands(mainCommands);
            // Anything the base added is removed, which leaves the card without main commands.
            mainCommands.Clear();
        }

        #endregion
    }
}
