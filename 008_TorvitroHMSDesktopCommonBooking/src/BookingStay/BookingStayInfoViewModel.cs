/*
 * Edits a stay's dates, layout, room type, rate and room in a modal dialog, writing them into the
 * BookingStayInfo model. A private event aggregator links the child editors to this class. Stay
 * unit and availability or rate parameter events reload availability. A room type and rate choice
 * is written into the model, and the room list is reloaded when the type changes. LoadAvailability
 * works only while IsActive is true; it reads room type availability, builds the matrix, then
 * loads rates, and also loads the free rooms. Apply only raises ApplyExecute; the dialog ends when
 * the owner calls Close or the user cancels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Desktop.Common.Booking.Events;
using Torvitro.HMS.Desktop.Common.Booking.RoomAndRates;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay
{
    /// <summary>
    /// Редактор условий проживания (даты, номер) в модальном окне. Apply только сообщает
    /// владельцу (ApplyExecute); окно закрывает владелец через Close, когда изменение принято.
    /// Пока редактор активен, смена дат или состава гостей перечитывает доступность номеров, цены
    /// и список номеров; выбор в сетке тарифов задаёт тип номера и тариф проживания.
    /// </summary>
    public class BookingStayInfoViewModel : ContextAwareViewModel<BookingStayInfo>, IBaseModalDialogViewModel<bool>, IHasRoom
    {
        private readonly BookingModuleViewModelContext _context;
        private readonly long _reservationId;
        private readonly long _propertyId;
        private readonly long? _companyId;
        private readonly long? _payingCompanyId;
        /// <summary>
        /// A private aggregator handed to the date range editor and the rate grid, so the events
        /// they publish reach this editor rather than the application-wide aggregator.
        /// </summary>
        private readonly IEventAggregator _bookingEventAggregator = new EventAggregator();
        private BookingDateRangeViewModel _dateRange;
        private LayoutViewModel _layout;
        private AvailabilityMatrixViewModel _availabilityMatrix;
        private BookingRatesViewModel _rates;
        private StayInfoRoomListViewModel _roomList;
        private bool _isActive;
        private string _title;
        private NamedCommand _cmdApply;
        private NamedCommand _cmdCancel;
        private IEnumerable<ICommand> _mainCommands;

        /// <summary>
        /// companyId and payingCompanyId are used in the rate request and, when the model has none,
        /// as QuotaCompanyId, with the paying company taken first.
        /// </summary>
        public BookingStayInfoViewModel(BookingStayInfo stayInfo, BookingModuleViewModelContext context, long reservationId, long propertyId, long? companyId = null, long? payingCompanyId = null)
            : base(context)
        {
            _context = context;
            _reservationId = reservationId;
            _propertyId = propertyId;
            _companyId = companyId;
            _payingCompanyId = payingCompanyId;
            // These reloads go through LoadAvailability, which does nothing until IsActive is set.
            _bookingEventAggregator.GetEvent<BookingAvailabilityAndRateParamsChangedEvent>().Subscribe(_ => LoadAvailability());
            _bookingEventAggregator.GetEvent<BookingStayUnitChangedEvent>().Subscribe(_ => LoadAvailability());
            _bookingEventAggregator.GetEvent<BookingRoomTypeAndRateChangedEvent>().Subscribe(OnRoomTypeAndRateChanged);
            UpdateModel(stayInfo);
        }

        public virtual bool AllowRoomSelection => true;

        public virtual bool AllowRoomCountSelection => false;

        public virtual bool AllowUndefinedGuests => false;

        /// <summary>
        /// Whether the editor offers the choice of the layout.
        /// </summary>
        [UiAspect]
        public bool AllowLayoutSelection { get; set; } = true;

        /// <summary>
        /// Whether the editor offers fixing the price.
        /// </summary>
        [UiAspect]
        public bool AllowPriceFixing { get; set; } = true;

        [UiAspect]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Availability is read only while the editor is active.
        /// </summary>
        [UiAspect]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value) return;
                _isActive = value;
                OnPropertyChanged();
                // Activating loads availability at once; deactivating leaves the loaded matrix,
                // rates and rooms as they are.
                if (_isActive)
                    LoadAvailability();
            }
        }

        public long? QuotaId
        {
            get { return Model.QuotaId; }
            set
            {
                if (Model.QuotaId == value) return;
                Model.QuotaId = value;
                OnPropertyChanged();
            }
        }

        public long? RoomId
        {
            get { return Model.RoomId; }
            set
            {
                if (Model.RoomId == value) return;
                Model.RoomId = value;
                OnPropertyChanged();
                // Raised after PropertyChanged and only on a real change, as the IHasRoom contract
                // promises.
                RoomIdChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler RoomIdChanged;

        /// <summary>
        /// Built lazily over Model.BookingDateRange; OnModelUpdated clears it, so the next read
        /// wraps the new model's range.
        /// </summary>
        public BookingDateRangeViewModel DateRange =>
            _dateRange ?? (_dateRange = new BookingDateRangeViewModel(_bookingEventAggregator, Model.BookingDateRange,
                Dictionaries.Property.Get(_propertyId), Dictionaries.StayChargeUnit.ToList()));

        [ChildViewModel]
        public LayoutViewModel Layout => _layout ?? (_layout = new LayoutViewModel(Dictionaries, Model.Layout, LoadAvailability));

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        [UiAspect]
        public AvailabilityMatrixViewModel AvailabilityMatrix
        {
            get { return _availabilityMatrix; }
            private set
            {
                _availabilityMatrix = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rates by room type for the stay; choosing a cell sets the stay's room type and rate.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        [UiAspect]
        public BookingRatesViewModel Rates
        {
            get { return _rates; }
            private set
            {
                _rates = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Free rooms of the stay's room type, where the stay's room is chosen.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        [UiAspect]
        public StayInfoRoomListViewModel RoomList
        {
            get { return _roomList; }
            private set
            {
                _roomList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Step of the availability columns; null shows no availability.
        /// </summary>
        protected virtual DateInterval? GetAvailabilityDateInterval(bool detailed)
        {
            // The base version ignores detailed and never returns null: hourly stays get hour
            // columns and every other unit gets day columns. An override that returns null turns
            // availability off, because LoadAvailability then returns early.
            return DateRange.StayChargeUnit == StayChargeUnit.Hour ? DateInterval.Hour : DateInterval.Day;
        }

        private void LoadAvailability()
        {
            var interval = GetAvailabilityDateInterval(false);
            // Nothing loads while inactive, without a booking date range, or without a column
            // interval.
            if (!IsActive || Model?.BookingDateRange == null || interval == null)
                return;

            // A new DateRange built from the booking's from and to times, shared by the request
            // and the matrix, so later changes to the booking's range object do not reach it.
            var range = new DateRange(Model.BookingDateRange.DateTimeFrom, Model.BookingDateRange.DateTimeTo);
            var request = new AvailabilityForRoomTypeRequest(_propertyId, range)
            {
                QuotaId = Model.QuotaId
            };
            _context.TaskManager.Execute(
                new Operation<AvailabilityModel>("Loading availability matrix".Loc(),
                    _context.AvailabilityService.GetAvailabilityForRoomTypesAsync(request), false),
                model =>
                {
                    var property = Dictionaries.Property.Get(_propertyId);
                    var unit = DateRange.StayChargeUnit;
                    // Day stays split their columns at the property's check-in time, and hourly
                    // stays at its check-out time.
                    var splitTime = unit == StayChargeUnit.Day ? property.Model.GetCheckinTime(unit) : property.Model.GetCheckoutTime(unit);
                    // Without a layout the matrix assumes one required room.
                    AvailabilityMatrix = new AvailabilityMatrixViewModel("Room type".Loc(), Context,
                        new DiscreteAvailabilityModel(model, range, interval.Value, splitTime),
                        range, Model.Layout?.NormalizedRoomCount ?? 1);
                    // The rate grid's columns show the availability just read.
                    LoadRates();
                });
            // Called here rather than in the availability callback, so the room list does not
            // depend on the availability answer.
            LoadRooms();
        }

        private void LoadRates()
        {
            // The request is built from the whole model; the company and paying company are then
            // set from the constructor values.
            var request = RatesRequest.Build(_propertyId, Model);
            request.CompanyId = _companyId;
            request.PayingCompanyId = _payingCompanyId;
            _context.TaskManager.Execute(
                new Operation<StayPricingModel>("Loading rates".Loc(), _context.BookingService.GetPricingAsync(request), false),
                // A new grid for each answer: a grid keeps the rows and columns it first built, so
                // another set of rates (or the availability just read) needs a grid of its own.
                pricing => Rates = new BookingRatesViewModel(Context, _bookingEventAggregator, Model.RoomTypeId, Model.RateId, pricing, this));
        }

        private void LoadRooms()
        {
            // Without room selection, or with no room type chosen yet (0), nothing loads and any
            // earlier RoomList stays.
            if (!AllowRoomSelection || Model.RoomTypeId == 0)
                return;

            var request = new AvailabilityForRoomsRequest(_propertyId, Model.RoomTypeId, null,
                new DateRange(Model.BookingDateRange.DateTimeFrom, Model.BookingDateRange.DateTimeTo));
            _context.TaskManager.Execute(
                new Operation<AvailabilityModel>("Loading rooms".Loc(), _context.AvailabilityService.GetAvailabilityForRoomsAsync(request), false),
                rooms => RoomList = new StayInfoRoomListViewModel(Context, this, rooms, false));
        }

        private void OnRoomTypeAndRateChanged(RoomTypeAndRate choice)
        {
            // The rate is always taken. Rooms are reloaded only when the room type changes,
            // because the rooms request depends on the type and dates, not the rate. For example,
            // a new rate on the same type does not reload rooms.
            Model.RateId = choice.RateId;
            if (Model.RoomTypeId == choice.RoomTypeId)
                return;
            Model.RoomTypeId = choice.RoomTypeId;
            LoadRooms();
        }

        protected override void OnModelUpdated()
        {
            // Child editors built over the previous model are dropped, so they are rebuilt over
            // the new one.
            _dateRange = null;
            _layout = null;
            // The reservation id is filled in only when the model has none and a nonzero id was
            // given.
            if (Model.ReservationId == null && _reservationId != 0)
                Model.ReservationId = _reservationId;
            // Falls back to the paying company, then the company; with both null it stays null.
            if (Model.QuotaCompanyId == null)
                Model.QuotaCompanyId = _payingCompanyId ?? _companyId;
            base.OnModelUpdated();
            // Returns at once unless the editor is already active.
            LoadAvailability();
        }

        #region Dialog

        public NamedCommand CmdApply => _cmdApply ?? (_cmdApply =
            new NamedCommand("Apply".Loc(), new DelegateCommand(CmdApplyExecute)).WithKind(CommandKind.Ok).WithDefaultFlag(true));

        public NamedCommand CmdCancel => _cmdCancel ?? (_cmdCancel =
            new NamedCommand("Cancel".Loc(), new DelegateCommand(CmdCancelExecute)).WithKind(CommandKind.Cancel));

        public IEnumerable<ICommand> MainCommands => _mainCommands ?? (_mainCommands = new ICommand[] { CmdApply, CmdCancel });

        public bool Result { get; private set; }

        public event EventHandler CmdClosedExecuted;

        /// <summary>
        /// Raised by Apply; the dialog stays open until the owner calls Close.
        /// </summary>
        public event EventHandler ApplyExecute;

        /// <summary>
        /// Shows the editor modally, keeping the stay within the given dates.
        /// </summary>
        public bool ShowDialog(DateTime minDate, DateTime maxDate)
        {
            // Reading DateRange builds it if needed, so the limits apply to the editor the dialog
            // shows.
            DateRange.MinDateFrom = minDate;
            DateRange.MaxDateTo = maxDate;
            return _context.ModalDialogService.ShowDialog(this);
        }

        public void Close()
        {
            // Close is the only path that sets Result to true.
            Result = true;
            CmdClosedExecuted?.Invoke(this, EventArgs.Empty);
        }

        private void CmdApplyExecute()
        {
            // Apply neither sets Result nor closes; the owner decides through Close.
            ApplyExecute?.Invoke(this, EventArgs.Empty);
        }

        private void CmdCancelExecute()
        {
            // Cancel closes with Result false.
            Result = false;
            CmdClosedExecuted?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
