/*
 * Lets a user view and edit property calendar entries that assign a season code or a day type to a
 * date range, shown either as a list or as a six-week month grid. Loaded or newly added entries
 * feed RebuildCalendar, which fills Days with 42 DayWrapper cells and gives each cell the day type
 * and season of the newest matching entry whose code is active. Grid selection flows from each
 * cell's IsSelectedChangedEvent into SelectedDays, which in turn enables the apply and clear
 * commands. The two add dialogs set StartDate, EndDate and a chosen code, then create entries
 * through AddNewPropertyCalendarViewModel and rebuild the grid; saving sends GetChangedModels to
 * the revenue service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Prism.Commands;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.BL.Contracts.Async;
using Quirco.Common.Mvvm.Commands;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.BL.Contracts.Security;
using System.Windows.Input;
using Quirco.SimpleLocalizer;
using Quirco.Common.Infrastructure.Operations;
using System.Threading;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.Security;

namespace Torvitro.HMS.Desktop.AdministrationModule.Calendar
{
    /// <summary>
    /// The class enumerates its own entry view models, so LINQ calls on this (Min, Max,
    /// OrderByDescending) run over the loaded and added entries.
    /// </summary>
    public class PropertyCalendarListViewModel :
        SearchableListViewModelCollection<PropertyCalendarViewModel, PropertyCalendar, PropertyCalendarFilterViewModel>
        , IProcessListPerElement
    {
        public IClientContext ClientContext { get; }
        /// <summary>
        /// Hides the base MainCommands with the base Commands collection, whose content
        /// InitializeCommands trims.
        /// </summary>
        public new ObservableCollection<ICommand> MainCommands => Commands;

        private ObservableCollection<DayWrapper> _days;

        /// <summary>
        /// Built lazily: _days is assigned before RebuildCalendar runs, so the nested reads of Days
        /// inside the rebuild get the new empty collection instead of recursing into this getter
        /// again.
        /// </summary>
        public ObservableCollection<DayWrapper> Days
        {
            get
            {
                if (_days == null)
                {
                    _days = new ObservableCollection<DayWrapper>();
                    RebuildCalendar();
                }
                return _days;
            }
        }

        private ObservableCollection<DayWrapper> _selectedDays;

        /// <summary>
        /// The change handler is attached once, when the collection is created, so every add,
        /// remove or clear re-evaluates CanExecute for the apply and clear commands.
        /// </summary>
        public ObservableCollection<DayWrapper> SelectedDays
        {
            get
            {
                if (_selectedDays == null)
                {
                    _selectedDays = new ObservableCollection<DayWrapper>();
                    _selectedDays.CollectionChanged += _selectedDays_CollectionChanged;
                }
                return _selectedDays;
            }
        }

        private Dictionary<int, string> _daysOfWeek;

        /// <summary>
        /// Keys follow DayOfWeek numbering (0 is Sunday) and names come from the current culture;
        /// Monday through Saturday are added first and Sunday last.
        /// </summary>
        public Dictionary<int, string> DaysOfWeek
        {
            get
            {
                if (_daysOfWeek == null)
                {
                    _daysOfWeek = new Dictionary<int, string>();
                    for (int i = 1; i < 7; i++)
                        _daysOfWeek.Add(i, CultureInfo.CurrentCulture.DateTimeFormat.DayNames[i]);
                    _daysOfWeek.Add(0, CultureInfo.CurrentCulture.DateTimeFormat.DayNames[0]);
                }
                return _daysOfWeek;
            }
        }

        private ObservableCollection<KeyValuePair<int, string>> _selectedDaysOfWeek;

        /// <summary>
        /// Holds entries picked from DaysOfWeek; CmdRealAddDayTypesExecute reads only their keys,
        /// treating them as DayOfWeek numbers.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> SelectedDaysOfWeek => _selectedDaysOfWeek ?? (_selectedDaysOfWeek = new ObservableCollection<KeyValuePair<int, string>>());


        private Dictionary<bool, string> _filterVariants;
        public Dictionary<bool, string> FilterVariants => _filterVariants ?? (_filterVariants = new Dictionary<bool, string>{
            { true, "DayType"}, {false, "Season"}
        });

        private bool _isCalendarView = true;

        /// <summary>
        /// The setter has no equality check and rebuilds the grid first, so any assignment, even of
        /// the current value, clears SelectedDays.
        /// </summary>
        public bool IsCalendarView
        {
            get { return _isCalendarView; }
            set
            {
                RebuildCalendar();
                _isCalendarView = value;
                OnPropertyChanged("IsCalendarView");
            }
        }

        private List<KeyValuePair<bool, string>> _propertyCalendarViewTypes;

        /// <summary>
        /// Pairs the two IsCalendarView values with localized labels for a view switcher.
        /// </summary>
        public List<KeyValuePair<bool, string>> PropertyCalendarViewTypes => _propertyCalendarViewTypes ?? (_propertyCalendarViewTypes = new List<KeyValuePair<bool, string>>{
            new KeyValuePair<bool, string>(true, "ViewCalendar".Loc()),
            new KeyValuePair<bool, string>(false, "List".Loc()),
        });

        private bool _cmdAddSeasonsOpened;

        /// <summary>
        /// Open state of the season dialog; CmdAddSeasonsExecute sets it and both confirm commands
        /// clear it.
        /// </summary>
        public bool CmdAddSeasonsOpened
        {
            get { return _cmdAddSeasonsOpened; }
            set
            {
                if (_cmdAddSeasonsOpened == value)
                    return;
                _cmdAddSeasonsOpened = value;
                OnPropertyChanged("CmdAddSeasonsOpened");
            }
        }

        private bool _cmdAddDayTypesOpened;

        /// <summary>
        /// Open state of the day-type dialog, set by CmdAddDayTypesExecute and cleared by both
        /// confirm commands.
        /// </summary>
        public bool CmdAddDayTypesOpened
        {
            get { return _cmdAddDayTypesOpened; }
            set
            {
                if (_cmdAddDayTypesOpened == value)
                    return;
                _cmdAddDayTypesOpened = value;
                OnPropertyChanged("CmdAddDayTypesOpened");
            }
        }

        private NamedCommand _cmdRealAddSeasons;

        /// <summary>
        /// Confirms the season dialog; CmdAddSeasons is the one that opens it.
        /// </summary>
        public NamedCommand CmdRealAddSeasons => _cmdRealAddSeasons ?? (_cmdRealAddSeasons = new NamedCommand(
            "Add new".Loc(),
            new DelegateCommand(CmdRealAddSeasonsExecute)));

        private NamedCommand _cmdRealAddDayTypes;

        /// <summary>
        /// Confirms the day-type dialog; CmdAddDayTypes opens it.
        /// </summary>
        public NamedCommand CmdRealAddDayTypes => _cmdRealAddDayTypes ?? (_cmdRealAddDayTypes = new NamedCommand(
            "Add new".Loc(),
            new DelegateCommand(CmdRealAddDayTypesExecute)));

        private NamedCommand _cmdAddSeasons;

        public NamedCommand CmdAddSeasons => _cmdAddSeasons ?? (_cmdAddSeasons = new NamedCommand(
            "Set season".Loc(),
            new DelegateCommand(CmdAddSeasonsExecute)));

        private NamedCommand _cmdAddDayTypes;

        public NamedCommand CmdAddDayTypes => _cmdAddDayTypes ?? (_cmdAddDayTypes = new NamedCommand(
            "Set day type".Loc(),
            new DelegateCommand(CmdAddDayTypesExecute)));

        private NamedCommand _cmdApplyDayType;

        /// <summary>
        /// Enabled only while SelectedDays has at least one cell; _selectedDays_CollectionChanged
        /// refreshes this.
        /// </summary>
        public NamedCommand CmdApplyDayType => _cmdApplyDayType ?? (_cmdApplyDayType = new NamedCommand(
            "Apply".Loc(),
            new DelegateCommand(CmdApplyDayTypeExecute, CmdApplyDayTypeCanExecute)));
        
        private NamedCommand _cmdPrevMonth;

        public NamedCommand CmdPrevMonth => _cmdPrevMonth ?? (_cmdPrevMonth = new NamedCommand(
            "Previous month".Loc(), new DelegateCommand(CmdPrevMonthExecute)).WithIcon("\uf060"));

        private NamedCommand _cmdNextMonth;

        public NamedCommand CmdNextMonth => _cmdNextMonth ?? (_cmdNextMonth = new NamedCommand(
            "Next month".Loc(), new DelegateCommand(CmdNextMonthExecute)).WithIcon("\uf061"));

        private NamedCommand _cmdClearSelection;

        /// <summary>
        /// Shares the apply command's CanExecute, so clearing is offered only while something is
        /// selected.
        /// </summary>
        public NamedCommand CmdClearSelection => _cmdClearSelection ?? (_cmdClearSelection = new NamedCommand(
            "Clear selection".Loc(), new DelegateCommand(CmdClearSelectionExecute, CmdApplyDayTypeCanExecute))
            .WithIcon("\uF00D"));

        /// <summary>
        /// Unsets every grid cell, then empties SelectedDays directly so the selection ends up
        /// empty whatever the cells report.
        /// </summary>
        void CmdClearSelectionExecute()
        {
            foreach (var day in Days)
                day.IsSelected = false;
            SelectedDays.Clear();
        }

        private DateTime _currentDate;

        /// <summary>
        /// Chooses the month shown in the grid; any real change rebuilds the grid and drops the
        /// current selection.
        /// </summary>
        public DateTime CurrentDate
        {
            get { return _currentDate; }
            set
            {
                if (_currentDate == value)
                    return;
                _currentDate = value;
                RebuildCalendar();
                OnPropertyChanged("CurrentDate");
            }
        }

        private DateTime _startDate;

        /// <summary>
        /// Keeps the dialog range ordered: with EndDate on the 10th, setting StartDate to the 12th
        /// moves EndDate to the 13th, and the EndDate setter then sees no conflict, so the two
        /// setters do not bounce.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate == value)
                    return;
                _startDate = value;
                if (_startDate > _endDate)
                    EndDate = _startDate.AddDays(1);
                OnPropertyChanged("StartDate");
            }
        }

        private DateTime _endDate;

        /// <summary>
        /// Mirror of StartDate: with StartDate on the 10th, setting EndDate to the 5th moves
        /// StartDate to the 4th.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate == value)
                    return;
                _endDate = value;
                if (_endDate < _startDate)
                    StartDate = _endDate.AddDays(-1);
                OnPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Season code chosen in the season dialog; reset to null each time the dialog opens.
        /// </summary>
        private SeasonCodeViewModel _selectedSeasonCode;

        public SeasonCodeViewModel SelectedSeasonCode
        {
            get { return _selectedSeasonCode; }
            set
            {
                if (_selectedSeasonCode == value)
                    return;
                _selectedSeasonCode = value;
                OnPropertyChanged("SelectedSeasonCode");
            }
        }
        private readonly ViewModelContext _context;
        private readonly IRevenueManagementServiceAsync _revenueService;

        /// <summary>
        /// The three dates are written to fields rather than through the setters, which avoids a
        /// grid rebuild and the start/end adjustment; the grid is first built lazily when Days is
        /// read.
        /// </summary>
        public PropertyCalendarListViewModel(ViewModelContext context, IClientContext clientContext, IRevenueManagementServiceAsync revenueService)
            : base(context, new PropertyCalendarFilterViewModel(context), true)
        {
            _context = context;
            ClientContext = clientContext;
            _revenueService = revenueService;

            // A change of current property resets the filter and reloads, which rebuilds the grid
            // through OnDataLoaded.
            context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged);
            _startDate = ClientContext.CurrentProperty.CurrentDate;
            _endDate = ClientContext.CurrentProperty.CurrentDate;
            _currentDate = ClientContext.CurrentProperty.CurrentDate;

            // Defaults the grid's apply type to the first dictionary day type; with an empty
            // dictionary CalendarDayType stays null and applying does nothing.
            var calendarDayType = _context.Dictionaries.DayType.FirstOrDefault();
            if (calendarDayType != null)
                CalendarDayType = calendarDayType;

            CmdRefresh.WithDefaultFlag(false);
        }

        /// <summary>
        /// When non-empty, confirming the season dialog creates one entry per room type instead of
        /// a single entry.
        /// </summary>
        ObservableCollection<RoomTypeViewModel> _selectedRoomTypes;
        public ObservableCollection<RoomTypeViewModel> SelectedRoomTypes => _selectedRoomTypes ?? (_selectedRoomTypes = new ObservableCollection<RoomTypeViewModel>());

        RoomTypeViewModel _viewedRoomType;
        /// <summary>
        /// The grid's season column shows entries for this room type plus entries with no room
        /// type; changing it rebuilds the grid.
        /// </summary>
        public RoomTypeViewModel ViewedRoomType
        {
            get { return _viewedRoomType; }
            set
            {
                if (_viewedRoomType == value)
                    return;
                _viewedRoomType = value;
                OnPropertyChanged("ViewedRoomType");
                RebuildCalendar();
            }
        }


        DayTypeViewModel _selectedDayType;
        /// <summary>
        /// Day type chosen in the day-type dialog, separate from CalendarDayType, which the grid's
        /// apply command uses.
        /// </summary>
        public DayTypeViewModel SelectedDayType
        {
            get { return _selectedDayType; }
            set
            {
                if (_selectedDayType == value)
                    return;
                _selectedDayType = value;
                OnPropertyChanged("SelectedDayType");
            }
        }

        DayTypeViewModel _calendarDayType;
        /// <summary>
        /// Day type that CmdApplyDayType writes to the selected grid cells.
        /// </summary>
        public DayTypeViewModel CalendarDayType
        {
            get { return _calendarDayType; }
            set
            {
                if (_calendarDayType == value)
                    return;
                _calendarDayType = value;
                OnPropertyChanged("CalendarDayType");
            }
        }

        private void OnCurrentPropertyChanged(long obj)
        {
            ResetFilter();
            Refresh(true);
        }

        /// <summary>
        /// Drops the generic add command; entries are created only through the season and day-type
        /// dialogs and the grid apply command.
        /// </summary>
        public override ObservableCollection<ICommand> InitializeCommands(ObservableCollection<ICommand> commands)
        {
            var result = base.InitializeCommands(commands);
            if (result.Contains(CmdAdd))
                result.Remove(CmdAdd);
            return result;
        }

        protected override void OnModelCreated(PropertyCalendar model)
        {
            base.OnModelCreated(model);

            // A new entry's range defaults to the property's current date on both ends when the
            // list is empty; otherwise it spans all entries, e.g. entries of 1–10 Mar and 5–20 Apr
            // give 1 Mar–20 Apr.
            model.Range = Count == 0
                ? new DateRange(ClientContext.CurrentProperty.CurrentDate.Date, ClientContext.CurrentProperty.CurrentDate.Date)
                : new DateRange(this.Min(a => a.StartDate), this.Max(a => a.EndDate));
        }

        protected override PropertyCalendarViewModel BuildViewModel(PropertyCalendar model)
        {
            return new PropertyCalendarViewModel(Context, model);
        }

        protected override PropertyCalendar CreateModel()
        {
            return new PropertyCalendar();
        }

        protected override Operation<List<PropertyCalendar>> GetAllTask()
        {
            // Loads entries matching the current filter model.
            return new Operation<List<PropertyCalendar>>("Load calendar".Loc(), _revenueService.GetPropertyCalendarByFilterAsync(Filter.Model));
        }

        protected override Operation<List<PropertyCalendar>> SaveTask()
        {
            return new Operation<List<PropertyCalendar>>("Calendar is saving".Loc(), _revenueService.SavePropertyCalendarAsync(this.GetChangedModels()));
        }

        /// <summary>
        /// Keeps command availability in step with the selection after every change to
        /// SelectedDays.
        /// </summary>
        private void _selectedDays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CmdApplyDayType.RaiseCanExecuteChanged();
            CmdClearSelection.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Handlers are removed before Days is cleared so discarded cells stop feeding
        /// SelectedDays. The offset turns Sunday-based DayOfWeek into Monday-based: a month
        /// starting on Wednesday gives (3+6)%7 = 2, so the grid starts two days earlier on Monday,
        /// and 42 cells (six weeks) cover any month from there.
        /// </summary>
        void RebuildCalendar()
        {
            foreach (var day in Days)
                day.IsSelectedChangedEvent -= day_IsSelectedChangedEvent;
            Days.Clear();
            SelectedDays.Clear();

            var firstDayOfMonth = new DateTime(_currentDate.Year, _currentDate.Month, 1);
            var firstDayOfWeek = ((int)firstDayOfMonth.DayOfWeek + 6) % 7;

            var start = firstDayOfMonth.AddDays(-firstDayOfWeek);

            var activeDayTypes =
                Context.Dictionaries.DayType.Where(dt => dt.Model.IsActive).Select(dt => dt.Id).ToList();

            var activeSeasonCodes =
                Context.Dictionaries.SeasonCode.Where(sc => sc.Model.IsActive).Select(sc => sc.Id).ToList();

            // Newest entries first, so where entries overlap a cell takes its codes from the
            // latest created one.
            var items = this.OrderByDescending(x => x.CreatedDate).ToList();

            // An entry covers a cell when StartDate <= date < EndDate, so EndDate is exclusive.
            // Entries whose code is inactive are skipped, and FirstOrDefault over ids yields 0
            // when no active entry matches.
            for (int i = 0; i < 42; i++)
            {
                var day = new DayWrapper(Context.Dictionaries)
                {
                    Date = start,
                    IsTargetMonth = _currentDate.Month == start.Month,
                    DayTypeId = items.Where(cr => cr.DayTypeId.HasValue && cr.StartDate <= start && cr.EndDate > start).Select(cr=>cr.DayTypeId.Value).FirstOrDefault(activeDayTypes.Contains),
                    SeasonCodeId = items.Where(cr => cr.SeasonCodeId.HasValue && cr.StartDate <= start && cr.EndDate > start && (cr.RoomTypeId == null || cr.RoomTypeId == ViewedRoomType?.Id)).Select(cr => cr.SeasonCodeId.Value).FirstOrDefault(activeSeasonCodes.Contains)
                };
                day.IsSelectedChangedEvent += day_IsSelectedChangedEvent;
                Days.Add(day);
                start = start.AddDays(1);
            }
        }

        /// <summary>
        /// Mirrors one cell's IsSelected into SelectedDays, never adding a cell twice.
        /// </summary>
        private void day_IsSelectedChangedEvent(object sender, EventArgs e)
        {
            var dayWrapper = sender as DayWrapper;
            if (dayWrapper == null)
                return;
            if (dayWrapper.IsSelected)
            {
                if (!SelectedDays.Contains(dayWrapper))
                    SelectedDays.Add(dayWrapper);
            }
            else
                if (SelectedDays.Contains(dayWrapper))
                SelectedDays.Remove(dayWrapper);
        }

        /// <summary>
        /// Without a chosen season nothing is added, but the dialogs still close and the grid is
        /// rebuilt. A null element in SelectedRoomTypes gives an entry with no room type, which the
        /// grid applies to every viewed room type.
        /// </summary>
        private void CmdRealAddSeasonsExecute()
        {
            if (SelectedSeasonCode != null)
            {
                if (SelectedRoomTypes.Any())
                {
                    foreach (var rt in SelectedRoomTypes)
                    {
                        var item = AddNewPropertyCalendarViewModel();
                        item.SeasonCodeId = SelectedSeasonCode.Id;
                        item.StartDate = StartDate;
                        item.EndDate = EndDate;
                        item.RoomTypeId = rt?.Id;
                    }
                }
                else
                {
                    var item = AddNewPropertyCalendarViewModel();
                    item.SeasonCodeId = SelectedSeasonCode.Id;
                    item.StartDate = StartDate;
                    item.EndDate = EndDate;
                }
            }
            CmdAddSeasonsOpened = false;
            CmdAddDayTypesOpened = false;
            RebuildCalendar();
        }

        /// <summary>
        /// Selected weekdays are grouped into runs of consecutive DayOfWeek numbers from 0 to 6,
        /// with no wrap past Saturday: Monday, Tuesday, Wednesday and Friday give [1,2,3] and [5].
        /// Then one entry is created per run occurrence between StartDate and EndDate. With no
        /// weekdays chosen, a single entry covers the whole range.
        /// </summary>
        private void CmdRealAddDayTypesExecute()
        {
            if (SelectedDayType != null)
            {
                if (SelectedDaysOfWeek.Any())
                {
                    var ranges = new List<List<int>>();
                    var daysOfWeek = SelectedDaysOfWeek.Select(kvp => kvp.Key).ToList();
                    
                    for (int i = 0; i < 7; i++)
                    {
                        if (daysOfWeek.Contains(i))
                        {
                            var range = new List<int>();
                            range.Add(i);
                            int j = i + 1;
                            for (; j < 7; j++)
                            {
                                if (daysOfWeek.Contains(j))
                                    range.Add(j);
                                else
                                    break;
                            }
                            // j is the first unselected day, or 7, so stepping past it with the
                            // loop's i++ loses no selected day.
                            i = j;
                            ranges.Add(range);
                        }
                    }

                    // Only dates inside a run produce entries. Any other date just advances by one
                    // day.
                    var start = StartDate;
                    while (start < EndDate)
                    {
                        var range = ranges.FirstOrDefault(g => g.Contains((int)start.DayOfWeek));
                        if (range != null)
                        {
                            var item = AddNewPropertyCalendarViewModel();
                            item.StartDate = start.Date;
                            // The entry runs to the end of the current run: for run [1,2,3] and a
                            // Tuesday (index 1), 3 - 1 = 2 days, so the exclusive end is Thursday
                            // and the entry covers Tuesday and Wednesday; it is then clipped to
                            // EndDate.
                            item.EndDate = start.AddDays(range.Count - range.IndexOf((int)start.DayOfWeek));
                            item.DayTypeId = SelectedDayType.Id;
                            if (item.EndDate > EndDate)
                                item.EndDate = EndDate;
                            // The next pass starts at the exclusive end, which is either the first
                            // day after the run or EndDate, and EndDate ends the loop.
                            start = item.EndDate;
                        }
                        else
                            start = start.AddDays(1);
                    }
                }
                else
                {
                    var item = AddNewPropertyCalendarViewModel();
                    item.StartDate = StartDate;
                    item.EndDate = EndDate;
                    item.DayTypeId = SelectedDayType.Id;
                }
            }
            CmdAddSeasonsOpened = false;
            CmdAddDayTypesOpened = false;
            RebuildCalendar();
        }

        /// <summary>
        /// Every new entry is stamped with the current property and the creating user before its
        /// fields are filled in by the caller.
        /// </summary>
        public PropertyCalendarViewModel AddNewPropertyCalendarViewModel()
        {
            var result = base.AddNewItem();
            result.PropertyId = _context.SecurityContext.CurrentPropertyId;
            // Assumes the thread principal is a TorvitroPrincipal; with any other principal this
            // cast throws.
            result.CreatedUserId = ((TorvitroPrincipal)Thread.CurrentPrincipal).UserProfile.UserId;
            return result;
        }

        /// <summary>
        /// Opens the season dialog with a fresh one-month range from the property's current date
        /// and no season chosen.
        /// </summary>
        void CmdAddSeasonsExecute()
        {
            PrepareDays();
            SelectedSeasonCode = null;
            CmdAddSeasonsOpened = true;
        }

        /// <summary>
        /// Opens the day-type dialog with the same default range and no day type chosen.
        /// </summary>
        void CmdAddDayTypesExecute()
        {
            PrepareDays();
            SelectedDayType = null;
            CmdAddDayTypesOpened = true;
        }

        private void PrepareDays()
        {
            StartDate = ClientContext.CurrentProperty.CurrentDate.Date;
            // StartDate is set first; because EndDate is later, neither setter shifts the other.
            EndDate = ClientContext.CurrentProperty.CurrentDate.Date.AddMonths(1);
        }

        bool CmdApplyDayTypeCanExecute()
        {
            return SelectedDays.Any();
        }

        /// <summary>
        /// Cells that already have CalendarDayType are dropped from the selection first, so they
        /// produce no new entries. The remaining cells are grouped into runs of consecutive grid
        /// offsets, one entry is added per run, and the cells are stamped so the grid shows the
        /// type at once. The entries are stored only when saved.
        /// </summary>
        void CmdApplyDayTypeExecute()
        {
            if (CalendarDayType == null)
                return;
            var removelist = SelectedDays.Where(d => d.DayTypeId == CalendarDayType.Id).ToList();
            foreach (var day in removelist)
                SelectedDays.Remove(day);

            var ranges = new List<List<int>>();
            // Days are numbered by their position from the first grid cell, so days from the
            // adjacent months shown in the grid keep their own dates.
            var gridStart = Days[0].Date.Date;
            var selectedDayOffsets = SelectedDays.Select(sd => (sd.Date.Date - gridStart).Days).ToList();
            // Groups selected offsets into runs: offsets 3, 4, 5 and 9 give [3,4,5] and [9].
            for (int i = 0; i < Days.Count; i++)
            {
                if (selectedDayOffsets.Contains(i))
                {
                    var range = new List<int>();
                    range.Add(i);
                    for (int j = i + 1; j < Days.Count; j++)
                    {
                        if (selectedDayOffsets.Contains(j))
                            range.Add(j);
                        else
                        {
                            i = j;
                            break;
                        }
                    }
                    ranges.Add(range);
                }
            }

            var gridDate = gridStart;
            var gridEnd = Days[Days.Count - 1].Date.Date;
            // A run found at gridDate becomes one entry whose exclusive end is gridDate plus the
            // run length: [3,4,5] gives cells 3 to 5 and ends at cell 6. The extra AddDays(1) then
            // steps over cell 6, which is the unselected cell that ended that run.
            while (gridDate <= gridEnd)
            {
                var range = ranges.FirstOrDefault(g => g.Contains((gridDate - gridStart).Days));
                if (range != null)
                {
                    var item = AddNewPropertyCalendarViewModel();
                    item.StartDate = gridDate;
                    gridDate = gridDate.AddDays(range.Count);
                    item.EndDate = gridDate;
                    item.DayTypeId = CalendarDayType.Id;
                }
                gridDate = gridDate.AddDays(1);
            }

            foreach(var item in SelectedDays)
                    item.DayTypeId = CalendarDayType.Id;
        }

        /// <summary>
        /// Rebuilds the grid once the base has loaded the entries, so the cells reflect the freshly
        /// loaded data.
        /// </summary>
        protected override void OnDataLoaded(ICollection<PropertyCalendar> sourceCollection)
        {
            base.OnDataLoaded(sourceCollection);
            RebuildCalendar();
        }

        /// <summary>
        /// Shows a success notification before the base save handling runs.
        /// </summary>
        protected override void OnSaveSuccess(List<PropertyCalendar> obj)
        {
            Context.NotificationsManager.Show(NotificationLevel.Success, "OnSaveSuccess".Loc(), "The changes was successfully saved".Loc());
            base.OnSaveSuccess(obj);
        }
        #region IProcessListPerElement Members

        public bool ProcessListPerElement => false;

        #endregion
        /// <summary>
        /// Goes through the CurrentDate setter, so the grid is rebuilt; AddMonths clamps the day,
        /// e.g. 31 Mar becomes 28 or 29 Feb.
        /// </summary>
        void CmdPrevMonthExecute()
        {
            CurrentDate = CurrentDate.AddMonths(-1);
        }

        /// <summary>
        /// Same path forward: 31 Jan becomes 28 or 29 Feb, and the grid and selection are rebuilt.
        /// </summary>
        void CmdNextMonthExecute()
        {
            CurrentDate = CurrentDate.AddMonths(1);
        }
    }
}
