using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.Commands;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard
{
    /// <summary>
    /// Card that creates a reservation: the server prepares a new booking for the stay given in
    /// advance (or for one night from the current date), the user fills in the guest and the stay,
    /// and the saved booking opens in its own card. A walk-in is booked at the desk, for a room.
    /// </summary>
    public class BookingWizardViewModel : CardViewModel<BookingModel>
    {
        private readonly BookingModuleViewModel _navigationModel;
        private readonly BookingModuleViewModelContext _context;
        private readonly BookingModel _prefilled;
        private readonly bool _walkIn;
        private BookingStayInfoViewModel _stayInfo;

        public BookingWizardViewModel(BookingModuleViewModel navigationModel, BookingModuleViewModelContext context, BookingModel model, bool walkIn = false)
            : base(context.TaskManager, context.ModalDialogService, true)
        {
            _navigationModel = navigationModel;
            _context = context;
            _prefilled = model;
            _walkIn = walkIn;
        }

        public override string DisplayName => _walkIn ? "Create and check in".Loc() : "Create booking".Loc();

        public string GuestFullName
        {
            get { return Model?.GuestFullName; }
            set
            {
                if (Model.GuestFullName == value)
                    return;
                Model.GuestFullName = value;
                OnPropertyChanged();
            }
        }

        [ChildViewModel]
        public BookingStayInfoViewModel StayInfo =>
            Model == null ? null : _stayInfo ?? (_stayInfo = new BookingStayInfoViewModel(Model.StayInfo, _context, 0, Model.PropertyId));

        protected override Operation<BookingModel> GetLoadOperation()
        {
            var stay = _prefilled?.StayInfo;
            var date = _context.CurrentProperty.CurrentDate;
            var request = new CreateBookingRequest(_context.CurrentProperty.Id, stay?.RoomId,
                stay == null || stay.RoomTypeId == 0 ? (long?)null : stay.RoomTypeId,
                stay?.BookingDateRange ?? new DateRange(date, date.AddDays(1)),
                stay?.BookingDateRange?.StayChargeUnit, _walkIn);
            return new Operation<BookingModel>("Create a new reservation".Loc(), _context.BookingService.CreateNewBookingAsync(request), true);
        }

        protected override void OnModelLoaded(BookingModel model)
        {
            // A booking asked for from a quota keeps that quota.
            if (_prefilled?.StayInfo?.QuotaId != null)
                model.StayInfo.QuotaId = _prefilled.StayInfo.QuotaId;
            _stayInfo = null;
            base.OnModelLoaded(model);
            OnPropertyChanged(nameof(StayInfo));
            // The wizard is loaded when it is shown, and its stay editor with it.
            StayInfo.IsActive = true;
        }

        /// <summary>
        /// Shown again, the wizard keeps the booking it loaded, and its stay editor is active again.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();
            if (_stayInfo != null)
                _stayInfo.IsActive = true;
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            if (_stayInfo != null)
                _stayInfo.IsActive = false;
        }

        protected override Operation<BookingModel> GetSaveOperation(NotificationContainer confirmations)
        {
            return new Operation<BookingModel>("Reservation saving".Loc(), _context.BookingService.CreateOrUpdateAsync(Model, confirmations), true);
        }

        protected override void OnModelSaved(BookingModel model)
        {
            base.OnModelSaved(model);
            // The created booking goes on in its own card, in place of the wizard.
            new OpenBookingCommand(_navigationModel, new BookingViewModel(_navigationModel, model, _context, false)).Execute();
            Close(true);
        }
    }
}
