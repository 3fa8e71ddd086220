/*
 * Abstract base view model for a property availability screen. It loads an AvailabilityModel
 * through the async availability service for the current property and the selected date range.
 * From that model it lazily builds a main availability matrix. When a cell in that matrix is
 * selected and the interval is coarser than an hour, it also builds a detailed matrix one interval
 * finer. Cached children are discarded by setting them to null: a resource selection or stay
 * charge unit change clears Availability, which in turn clears DetailedAvailability. Date range
 * edits, interval changes, Refresh and a current-property change call ReloadModel instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Prism;
using Prism.Commands;
using Prism.Events;

using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.BookingModule.Availability.Diagnostics;
using Torvitro.HMS.Desktop.BookingModule.GuestRoomStatus;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;

using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;

using Quirco.Common.Infrastructure.Operations;

using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    /// <summary>
    /// T is a resource wrapper whose Model exposes a long Id; subclasses decide which resources
    /// appear by implementing GetResources.
    /// </summary>
    public abstract class PropertyAvailabilityViewModel<T> : CardViewModel<AvailabilityModel>
        where T : IHasModel<Entity<long>>
    {
        /// <summary>
        /// A private aggregator instance, separate from context.EventAggregator, which is handed
        /// only to the BookingDateRangeViewModel built in DateRange.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = new EventAggregator();
        protected readonly IAvailabilityServiceAsync AvailabilityService;
        private readonly IModuleNavigationManager _navigationManager;
        protected readonly ViewModelContext Context;
        /// <summary>
        /// Selected resource ids, shared by reference with the IdCollection in Resources; an empty
        /// list means no filter, so the matrix shows every resource.
        /// </summary>
        private List<long> _resourcesIds = new List<long>();
        private AvailabilityMatrixViewModel _availability;
        private AvailabilityMatrixViewModel _hourlyAvailability;
        private NamedCommand _cmdRefresh;
        private DateRange _defaultDateRange;
        private BookingDateRangeViewModel _dateRange;
        private IdCollection<long, T> _resources;
        private List<T> _allResources;
        private DateInterval _interval;
        private StayChargeUnit _stayChargeUnit;
        private NamedCommand _cmdDiagnostics;
        private NamedCommand _cmdDiagnosticsHour;

        public PropertyAvailabilityViewModel(IModuleNavigationManager navigationManager, ViewModelContext context, IAvailabilityServiceAsync availabilityService)
            : base(context.TaskManager, context.ModalDialogService, validateModel: true)
        {
            _navigationManager = navigationManager;
            Context = context;

            // The screen starts at Day granularity; SetInterval only stores the value and raises
            // the notification, without reloading.
            SetInterval(DateInterval.Day);
            AvailabilityService = availabilityService;

            // Counts guest-category rates that are active, not negotiated and not deleted, once
            // for Night units and once for Day units, to choose the default stay charge unit.
            var guestNightRatesCount =
                context.Dictionaries.Rate.Count(
                    r =>
                        r.IsActive && !r.IsNegotiated && !r.DeletedDate.HasValue &&
                        r.Category.Code == RateCategory.Guest &&
                        r.StayChargeUnit == StayChargeUnit.Night);
            var guestDayRatesCount =
                context.Dictionaries.Rate.Count(
                    r =>
                        r.IsActive && !r.IsNegotiated && !r.DeletedDate.HasValue &&
                        r.Category.Code == RateCategory.Guest &&
                        r.StayChargeUnit == StayChargeUnit.Day);

            // Ties go to Night: for example 3 night rates and 3 day rates, or none of either, give
            // Night; 2 night rates and 5 day rates give Day.
            _stayChargeUnit = guestNightRatesCount >= guestDayRatesCount ? StayChargeUnit.Night : StayChargeUnit.Day;

            // The default range spans one month from the property's current date, for example the
            // 10th to the 10th of the next month.
            _defaultDateRange = new DateRange(Context.CurrentProperty.CurrentDate, Context.CurrentProperty.CurrentDate.AddMonths(1));

            // Listens on the shared application aggregator, not the private _eventAggregator, so
            // switching property elsewhere reaches this screen.
            context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);
        }

        public IdCollection<long, T> Resources
        {
            get
            {
                // Built on first access; GetResources is snapshotted into _allResources, and id
                // lookups resolve against that snapshot.
                if (_resources == null)
                {
                    _allResources = GetResources().ToList();
                    _resources = new IdCollection<long, T>
                        (
                        _allResources,
                        _resourcesIds,
                        (resource) => resource.Model.Id,
                        (id) => _allResources.FirstOrDefault(r => r.Model.Id == id)
                        );
                    // Changing the selection drops the cached matrix so the next Availability read
                    // rebuilds it with the new _resourcesIds.
                    _resources.SelectionChanged += OnResourceChanged;
                }
                return _resources;
            }
        }

        private void OnResourceChanged(object sender, EventArgs e)
        {
            Availability = null;
        }

        public DateRange DefaultDateRange
        {
            get { return _defaultDateRange; }
            set
            {
                _defaultDateRange = value;
                // Clearing DateRange makes its getter build a fresh BookingDateRangeViewModel from
                // the new default on next access.
                DateRange = null;
                OnPropertyChanged();
            }
        }

        protected void SetInterval(DateInterval interval)
        {
            _interval = interval;
            OnPropertyChanged(() => Interval);
        }

        public override NamedCommand CmdCancel { get { return null; } }

        public IEnumerable<KeyValuePair<DateInterval, string>> Intervals { get; } =
        new[]
        {
            new KeyValuePair<DateInterval, string>(DateInterval.Hour, Loc("Hour")),
            new KeyValuePair<DateInterval, string>(DateInterval.Day, Loc("Day")),
            new KeyValuePair<DateInterval, string>(DateInterval.Week, Loc("Week")),
            new KeyValuePair<DateInterval, string>(DateInterval.Month, Loc("Month")),

        };

        [UiAspect]
        public KeyValuePair<DateInterval, string> Interval
        {
            // Maps the stored enum back to its localized pair from Intervals.
            get { return Intervals.First(i => i.Key == _interval); }
            set
            {
                _interval = value.Key;
                // Hourly view is capped at five days: a range of the 1st to the 20th becomes the
                // 1st to the 6th before reloading.
                if (_interval == DateInterval.Hour && DateRange.Model.Span > TimeSpan.FromDays(5))
                {
                    DateRange.DateTo = DateRange.DateFrom.AddDays(5);
                }
                OnPropertyChanged();
                ReloadModel(refresh: true);
            }
        }

        public StayChargeUnit[] StayChargeUnits { get; } = new[] { StayChargeUnit.Night, StayChargeUnit.Day };

        public StayChargeUnit StayChargeUnit
        {
            get { return _stayChargeUnit; }
            set
            {
                _stayChargeUnit = value;
                OnPropertyChanged();
                // Only the matrix is rebuilt, because SplitTime depends on this unit; the loaded
                // model is kept.
                Availability = null;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public AvailabilityMatrixViewModel Availability
        {
            get
            {
                // Requires a loaded Model; the diagnostics command is added only for principals
                // granted the availability diagnostics permission, then subclasses may append
                // their own commands.
                if (_availability == null && Model != null)
                {
                    _availability = GetAvailabilityMatrixViewModel(Model, DateRange.Model, _interval, _resourcesIds.ToArray());
                    _availability.SelectedCellChanged += AvailabilityOnSelectedCellChanged;
                    if (Context.SecurityContext.CurrentPrincipal.CheckPermission(TorvitroPermission.Administration_AvailabilityDiagnosics).IsGranted())
                    {
                        _availability.ContextCommands.Add(CmdDiagnostics);
                    }
                    InitializeAvailabilityContextCommands(_availability.ContextCommands);
                }
                return _availability;
            }
            set
            {
                // Detaches the old matrix's handler so a discarded matrix no longer clears the
                // detail view; setting null also clears DetailedAvailability.
                if (_availability != null)
                {
                    _availability.SelectedCellChanged -= AvailabilityOnSelectedCellChanged;
                }
                _availability = value;

                OnPropertyChanged();
                DetailedAvailability = null;
            }
        }

        protected virtual void InitializeAvailabilityContextCommands(System.Collections.ObjectModel.ObservableCollection<NamedCommand> contextCommands) { }

        public virtual string ResourceName
        {
            get
            {
                return Loc("Room type");
            }
        }

        /// <summary>
        /// For Day charging the matrix splits at check-in time, for Night charging at check-out
        /// time.
        /// </summary>
        public virtual TimeSpan? SplitTime => StayChargeUnit == StayChargeUnit.Day
            ? Context.CurrentProperty.Model.GetCheckinTime(StayChargeUnit)
            : Context.CurrentProperty.Model.GetCheckoutTime(StayChargeUnit);

        protected virtual AvailabilityMatrixViewModel GetAvailabilityMatrixViewModel(AvailabilityModel model, DateRange dateRange, DateInterval interval, long[] filterResourceIds)
        {
            // An empty filter falls back to all resources, calling GetResources again rather than
            // using the Resources snapshot.
            long[] resourceIds =
                filterResourceIds.Any() ? filterResourceIds
                : GetResources().Select(x => x.Model.Id).ToArray();
            var availabilityMatrixModel = new DiscreteAvailabilityModel(
                    model,
                    dateRange,
                    interval,
                    splitTime: SplitTime,
                    resourceIds: resourceIds,
                    optimistic: Optimistic
                    );
            var availability = new AvailabilityMatrixViewModel(ResourceName, Context, availabilityMatrixModel, null, 1, QuotaMode, null);
            // A subclass that implements IAvailabilityRowFactory supplies the matrix rows itself.
            var rowFactory = this as IAvailabilityRowFactory;
            if (rowFactory != null)
            {
                availability.RowFactory = rowFactory;
            }

            return availability;
        }

        public virtual bool Optimistic => false;

        public virtual bool QuotaMode => false;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual AvailabilityMatrixViewModel DetailedAvailability
        {
            get
            {
                // The detail matrix exists only when a model is loaded, a main cell is selected
                // and the interval is not already Hour; it covers just that cell's resource and
                // date range.
                if (_hourlyAvailability == null && Model != null && _availability?.CurrentCell != null && _interval != DateInterval.Hour)
                {
                    _hourlyAvailability = GetAvailabilityMatrixViewModel(Model, _availability.CurrentCell.DateRange, DowngradeInterval(_interval),
                        new[] { _availability.CurrentCell.ResourceId });
                    _hourlyAvailability.Title = $"{Loc("Detailed availability for")} {_availability.CurrentCell.DateRange}";
                    if (Context.SecurityContext.CurrentPrincipal.CheckPermission(TorvitroPermission.Administration_AvailabilityDiagnosics).IsGranted())
                    {
                        _hourlyAvailability.ContextCommands.Add(CmdDiagnosticsHour);
                    }

                }
                return _hourlyAvailability;
            }
            set
            {
                _hourlyAvailability = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Day drills down to Hour; Week, Month and any other interval drill down to Day.
        /// </summary>
        private DateInterval DowngradeInterval(DateInterval interval)
        {
            if (interval == DateInterval.Day)
            {
                return DateInterval.Hour;
            }
            else
            {
                return DateInterval.Day;
            }
        }

        /// <summary>
        /// A new cell selection invalidates the detail matrix so it is rebuilt for the new cell.
        /// </summary>
        private void AvailabilityOnSelectedCellChanged(object sender, EventArgs eventArgs)
        {
            DetailedAvailability = null;
        }

        [UiAspect]
        public BookingDateRangeViewModel DateRange
        {
            get
            {
                if (_dateRange == null)
                {
                    // The range view model is built with the Night unit whatever StayChargeUnit
                    // holds, and its DateChanged triggers a reload.
                    _dateRange = new BookingDateRangeViewModel(_eventAggregator, new BookingDateRange(_defaultDateRange, StayChargeUnit.Night), Context.CurrentProperty, Context.Dictionaries.ApplicableStayChargeUnits);
                    _dateRange.DateChanged += DateRangeOnDateChanged;
                }
                return _dateRange;
            }
            set
            {
                // Unsubscribes before replacing so a discarded range view model cannot trigger
                // reloads.
                if (_dateRange != null)
                {
                    _dateRange.DateChanged -= DateRangeOnDateChanged;
                }
                _dateRange = value;
                OnPropertyChanged();
            }
        }

        public override string DisplayName => Loc("Guest room availability");

        #region Commands

        /// <summary>
        /// Two separate commands exist because each one reads the current cell of a different
        /// matrix: the main one or the detailed one.
        /// </summary>
        public NamedCommand CmdDiagnostics => _cmdDiagnostics ?? (_cmdDiagnostics =
                                          new NamedCommand(Loc("Find availability"), new DelegateCommand(CmdDiagnosisExecute)));
        public NamedCommand CmdDiagnosticsHour => _cmdDiagnosticsHour ?? (_cmdDiagnosticsHour =
                                         new NamedCommand(Loc("Find availability"), new DelegateCommand(CmdDiagnosisHourExecute)));

        private void CmdDiagnosisExecute()
        {
            // Does nothing when no cell is selected; otherwise opens diagnostics for the selected
            // cell's date range and resource through the navigation manager.
            if (this.Availability?.CurrentCell != null)
            {
                var command = new OpenDiagnosticsCommand(_navigationManager,
                    new DiagnosticsViewModel(Context, AvailabilityService, Availability.CurrentCell.DateRange,
                        Availability.CurrentCell.ResourceId));
                command.Execute();
            }
        }

        private void CmdDiagnosisHourExecute()
        {
            // Same as CmdDiagnosisExecute, but for the cell selected in the detailed matrix.
            if (DetailedAvailability?.CurrentCell != null)
            {
                var command = new OpenDiagnosticsCommand(_navigationManager,
                    new DiagnosticsViewModel(Context, AvailabilityService, DetailedAvailability.CurrentCell.DateRange,
                        DetailedAvailability.CurrentCell.ResourceId));
                command.Execute();
            }
        }

        public NamedCommand CmdRefresh => _cmdRefresh ?? (_cmdRefresh =
                                              new NamedCommand(Loc("Refresh"), new DelegateCommand(CmdRefreshExecute)).WithKind(CommandKind.SecondaryCommand).WithIcon((int)GuestRoomStatusIcon.Refresh));

        #endregion

        /// <summary>
        /// Any edit of the date range reloads the model from the service.
        /// </summary>
        private void DateRangeOnDateChanged(object sender, EventArgs eventArgs)
        {
            ReloadModel(refresh: true);
        }

        private void OnCurrentPropertyChanged(long obj)
        {
            // Inactive screens ignore the property switch rather than loading data nobody is
            // viewing.
            if (IsActive)
            {
                ReloadModel(refresh: true);
            }
        }

        protected override Operation<AvailabilityModel> GetLoadOperation()
        {
            // The request is built first so subclasses can change its content by overriding
            // BuildAvailabilityRequest; the service task is wrapped with a localized progress
            // caption.
            var request = BuildAvailabilityRequest();
            return new Operation<AvailabilityModel>
                (Loc("Loading availability matrix"), AvailabilityService.GetAvailabilityForRoomTypesAsync(request));
        }

        protected virtual AvailabilityForRoomTypeRequest BuildAvailabilityRequest()
        {
            var dr = DateRange.Model.ToDateRange();
            // For daily granularity the end is pushed out by one day so the last day is requested
            // in full: the 1st to the 10th becomes the 1st to the 11th.
            if (Interval.Key == DateInterval.Day)
                dr = new DateRange(DateRange.Model.DateTimeFrom, DateRange.Model.DateTimeTo.AddDays(1));
            return new AvailabilityForRoomTypeRequest(
                Context.CurrentProperty.Id,
                dr
                );
        }

        /// <summary>
        /// No main commands are added for this screen.
        /// </summary>
        protected override void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
        {
        }

        /// <summary>
        /// No secondary commands are added here.
        /// </summary>
        protected override void InitializeSecondaryCommands(ObservableCollection<ICommand> commands)
        {
        }

        private void CmdRefreshExecute()
        {
            ReloadModel(refresh: true);
        }

        /// <summary>
        /// May be called several times: once when Resources is first read, and again each time a
        /// matrix is built with an empty filter.
        /// </summary>
        protected abstract IEnumerable<T> GetResources();

        /// <summary>
        /// Base screens do not offer room type category filtering; subclasses override this to
        /// enable it.
        /// </summary>
        public virtual bool CanFilterRoomTypeCategories => false;
    }
}
