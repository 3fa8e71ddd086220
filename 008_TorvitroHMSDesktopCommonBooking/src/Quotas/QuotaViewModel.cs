/*
 * Abstract view model for editing a Quota entity. Its name, flags, dates, parent and daily rate
 * are written straight to the model and raise change notifications. Quota items are wrapped in a
 * NestedObservableCollection, and totals over them are computed on first read. Adding or editing
 * an item opens a QuotaItemEditViewModel dialog; its apply event sends the change to the booking
 * service through the task manager, and the quota the service returns replaces the model via
 * UpdateModel. A private event aggregator carries QuotaItemChangedEvent from item view models back
 * here. Block availability is loaded once for a saved quota and turned into Availability on the
 * next read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.BL.Contracts.Quotas;
using Torvitro.HMS.Desktop.AdministrationModule.Rate.DailyRate;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Events;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.AdministrationModule.Rate;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas
{
    public abstract class QuotaViewModel : ContextAwareViewModel<Entities.Quota>
    {
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// Starts true, so the first Update call for a saved quota requests block availability
        /// unless a caller hides blocks before that.
        /// </summary>
        private bool _areBlocksVisible = true;

        private QuotaAvailabilityViewModel _availability;
        /// <summary>
        /// Last availability result from the service. The Availability getter builds its view model
        /// only once this is set by OnBlocksAvailabilityLoaded.
        /// </summary>
        private AvailabilityModel _blocksModel;

        private NamedCommand _cmdDeleteSelected;
        private NamedCommand _cmdEditItem;
        private NestedObservableCollection<Entities.QuotaItem, QuotaItemViewModel> _contractItems;
        /// <summary>
        /// Set by Update after its first run on a saved quota. Only this class can set it, so the
        /// availability request is sent at most once per instance.
        /// </summary>
        private bool _isInitialized;
        private ObservableCollection<ICommand> _mainCommands;
        private QuotaSimpleViewModel _parent;
        private MoneyViewModel _total;
        private MoneyViewModel _totalBookingsAmount;
        private LayoutViewModel _totalLayout;
        /// <summary>
        /// Item totals are cached here; null means not yet computed. Each is summed from
        /// ContractItems on its first read.
        /// </summary>
        private int? _totalManNights;
        private int? _totalManNightsFact;
        private int? _totalRooms;
        private NestedObservableCollection<ReservationDto, QuotaItemReservationViewModel> _bookings;
        private QuotaItemReservationViewModel _currentItem;
        private ObservableCollection<ICommand> _contractCommands;
        /// <summary>
        /// Null until AreDailyPricesVisible is first read or set.
        /// </summary>
        private bool? _areDailyPricesVisible;
        private DailyRateViewModel _dailyRate;

        /// <summary>
        /// Both selection collections reset the command lists whenever they change. Subscriptions
        /// are made here so they cover the instance's whole life.
        /// </summary>
        protected QuotaViewModel(BookingModuleViewModelContext context) : base(context)
        {
            _context = context;
            SelectedItems = new ObservableCollection<QuotaItemReservationViewModel>();
            SelectedItems.CollectionChanged += SelectedQuotaItemReservationOnCollectionChanged;

            SelectedQuotaItems = new ObservableCollection<QuotaItemViewModel>();
            SelectedQuotaItems.CollectionChanged += SelectedQuotaItemOnCollectionChanged;

            // A separate aggregator per quota. BuildQuotaItemViewModel passes it to each item view
            // model, so QuotaItemChangedEvent raised by this quota's items reaches only this
            // instance's QuotaItemChanged.
            LocalEventAggregator = new EventAggregator();
            LocalEventAggregator.GetEvent<QuotaItemChangedEvent>().Subscribe(QuotaItemChanged);

            // This uses the shared context aggregator, so a rate price change published anywhere
            // in the application reaches DailyPricesChanged.
            Context.EventAggregator.GetEvent<RateRecordPriceChanged>().Subscribe(DailyPricesChanged);
        }

        public IEventAggregator LocalEventAggregator { get; }

        /// <summary>
        /// The payload is not inspected. DailyRate change is re-raised only when the current daily
        /// rate has at least one rate record, so bindings refresh the prices shown.
        /// </summary>
        private void DailyPricesChanged(object obj)
        {
            if (DailyRate?.RateRecords?.Any() == true)
            {
                OnPropertyChanged(nameof(DailyRate));
            }
        }

        #region Bookings.

        [ChildViewModel]
        public NestedObservableCollection<ReservationDto, QuotaItemReservationViewModel> Bookings
        {
            get
            {
                // Built lazily by the virtual GetReservationsList. Here that returns null, so
                // Bookings stays null, and each read calls GetReservationsList again until a
                // subclass supplies a list or the setter assigns one.
                if (_bookings == null)
                    _bookings = GetReservationsList();

                return _bookings;
            }
            set
            {
                _bookings = value;
                OnPropertyChanged(nameof(Bookings));
            }
        }

        /// <summary>
        /// Overridden by subclasses that have reservations to show.
        /// </summary>
        protected virtual NestedObservableCollection<ReservationDto, QuotaItemReservationViewModel> GetReservationsList()
        {
            return null;
        }

        /// <summary>
        /// Setting both command lists to null makes their next read rebuild them through the
        /// Initialize methods, so command lists can depend on the current selection.
        /// </summary>
        private void SelectedQuotaItemReservationOnCollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            MainCommands = null;
            ContractCommands = null;

            // Each row's IsSelected flag follows its membership in SelectedItems: removed items
            // are cleared and added items are set.
            if (notifyCollectionChangedEventArgs.OldItems != null)
                foreach (ReservationDtoViewModel item in notifyCollectionChangedEventArgs.OldItems)
                    item.IsSelected = false;


            if (notifyCollectionChangedEventArgs.NewItems != null)
                foreach (ReservationDtoViewModel item in notifyCollectionChangedEventArgs.NewItems)
                    item.IsSelected = true;
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<QuotaItemReservationViewModel> SelectedItems { get; }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public QuotaItemReservationViewModel CurrentItem
        {
            get { return _currentItem; }
            set
            {
                _currentItem = value;
                OnPropertyChanged(nameof(CurrentItem));
            }
        }
        #endregion


        #region Contracts (QuotaItem).

        /// <summary>
        /// True when there is no current item, or when the current item has no room. It is
        /// re-evaluated when CurrentItem changes.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        [AffectedByProperties(nameof(CurrentItem))]
        public bool CurrentItemWithoutRoom => CurrentItem?.Room == null;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<QuotaItemViewModel> SelectedQuotaItems { get; }

        [UiAspect]
        public ObservableCollection<ICommand> ContractCommands
        {
            // Built on first read. Assigning null, as the selection handlers do, makes the next
            // read call InitializeContractCommands again.
            get { return _contractCommands ?? (_contractCommands = InitializeContractCommands()); }
            set
            {
                _contractCommands = value;
                OnPropertyChanged(nameof(ContractCommands));
            }
        }

        [UiAspect]
        public ObservableCollection<ICommand> MainCommands
        {
            // Built on first read. Assigning null makes the next read call InitializeMainCommands
            // again.
            get { return _mainCommands ?? (_mainCommands = InitializeMainCommands()); }
            set
            {
                _mainCommands = value;
                OnPropertyChanged(nameof(MainCommands));
            }
        }

        #endregion

        /// <summary>
        /// Gives the action handed to QuotaAvailabilityViewModel when Availability is built.
        /// </summary>
        protected abstract Action GetReleaseBlocksAction();

        protected abstract bool OnError(Operation operation, Exception error);

        /// <summary>
        /// Soft and no-blocks flags live on the model. An unchanged value raises no notification.
        /// BlocksCanBeReleased depends on both flags.
        /// </summary>
        public bool IsSoft
        {
            get => Model.IsSoft;
            set
            {
                if (Model.IsSoft == value)
                {
                    return;
                }

                Model.IsSoft = value;
                OnPropertyChanged(nameof(IsSoft));
            }
        }

        public bool NoBlocks
        {
            get => Model.NoBlocks;
            set
            {
                if (Model.NoBlocks == value)
                {
                    return;
                }

                Model.NoBlocks = value;
                OnPropertyChanged(nameof(NoBlocks));
            }
        }

        /// <summary>
        /// Blocks can be released only when the quota is neither soft nor marked as having no
        /// blocks. For example, IsSoft false with NoBlocks true gives false.
        /// </summary>
        [AffectedByProperties(nameof(IsSoft), nameof(NoBlocks))]
        public bool BlocksCanBeReleased
        {
            get => !IsSoft && !NoBlocks;
        }

        public virtual bool AllowSoft => true;

        public abstract long? CompanyProfileId { get; }

        public abstract long? PayingCompanyProfileId { get; }

        public abstract bool AllowActivityEdit { get; }

        public abstract bool AllowContracting { get; }

        public long? Id => Model?.Id;

        /// <summary>
        /// The getter wraps Model.Parent on first read and caches the wrapper. The setter links the
        /// parent by id only: it clears Model.Parent and copies the new parent's Id into ParentId.
        /// Setting null clears both.
        /// </summary>
        public QuotaSimpleViewModel Parent
        {
            get => _parent ?? (Model.Parent == null ? null : _parent = new QuotaSimpleViewModel(Model.Parent));
            set
            {
                if (Equals(_parent, value))
                {
                    return;
                }

                _parent = value;
                if (value == null)
                {
                    Model.Parent = null;
                    Model.ParentId = null;
                }
                else
                {
                    Model.Parent = null;
                    Model.ParentId = value.Model.Id;
                }
                OnPropertyChanged(nameof(Parent));
            }
        }

        public string Name
        {
            get => Model.Name;
            set
            {
                if (Model.Name == value)
                {
                    return;
                }

                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsActive
        {
            get => Model.IsActive;
            set
            {
                if (Model.IsActive == value)
                {
                    return;
                }

                Model.IsActive = value;
                OnPropertyChanged(nameof(IsActive));
            }
        }

        public string DisplayName => Name;

        /// <summary>
        /// Reads and writes Model.Range, which OnModelUpdated creates when missing.
        /// </summary>
        public DateTime ArrivalDate
        {
            get => Model.Range.DateTimeFrom;
            set
            {
                if (Model.Range.DateTimeFrom == value)
                {
                    return;
                }

                // The start is stored before the check below. That way the DepartureDate setter it
                // may call already sees the new arrival and does not move arrival back.
                Model.Range.DateTimeFrom = value;
                // If the new arrival falls after departure, departure moves to the day after the
                // new arrival and keeps its own time of day. Example: departure on day 10 at 12:00
                // and arrival set to day 15 at 14:00 gives departure on day 16 at 12:00.
                if (DepartureDate < value)
                {
                    DepartureDate = value.Date.AddDays(1d) + DepartureDate.TimeOfDay;
                }

                OnPropertyChanged(nameof(ArrivalDate));
            }
        }

        public DateTime DepartureDate
        {
            get => Model.Range.DateTimeTo;
            set
            {
                if (Model.Range.DateTimeTo == value)
                {
                    return;
                }

                // If departure is set before arrival, arrival moves to the day before the new
                // departure and keeps its time of day. It is then raised to the property's current
                // date if it would fall earlier.
                Model.Range.DateTimeTo = value;
                if (value < ArrivalDate)
                {
                    ArrivalDate = value.Date.AddDays(-1d) + ArrivalDate.TimeOfDay;
                    // This clamp can put arrival after the new departure. In that case the
                    // ArrivalDate setter moves departure to the day after arrival.
                    if (ArrivalDate.Date < CurrentProperty.CurrentDate)
                    {
                        ArrivalDate = CurrentProperty.CurrentDate + ArrivalDate.TimeOfDay;
                    }
                }

                OnPropertyChanged(nameof(DepartureDate));
            }
        }


        /// <summary>
        /// Lower limits for the date pickers: arrival can't be before the property's current date,
        /// and departure must be at least one hour after arrival.
        /// </summary>
        public DateTime MinFromDate => Context.CurrentProperty.CurrentDate;

        [AffectedByProperties(nameof(ArrivalDate))]
        public DateTime MinToDate => ArrivalDate.AddHours(1);

        /// <summary>
        /// A new DateRangeViewModel is created on each read, from the current arrival and
        /// departure.
        /// </summary>
        [AffectedByProperties(nameof(ArrivalDate), nameof(DepartureDate))]
        public DateRangeViewModel DateRange => new DateRangeViewModel(new DateRange(ArrivalDate, DepartureDate));

        /// <summary>
        /// Change notifications for NoBlocks are also raised for this property. Its value comes
        /// only from the field.
        /// </summary>
        [UiAspect]
        [AffectedByProperties(nameof(NoBlocks))]
        public bool AreBlocksVisible
        {
            get => _areBlocksVisible;
            set
            {
                _areBlocksVisible = value;
                OnPropertyChanged(nameof(AreBlocksVisible));
            }
        }

        [UiAspect]
        public bool AreDailyPricesVisible
        {
            // The first read caches whether a daily rate with a RateId exists. For example, when
            // the model has no DailyRate the result is false, and it stays false until set or
            // until UpdateDefaultRate runs.
            get => _areDailyPricesVisible ?? (bool)(_areDailyPricesVisible = DailyRate?.Model.RateId != null);
            set
            {
                _areDailyPricesVisible = value;
                OnPropertyChanged(nameof(AreDailyPricesVisible));
            }
        }

        public DailyRateViewModel DailyRate
        {
            // Model.DailyRate is wrapped on first read, using the quota's date range at that
            // moment. The wrapper is then cached, so later date changes do not rebuild it.
            get =>
                _dailyRate ?? (_dailyRate = Model.DailyRate == null
                    ? null
                    : new DailyRateViewModel(Model.DailyRate, _context, DateRange.Model));
            set
            {
                // The same instance is ignored. Otherwise the setter keeps Model.DailyRate and
                // Model.DailyRateId in step with the view model; null clears both.
                if (ReferenceEquals(_dailyRate, value))
                {
                    return;
                }

                _dailyRate = value;
                Model.DailyRate = value?.Model;
                Model.DailyRateId = value?.Model.IsNew == true ? value.Model.Id : value?.Model.Id;
                OnPropertyChanged(nameof(DailyRate));
            }
        }

        /// <summary>
        /// Recomputed on each enumeration. It yields Night, then Day, each only when at least one
        /// rate in the dictionary uses that unit. Single throws if the StayChargeUnit dictionary
        /// lacks that unit or holds it twice.
        /// </summary>
        public IEnumerable<StayChargeUnit> AvailableStayChargeUnits
        {
            get
            {
                if (Dictionaries.Rate.Any(a => a.StayChargeUnit == StayChargeUnit.Night))
                {
                    yield return Dictionaries.StayChargeUnit.Single(a => a == StayChargeUnit.Night);
                }
                if (Dictionaries.Rate.Any(a => a.StayChargeUnit == StayChargeUnit.Day))
                {
                    yield return Dictionaries.StayChargeUnit.Single(a => a == StayChargeUnit.Day);
                }
            }
        }

        public int CutOffThresholdDays
        {
            get => Model.CutOffThresholdDays;
            set
            {
                if (Model.CutOffThresholdDays == value)
                {
                    return;
                }

                Model.CutOffThresholdDays = value;
                OnPropertyChanged(nameof(CutOffThresholdDays));
            }
        }

        public DateTime? BlocksReleaseDate
        {
            get => Model.BlocksReleaseDate;
            set
            {
                if (Model.BlocksReleaseDate == value)
                {
                    return;
                }

                Model.BlocksReleaseDate = value;
                OnPropertyChanged(nameof(BlocksReleaseDate));
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public MoneyViewModel Total
        {
            get
            {
                // Sums the Price amounts of all items and labels the sum with the first item's
                // currency. Example: items of 100 and 250 give 350. It is computed once and stays
                // null while there are no items.
                if (_total == null && ContractItems != null && ContractItems.Any())
                {
                    _total = new MoneyViewModel(Dictionaries, ContractItems.Sum(ci => ci.Price.Amount),
                        ContractItems.First().Price.CurrencyId);
                }

                return _total;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public MoneyViewModel TotalBookingsAmount
        {
            get
            {
                // Same as Total, but over FactPrice, the booked amounts. It is cached after the
                // first read with items.
                if (_totalBookingsAmount == null && ContractItems != null && ContractItems.Any())
                {
                    _totalBookingsAmount = new MoneyViewModel(Dictionaries,
                        ContractItems.Sum(ci => ci.FactPrice.Amount),
                        ContractItems.First().FactPrice.CurrencyId);
                }

                return _totalBookingsAmount;
            }
        }

        private MoneyViewModel _totalInCurrency;
        private MoneyViewModel _totalBookingsAmountInCurrency;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public MoneyViewModel TotalInCurrency
        {
            get
            {
                // Recomputed on every read. The first item whose rate currency differs from its
                // price currency chooses the currency, and every item with that rate currency is
                // summed. Example: rate amounts 100 and 50 in that currency plus one item priced
                // in its own currency give 150.
                var ciCur = ContractItems?.Where(ci => ci.RatePrice.CurrencyId != ci.Price.CurrencyId);
                if (ciCur != null && ciCur.Any())
                {
                    var ciBase = ciCur.First();
                    _totalInCurrency = new MoneyViewModel(Dictionaries,
                        ContractItems
                            .Where(ci => ci.RatePrice.CurrencyId == ciBase.RatePrice.CurrencyId)
                            .Sum(ci => ci.RatePrice.Amount),
                        ciBase.RatePrice.CurrencyId);
                }

                // When no item has a differing currency, the value from an earlier read is
                // returned, or null if none was computed.
                return _totalInCurrency;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public MoneyViewModel TotalBookingsAmountInCurrency
        {
            get
            {
                // Same selection as TotalInCurrency, but over the fact rate prices of booked
                // amounts.
                var ciCur = ContractItems?.Where(ci => ci.FactRatePrice.CurrencyId != ci.Price.CurrencyId);
                if (ciCur != null && ciCur.Any())
                {
                    var ciBase = ciCur.First();
                    _totalBookingsAmountInCurrency = new MoneyViewModel(Dictionaries,
                        ContractItems
                            .Where(ci => ci.FactRatePrice.CurrencyId == ciBase.FactRatePrice.CurrencyId)
                            .Sum(ci => ci.FactRatePrice.Amount),
                        ciBase.FactRatePrice.CurrencyId);
                }

                return _totalBookingsAmountInCurrency;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public LayoutViewModel TotalLayout
        {
            get
            {
                if (_totalLayout == null && ContractItems != null)
                {
                    // Starts from an all-zero layout and adds each item's layout to it. With no
                    // items the total stays all zeros. The result is cached after the first read.
                    var layout = new GuestsLayout(0, 0, 0, 0, 0, 0);

                    foreach (var contractItem in ContractItems)
                    {
                        layout.AddLayout(contractItem.Model.Layout);
                    }

                    _totalLayout = new LayoutViewModel(Dictionaries, layout);
                }

                return _totalLayout;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public int? TotalRooms
        {
            get
            {
                if (!_totalRooms.HasValue && ContractItems != null)
                {
                    // Sum of room counts over all items, so 0 when the collection is empty. It is
                    // cached after the first read.
                    _totalRooms = ContractItems.Sum(ci => ci.Layout.RoomCount);
                }

                return _totalRooms;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual int TotalManNights
        {
            get
            {
                if (!_totalManNights.HasValue && ContractItems != null)
                {
                    _totalManNights = ContractItems.Sum(ci => ci.TotalManNights);
                }

                // Returns 0 while ContractItems is null. Otherwise the sum over items is cached on
                // first read.
                return _totalManNights ?? 0;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual int TotalManNightsFact
        {
            get
            {
                if (!_totalManNightsFact.HasValue && ContractItems != null)
                {
                    _totalManNightsFact = ContractItems.Sum(ci => ci.TotalManNightsFact);
                }

                // Returns 0 while ContractItems is null. Otherwise the sum of booked man-nights is
                // cached on first read.
                return _totalManNightsFact ?? 0;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<Entities.QuotaItem, QuotaItemViewModel> ContractItems
        {
            get
            {
                if (_contractItems == null)
                {
                    // Creating the list on the model first means the wrapper and Model.QuotaItems
                    // share one list, so items added through the collection reach the entity.
                    if (Model.QuotaItems == null)
                    {
                        Model.QuotaItems = new List<QuotaItem>();
                    }

                    // Each entity is wrapped by BuildQuotaItemViewModel, and new entities come
                    // from the parameterless QuotaItem constructor. The add command opens the item
                    // dialog instead and needs the Quota_EditContract permission.
                    _contractItems =
                        new NestedObservableCollection<QuotaItem, QuotaItemViewModel>(
                            Model.QuotaItems,
                            BuildQuotaItemViewModel,
                            () => new Entities.QuotaItem())
                        {
                            CmdAddItem = new NamedCommand("CmdAddContractItem".Loc(),
                                    new DelegateCommand(CmdAddContractItemExecute, CmdAddContractItemCanExecute))
                                .WithKind(CommandKind.Create)
                                .WithIcon("\uF067", false)
                                .WithExecutePermissions(TorvitroPermission.Quota_EditContract)
                        };
                }

                return _contractItems;
            }
            set
            {
                _contractItems = value;
                OnPropertyChanged(nameof(ContractItems));
            }
        }

        [UiAspect]
        public QuotaAvailabilityViewModel Availability
        {
            get
            {
                // Built only for a saved quota whose blocks data has arrived.
                if (_availability == null && !Model.IsNew && _blocksModel != null)
                {
                    _availability = new QuotaAvailabilityViewModel(Context, Model, GetReleaseBlocksAction());
                    _availability.UpdateModel(_blocksModel);
                }
                else
                {
                    // Any other read calls Update, which sends the availability request only on
                    // its first run for a saved quota. When the reply arrives,
                    // OnBlocksAvailabilityLoaded sets Availability to null, so the next read
                    // builds the view model.
                    Update();
                }

                return _availability;
            }
            set
            {
                _availability = value;
                OnPropertyChanged(nameof(Availability));
            }
        }

        public NamedCommand CmdEditItem
        {
            get
            {
                // Built on first read. It takes the item view model to edit as its parameter and
                // needs the Quota_EditContract permission.
                return _cmdEditItem ?? (_cmdEditItem =
                           new NamedCommand("CmdEdit".Loc(), new DelegateCommand<QuotaItemViewModel>(CmdEditItemExecute))
                               .WithIcon("\uF040", true)
                               .WithExecutePermissions(TorvitroPermission.Quota_EditContract));
            }
        }

        private NamedCommand _cmdCloneItems;

        public NamedCommand CmdCloneItems
        {
            get
            {
                // Its can-execute rules are in CmdCloneCanExecute.
                return _cmdCloneItems ?? (_cmdCloneItems =
                           new NamedCommand("Create copy".Loc(), new DelegateCommand(CmdCloneExecute, CmdCloneCanExecute))
                               .WithIcon("\uF0C5", false));
            }
        }

        public NamedCommand CmdDeleteSelected
        {
            get
            {
                // Deletes every selected contract item. It is enabled only while at least one item
                // is selected and needs the Quota_EditContract permission.
                return _cmdDeleteSelected ?? (_cmdDeleteSelected =
                           new NamedCommand("Delete".Loc(), new DelegateCommand(CmdDeleteSelectedExecute, CmdDeleteItemCanExecute))
                               .WithKind(CommandKind.Delete).WithIcon("\uF014", true)
                               .WithExecutePermissions(TorvitroPermission.Quota_EditContract)
                           );
            }
        }

        private NamedCommand _cmdDeleteItem;
        public NamedCommand CmdDeleteItem
        {
            get
            {
                // Deletes the single item passed as the command parameter.
                return _cmdDeleteItem ?? (_cmdDeleteItem =
                           new NamedCommand("Delete item".Loc(), new DelegateCommand<QuotaItemViewModel>(CmdDeleteItemExecute))
                               .WithIcon("\uF014", true)
                               .WithKind(CommandKind.Delete));
            }
        }

        private NamedCommand _cmdCreateBooking;
        public NamedCommand CmdCreateBooking
        {
            get
            {
                // Can execute only while the quota is active. The action is the virtual
                // CmdCreateBookingExecute, empty here.
                return _cmdCreateBooking ?? (_cmdCreateBooking =
                           new NamedCommand("Add reservation".Loc(), new DelegateCommand(CmdCreateBookingExecute, () => Model.IsActive))
                               .WithIcon("\uF067", false)
                               .WithKind(CommandKind.Create));
            }
        }

        protected virtual void CmdCreateBookingExecute()
        {
        }

        public DateRange ItemsDateRange
        {
            get
            {
                // Spans the earliest item start to the latest item end, and falls back to the
                // quota's own range when there are no items. Example: items over days 1–5 and 3–9
                // give days 1–9.
                var range = Model.Range;
                if (Model.QuotaItems != null && Model.QuotaItems.Any())
                {
                    range = new DateRange(
                        Model.QuotaItems.Min(bi => bi.Range.DateTimeFrom),
                        Model.QuotaItems.Max(bi => bi.Range.DateTimeTo));
                }

                return range;
            }
        }

        private void SelectedQuotaItemOnCollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The command lists are rebuilt on next read. Can-execute state is refreshed
            // separately through RaiseCommandsChanged.
            MainCommands = null;
            ContractCommands = null;

        }

        /// <summary>
        /// Enabled only when at least one contract item is selected.
        /// </summary>
        protected virtual bool CmdDeleteItemCanExecute()
        {
            return SelectedQuotaItems != null && SelectedQuotaItems.Any();
        }

        /// <summary>
        /// True when any item's rate currency differs from its price currency. False when the model
        /// has no item list.
        /// </summary>
        public bool HasCurrencyContracts =>
            Model.QuotaItems?.Any(q => q.RatePriceCurrencyId != q.PriceCurrencyId) ?? false;

        /// <summary>
        /// The contract toolbar holds add, clone and delete-selected, in that order.
        /// </summary>
        protected virtual ObservableCollection<ICommand> InitializeContractCommands()
        {
            return new ObservableCollection<ICommand>(
                new ICommand[] { ContractItems.CmdAddItem, CmdCloneItems, CmdDeleteSelected });
        }

        protected virtual ObservableCollection<ICommand> InitializeMainCommands()
        {
            return new ObservableCollection<ICommand>();
        }

        /// <summary>
        /// Each item view model gets this quota's local aggregator, which is how QuotaItemChanged
        /// hears about its edits.
        /// </summary>
        protected virtual QuotaItemViewModel BuildQuotaItemViewModel(Entities.QuotaItem quotaItem)
        {
            return new QuotaItemViewModel(quotaItem, _context, LocalEventAggregator);
        }

        #region Приватные методы - нормального запаха.

        private bool CmdAddContractItemCanExecute()
        {
            return true;
        }

        private void CmdDeleteSelectedExecute()
        {
            // All selected item entities go in one QuotaItemsDeleteRequest, together with the
            // value c supplied by the confirmable-operation helper. On success the returned quota
            // replaces the model, then OnQuotaItemDeleted runs.
            new NotifyableOperationsManager<Entities.Quota>(_context.TaskManager, _context.ModalDialogService)
                .ExecuteConfirmableOperationWithNoPayload(
                    c => new Operation<Entities.Quota>(
                        "Deleting contracts".Loc(),
                        _context.BookingService.QuotaDeleteItemAsync(
                            new QuotaItemsDeleteRequest(Model, SelectedQuotaItems.Select(si => si.Model).ToArray(), c)),
                        false),
                    m =>
                    {
                        UpdateModel(m);
                        OnQuotaItemDeleted();
                    },
                    Context.ExceptionHandler);
        }

        private void CmdDeleteItemExecute(QuotaItemViewModel obj)
        {
            // Same flow as deleting the selection, but for the single item given as the command
            // parameter.
            new NotifyableOperationsManager<Entities.Quota>(_context.TaskManager, _context.ModalDialogService)
                .ExecuteConfirmableOperationWithNoPayload(
                    c => new Operation<Entities.Quota>(
                        "Deleting contracts".Loc(),
                        _context.BookingService.QuotaDeleteItemAsync(
                            new QuotaItemsDeleteRequest(Model, new[] { obj.Model }, c)),
                        false),
                    m =>
                    {
                        UpdateModel(m);
                        OnQuotaItemDeleted();
                    },
                    Context.ExceptionHandler
                    );
        }

        /// <summary>
        /// Hook for subclasses, called after a successful delete and after the model has been
        /// replaced.
        /// </summary>
        protected virtual void OnQuotaItemDeleted()
        {
            
        }

        #endregion

        #region Method: OnModelUpdated

        protected override void OnModelUpdated()
        {
            // The base runs first. A missing range is then filled with the current property date
            // through six months later, so date properties and ItemsDateRange always have a range
            // to read.
            base.OnModelUpdated();

            if (Model.Range == null)
            {
                Model.Range = new DateRange(_context.ClientContext.CurrentProperty.CurrentDate,
                                            _context.ClientContext.CurrentProperty.CurrentDate.AddMonths(6));
            }
        }

        #endregion

        #region Method: Update

        public void Update()
        {
            // New quotas have no id to ask availability for, so they are skipped.
            if (_isInitialized || Model.IsNew)
            {
                return;
            }

            if (AreBlocksVisible)
            {
                UpdateBlocksAvailability();
            }

            // The flag is set whether or not blocks were requested, so a later call does nothing
            // either way.
            _isInitialized = true;
        }

        #endregion

        #region Method: CmdAddContractItemExecute

        private void CmdAddContractItemExecute()
        {
            // Night is the default charge unit. When any active rate exists, the first one by
            // SortOrder decides the unit instead.
            var chargeUnit = StayChargeUnit.Night;
            var fr = Dictionaries.Rate.GetAllActive().OrderBy(r => r.SortOrder).FirstOrDefault();
            if (fr != null)
                chargeUnit = fr.StayChargeUnit;


            // The new stay covers the whole quota range with an undefined layout of one room. It
            // carries the parent quota id and the quota's daily rate id.
            var stayInfo = new BookingStayInfo
            {
                BookingDateRange = new BookingDateRange(Model.Range.DateTimeFrom, Model.Range.DateTimeTo, chargeUnit),
                Layout = { IsUndefined = true, RoomCount = 1 },
                QuotaId = Model.ParentId,
                DailyRateId = Model.DailyRateId
            };

            var editViewModel = BuildItemEditViewModel(stayInfo);
            editViewModel.Title = GetItemEditTitle(true);
            // The apply handler is attached only around ShowDialog and removed after it returns.
            // The dialog is bounded to the quota's range.
            editViewModel.ApplyExecute += NewItemOnApplyExecute;
            editViewModel.ShowDialog(Model.Range.DateTimeFrom, Model.Range.DateTimeTo);
            editViewModel.IsActive = false;
            editViewModel.ApplyExecute -= NewItemOnApplyExecute;
        }

        private void NewItemOnApplyExecute(object sender, EventArgs eventArgs)
        {
            // The sender is the dialog, whose model holds the stay being added.
            var newItem = (QuotaItemEditViewModel)sender;
            _context.TaskManager.Execute(
                new Operation<Entities.Quota>("Add item".Loc(),
                                              _context.BookingService.QuotaAddItemAsync(Model, newItem.Model), false),
                model =>
                {
                    OnChangeBookingItemSuccess(model, newItem);
                },
                exception =>
                {
                    // On a validation fault, the first entity the service returned is loaded back
                    // into the dialog, and returning true marks the error as handled. Other errors
                    // return false and are left to the task manager.
                    var faultEx = exception as FaultException<ValidationFault<BookingStayInfo>>;

                    if (faultEx != null)
                    {
                        newItem.UpdateModel(faultEx.Detail.Entities.First());

                        return true;
                    }
                    return false;
                }
            );
        }

        protected abstract string GetItemEditTitle(bool isNew);

        protected virtual QuotaItemEditViewModel BuildItemEditViewModel(BookingStayInfo stayInfo)
        {
            // QuotaId is the parent quota's id, matching the QuotaId placed in the stay info.
            return new QuotaItemEditViewModel(stayInfo, _context, Model.PropertyId, CompanyProfileId, PayingCompanyProfileId)
            {
                QuotaId = Model.ParentId
            };
        }

        public void OnChangeBookingItemSuccess(Entities.Quota model, QuotaItemEditViewModel dialog = null)
        {
            // Marks the view model changed, replaces the model with the quota returned by the
            // service, and closes the dialog when one is given.
            HasChanges = true;
            UpdateModel(model);
            dialog?.Close();
        }

        #endregion

        #region Method: CmdEditItemExecute

        private void CmdEditItemExecute(QuotaItemViewModel selectedItem)
        {
            // The stay info is built from the selected item. Its daily rate id is taken from the
            // current DailyRate view model.
            var stayInfo = BookingStayInfoMixin.BuildStayInfo(selectedItem.Model);
            stayInfo.DailyRateId = DailyRate?.Model?.Id;

            var editViewModel = BuildItemEditViewModel(stayInfo);
            stayInfo.BookingDateRange.StayChargeUnit = selectedItem.StayChargeUnit;
            editViewModel.Title = GetItemEditTitle(false);

            // The lambda captures the selected item so the update can name which existing entity
            // it replaces.
            editViewModel.ApplyExecute += (sender, args) => EditItemOnApplyExecute((QuotaItemEditViewModel)sender, selectedItem);

            editViewModel.ShowDialog(Model.Range.DateTimeFrom, Model.Range.DateTimeTo);
            editViewModel.IsActive = false;
        }

        private void EditItemOnApplyExecute(QuotaItemEditViewModel item, QuotaItemViewModel selectedItem)
        {
            // Sends the original item entity with the edited stay. Results are handled the same
            // way as adding: success replaces the whole model, and a validation fault reloads the
            // dialog.
            _context.TaskManager.Execute(
                new Operation<Entities.Quota>("Change item".Loc(),
                                              _context.BookingService.QuotaUpdateItemAsync(Model, selectedItem.Model, item.Model), false),
                model =>
                {
                    OnChangeBookingItemSuccess(model, item);
                },
                exception =>
                {
                    var faultEx = exception as FaultException<ValidationFault<BookingStayInfo>>;

                    if (faultEx != null)
                    {
                        item.UpdateModel(faultEx.Detail.Entities.First());

                        return true;
                    }
                    return false;
                }
            );
        }

        #endregion


        #region Method: ContractChanges

        /// <summary>
        /// Reached through the local aggregator when an item view model publishes a change.
        /// Entities not found in ContractItems by Equals are ignored.
        /// </summary>
        private void QuotaItemChanged(QuotaItem obj)
        {
            var srcItem = ContractItems.FirstOrDefault(i => Equals(i.Model, obj));
            if (srcItem != null)
            {
                var stayInfo = BookingStayInfoMixin.BuildStayInfo(obj);
                _context.TaskManager.Execute(
                    new Operation<Entities.Quota>(
                        "Change item".Loc(),
                        _context.BookingService.QuotaUpdateItemAsync(Model, obj, stayInfo), false),
                    (model) =>
                    {
                        // Only the changed item is taken from the returned quota; the rest of the
                        // model is not replaced. It is matched to the original entity with Equals.
                        var newContractItem =
                        model.QuotaItems.FirstOrDefault(
                            itm => ((object)itm).Equals(obj));
                        if (newContractItem != null)
                        {
                            // The entity is swapped at the same index so item order holds. Its
                            // Quota back-reference is pointed at the current model before
                            // insertion.
                            var indexOf = Model.QuotaItems.IndexOf(obj);
                            if (indexOf >= 0)
                            {
                                newContractItem.Quota = Model;
                                Model.QuotaItems.RemoveAt(indexOf);
                                Model.QuotaItems.Insert(indexOf, newContractItem);
                            }
                            // The item view model is refreshed even when the entity was not found
                            // in Model.QuotaItems.
                            srcItem.UpdateModel(newContractItem);
                        }
                    },
                    exception =>
                    {
                        // Unlike the dialog paths, a validation fault here is shown only as a
                        // warning notification.
                        var faultEx = exception as FaultException<ValidationFault<BookingStayInfo>>;
                        if (faultEx != null)
                        {
                            Context.NotificationsManager.Show(NotificationLevel.Warning, faultEx.Detail.Title,
                                                              faultEx.Detail.Message);
                            return true;
                        }
                        return false;
                    }
                );
            }
        }

        #endregion


        public void UpdateDefaultRate(long? rateId, long? dailyRateId)
        {
            // Daily prices are visible exactly when a rate is given.
            AreDailyPricesVisible = rateId.HasValue;

            if (rateId == null)
            {
                // With no rate, an unsaved daily rate is dropped entirely. A saved one stays
                // attached but is marked deleted with its records cleared, and the quota's
                // DailyRateId is cleared.
                if (DailyRate?.Model.IsNew ?? false) DailyRate = null;
                DailyRate?.Model.MarkDeleted(true);
                DailyRate?.ClearRateRecords();
                Model.DailyRateId = null;

                return;
            }

            if (DailyRate == null)
            {
                // When no daily rate exists, one is created for this quota and rate. Its id is
                // dailyRateId, or 0 when that is null.
                DailyRate = new DailyRateViewModel(
                    new DailyRate()
                    {
                        Id = dailyRateId.GetValueOrDefault(),
                        QuotaId = Id,
                        RateId = rateId
                    }, _context, DateRange.Model);
            }

            // Switching to a different rate, or relinking after the id was cleared, resets the
            // daily rate. Example: going from rate 5 to rate 7 clears all records and unmarks
            // deletion.
            if (DailyRate != null && (DailyRate.Model.RateId != rateId || Model.DailyRateId == null))
            {
                DailyRate.Rate = null;
                DailyRate.Model.RateId = rateId;
                DailyRate.Model.MarkDeleted(false);
                DailyRate.ClearRateRecords();
                Model.DailyRateId = DailyRate.Model.Id;
            }
        }

        /// <summary>
        /// Callers invoke this to refresh the enabled state of delete-selected, clone and edit;
        /// selection changes alone do not do it here.
        /// </summary>
        public void RaiseCommandsChanged()
        {
            CmdDeleteSelected.RaiseCanExecuteChanged();
            CmdCloneItems.RaiseCanExecuteChanged();
            CmdEditItem.RaiseCanExecuteChanged();
        }

        private void UpdateBlocksAvailability()
        {
            if (Model != null)
            {
                // Widens the items' span by three days on each side. Example: items over days
                // 10–20 give a request for days 7–23, limited to this quota on its property.
                var itemsDateRange = ItemsDateRange.ExtendToBothSides(TimeSpan.FromDays(3));
                var request = new AvailabilityForRoomTypeRequest(Model.PropertyId, itemsDateRange)
                {
                    QuotaId = Model.Id
                };

                _context.TaskManager.Execute(
                    new Operation<AvailabilityModel>("Load blocks".Loc(),
                                                     _context.AvailabilityService.GetAvailabilityForRoomTypesAsync(
                                                         request), false),
                    OnBlocksAvailabilityLoaded);
            }
        }

        private void OnBlocksAvailabilityLoaded(AvailabilityModel obj)
        {
            _blocksModel = obj;
            // Storing the data and then clearing Availability raises a change, so the next read of
            // Availability builds the view model from the new data.
            Availability = null;
        }

        private bool CmdCloneCanExecute()
        {
            // Every selected item must start on or after the property's current date. An empty
            // selection passes All but fails Any, so it gives false.
            return SelectedQuotaItems != null
                && SelectedQuotaItems.All(si => si.DateRange.DateTimeFrom >= Context.CurrentProperty.CurrentDate)
                && SelectedQuotaItems.Any();
        }

        private void CmdCloneExecute()
        {
            // Iterates over a copy because the loop changes SelectedQuotaItems. Each change also
            // resets the command lists.
            foreach (var selectedItem in SelectedQuotaItems.ToList())
            {
                // Each clone is added to ContractItems locally, with no service call here. It then
                // takes the original's place in the selection, so the clones end up selected.
                var clone = (QuotaItem)selectedItem.Model.Clone();

                var newVm = ContractItems.AddNewItem(-1, clone);

                SelectedQuotaItems.Remove(selectedItem);
                SelectedQuotaItems.Add(newVm);
            }
        }
    }
}
