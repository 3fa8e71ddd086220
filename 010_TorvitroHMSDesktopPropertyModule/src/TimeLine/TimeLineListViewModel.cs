/*
 * Drives the room occupancy timeline: a searchable list of RoomTimeLineViewModel items built from
 * RoomOccupationInfo, loaded through the property service for the date range held in Filter. Rooms
 * are wrapped as RoomInfoViewModel resources, and each room's appointments are attached by
 * matching RoomId. Room selection events travel over a private EventAggregator and re-evaluate the
 * main commands, which open modal dialogs for cleaning state, holds and repair requests, or
 * navigate to booking creation through hyperlinks. Changes to rooms, and refreshes, first clear
 * the _areRoomsLoaded flag. Server room-status events are received on the UI thread.
 */
namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    using CommonServiceLocator;
    using Quirco.Common.Entities;
    using Torvitro.HMS.Desktop.Infrastructure;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.Common.Mvvm.Collections;
    using Prism.Commands;
    using Prism.Events;
    using Torvitro.HMS.Desktop.BookingScheduler;
    using Quirco.Common.Mvvm.ViewModels.Attributes;
    using System.Collections.ObjectModel;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.BL.Contracts.Rooms;
    using Torvitro.HMS.BL.Contracts.PropertyService;
    using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
    using Torvitro.HMS.Desktop.PropertyModule.TimeLine.Events;
    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.BL.Contracts;
    using Torvitro.HMS.BL.Contracts.Booking.Requests;
    using System;
    using Quirco.SimpleLocalizer;
    using System.Linq;
    using Quirco.Common.Infrastructure.Formatting;
    using Quirco.Common.Infrastructure.Operations;
    using Torvitro.HMS.Entities.Dictionaries;
    using Torvitro.HMS.Events;
    using Quirco.Common.Events;
    using Torvitro.HMS.BL.Contracts.Booking;
    using Quirco.Common.Mvvm.Operations;
    using Quirco.Common.Infrastructure.Faults;
    using Torvitro.HMS.Entities.Shared;
    using Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers;

    public partial class TimeLineListViewModel :
        SearchableListViewModelCollection
            <RoomTimeLineViewModel, RoomOccupationInfo, RoomFilterViewModel>, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly PropertyModuleNavigationViewModel _navigationViewModel;
        private readonly IPropertyServiceAsync _propertyService;
        private readonly IBookingServiceAsync _bookingService;

        /// <summary>
        /// Cleared before a refresh and before any room-state change, and set again only after
        /// OnRoomInfoLoaded rebuilds AvailableRooms.
        /// </summary>
        private bool _areRoomsLoaded;

        private ObservableCollection<RoomInfoViewModel> _availableRooms;
        private Dictionary<DateTime, RoomTimelineHeaderIndicatorsViewModel> _headerIndicators;
        private ObservableCollection<NamedCommand> _mainCommands;
        private TorvitroSlot _selectedSlot;
        public double ScrollViewerVerticalOffset { get; set; }
        private TimeLineViewMode _viewMode = new TimeLineViewMode(TimelineViewDefinition.Month, null);
        /// <summary>
        /// Same entries as HeaderIndicators, typed as IIndicatorsList; both are rebuilt together in
        /// OnDailyStatsLoaded.
        /// </summary>
        IDictionary<DateTime, IIndicatorsList> _indicators;
        private ObservableCollection<AppointmentColorizingModeViewModel> _appointmentColorizingModes;
        private AppointmentColorizingModeViewModel _appointmentColorizingMode;
        public ICommand _appointmentClickCommand;
        private NamedCommand _cmdChangeBlocking;
        private NamedCommand _cmdCreateRepairRequest;
        private NamedCommand _cmdSetCleaningState;
        private NamedCommand _cmdCreateBooking;
        /// <summary>
        /// A private aggregator for this timeline instance. It is handed to every
        /// RoomInfoViewModel, so their selection events reach only this list.
        /// </summary>
        private EventAggregator _localEventAggregator;
        private DateTime _startDate;
        private List<TimelineCompactMode> _propertyCalendarCompactModes;
        private bool _isTagsShown;
        private List<KeyValuePair<TimeLineViewMode, string>> _propertyTimelinerViewTypes;
        private TagsWrapper _serializedTags;
        private TagsViewModel _selectedRoomsTags;
        private NamedCommand _cmdAddTags;
        private NamedCommand _cmddDeleteTags;

        /// <summary>
        /// The initial filter is padded by SetDateRange, without a refresh. If CurrentDate is 10
        /// Mar, the filter covers 9 Mar to 11 Apr, StartDate is 9 Mar, and MinDate and MaxDate sit
        /// two years either side of 10 Mar.
        /// </summary>
        public TimeLineListViewModel(PropertyModuleNavigationViewModel navigationViewModel, IPropertyServiceAsync propertyService, IBookingServiceAsync bookingService, ViewModelContext context) :
            base(context, new RoomFilterViewModel(context), true)
        {
            _navigationViewModel = navigationViewModel;
            _propertyService = propertyService;
            _bookingService = bookingService;
            this.SetDateRange(Context.CurrentProperty.CurrentDate, Context.CurrentProperty.CurrentDate.AddMonths(1), false);
            MinDate = Context.CurrentProperty.CurrentDate.AddYears(-2);
            MaxDate = Context.CurrentProperty.CurrentDate.AddYears(2);

            StartDate = Context.CurrentProperty.CurrentDate.AddDays(-1);
            // Index 0 is always the Status mode, because CreateAppointmentColorizingModes adds it
            // first.
            AppointmentColorizingMode = AppointmentColorizingModes[0];

            _localEventAggregator = new EventAggregator();
            _localEventAggregator.GetEvent<TimelineRoomSelectionChanged>().Subscribe(RoomSelectionChanged);

            context.EventAggregator.GetEvent<ServerEvent<RoomStatusChangedEvent>>()
                .Subscribe((p) => RoomStatusChanged(p), ThreadOption.UIThread);
        }



        // Свойства
        private IEnumerable<RoomInfoViewModel> SelectedRooms
        {
            // The query is evaluated again on every access, so each caller sees the rooms selected
            // at that moment. When no rooms are loaded, it yields an empty sequence.
            get { return this._availableRooms?.Where(r => r.IsSelected) ?? Enumerable.Empty<RoomInfoViewModel>(); }
        }

        public DateTime MinDate { get; private set; }

        public DateTime MaxDate { get; private set; }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                OnPropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// Tri-state for a "select all" checkbox: false when nothing is selected (including when no
        /// rooms are loaded), true when every room is selected, and null for a partial selection,
        /// such as 3 of 10 rooms.
        /// </summary>
        public bool? AreAllSelected
        {
            get
            {
                var count = SelectedRooms.Count();
                if (count == 0)
                {
                    return false;
                }
                else if (AvailableRooms != null && count == AvailableRooms.Count)
                {
                    return true;
                }
                else
                {
                    return null;
                }
            }

            set
            {
                // Both null and false deselect every room; only true selects them all.
                this.SelectAll(value == true);
                this.OnPropertyChanged("AreAllSelected");
            }
        }


        public TorvitroSlot SelectedSlot
        {
            get { return _selectedSlot; }
            set
            {
                // Skipping equal values avoids renaming the booking command and re-querying every
                // command's state for no change.
                if (Equals(_selectedSlot, value))
                    return;

                _selectedSlot = value;
                // The booking command's caption depends on the slot, so it is reassigned here
                // rather than left to the view.
                this.CmdCreateBooking.Name = NewReservationCommandName;
                RaiseCommandsCanExecuteChanged();

                OnPropertyChanged("SelectedSlot");
            }
        }

        [ChildViewModel]
        public Dictionary<DateTime, RoomTimelineHeaderIndicatorsViewModel> HeaderIndicators
        {
            get { return this._headerIndicators; }
            set
            {
                _headerIndicators = value;
                OnPropertyChanged("HeaderIndicators");
            }
        }

        public IDictionary<DateTime, IIndicatorsList> Indicators
        {
            get { return this._indicators; }
            private set
            {
                _indicators = value;
                OnPropertyChanged("Indicators");
            }
        }

        /// <summary>
        /// Created on first access, so RaiseCommandsCanExecuteChanged always finds the four
        /// commands.
        /// </summary>
        public ObservableCollection<NamedCommand> MainCommands =>
            _mainCommands ?? (_mainCommands = InitializeMainCommands(new ObservableCollection<NamedCommand>()));

        // Шахматка номеров
        public ObservableCollection<RoomInfoViewModel> AvailableRooms
        {
            get
            {
                return this._availableRooms;
            }

            protected set
            {
                this._availableRooms = value;
                this.OnPropertyChanged("AvailableRooms");
            }
        }

        public ObservableCollection<AppointmentColorizingModeViewModel> AppointmentColorizingModes
        {
            get { return (_appointmentColorizingModes) ?? (_appointmentColorizingModes = CreateAppointmentColorizingModes()); }
        }

        /// <summary>
        /// Three fixed modes (status, rate, gender) come first, followed by one TagGroup mode for
        /// each active tag group in the dictionaries.
        /// </summary>
        private ObservableCollection<AppointmentColorizingModeViewModel> CreateAppointmentColorizingModes()
        {
            var c = new ObservableCollection<AppointmentColorizingModeViewModel>
                        {
                            new AppointmentColorizingModeViewModel(Torvitro.HMS.Desktop.PropertyModule.TimeLine.AppointmentColorizingMode.Status),
                            new AppointmentColorizingModeViewModel(Torvitro.HMS.Desktop.PropertyModule.TimeLine.AppointmentColorizingMode.Rate),
                            new AppointmentColorizingModeViewModel(Torvitro.HMS.Desktop.PropertyModule.TimeLine.AppointmentColorizingMode.Gender),
                        };

            foreach (var group in Context.Dictionaries.TagGroup.GetAllActive())
            {
                c.Add(new TagGroupAppointmentColorizingModeViewModel(Torvitro.HMS.Desktop.PropertyModule.TimeLine.AppointmentColorizingMode.TagGroup, group));
            }

            return c;
        }

        public AppointmentColorizingModeViewModel AppointmentColorizingMode
        {
            get { return _appointmentColorizingMode; }
            set
            {
                _appointmentColorizingMode = value;
                OnPropertyChanged("AppointmentColorizingMode");
            }
        }

        public ICommand AppointmentClickCommand
        {
            get { return _appointmentClickCommand ?? (_appointmentClickCommand = new DelegateCommand<IAppointment>(CmdAppointmentClickExecute)); }
        }

        /// <summary>
        /// Navigation follows a fixed priority: reservation, then repair request, then lodging
        /// reservation. Items that are not a RoomTimeLineViewModel, or that carry none of the
        /// three, do nothing.
        /// </summary>
        private void CmdAppointmentClickExecute(IAppointment appointment)
        {
            RoomTimeLineViewModel roomTimeLine = appointment as RoomTimeLineViewModel;
            if (roomTimeLine != null)
            {
                if (roomTimeLine.ReservationInfo != null)
                {
                    Context.HyperlinkManager.Navigate(roomTimeLine.ReservationInfo.ShortHyperlink.Uri);
                    return;
                }
                if (roomTimeLine.RepairRequestInfo != null)
                {
                    Context.HyperlinkManager.Navigate(roomTimeLine.RepairRequestInfo.Hyperlink.Uri);
                    return;
                }
                if (roomTimeLine.LodgingReservationInfo != null)
                {
                    Context.HyperlinkManager.Navigate(roomTimeLine.LodgingReservationInfo.Hyperlink.Uri);
                }
            }
        }

        /// <summary>
        /// Raised through the local aggregator whenever a room's selection changes, so the commands
        /// that need a selected room update their enabled state.
        /// </summary>
        private void RoomSelectionChanged(RoomInfoViewModel obj)
        {
            RaiseCommandsCanExecuteChanged();
        }

        /// <summary>
        /// After the base reset, the date range is rebuilt from StartDate. Day adds one day.
        /// Hours48 and Month both add ViewMode.IntervalCount days, so StartDate 9 Mar with an
        /// IntervalCount of 14 gives 9 Mar to 23 Mar. Any other definition keeps whatever DateTo
        /// the base reset left.
        /// </summary>
        protected override void ResetFilter()
        {
            base.ResetFilter();

            Filter.DateFrom = StartDate;
            switch (ViewMode.Def)
            {
                case TimelineViewDefinition.Day:
                    Filter.DateTo = StartDate.AddDays(1);
                    break;
                case TimelineViewDefinition.Hours48:
                    Filter.DateTo = StartDate.AddDays(ViewMode.IntervalCount);
                    break;
                case TimelineViewDefinition.Month:
                    Filter.DateTo = StartDate.AddDays(ViewMode.IntervalCount);
                    break;
            }
        }

        /// <summary>
        /// Both ends are padded by one day: 10 Mar to 20 Mar becomes 9 Mar to 21 Mar. When the
        /// padded range already matches the filter, doRefresh is ignored and nothing reloads.
        /// </summary>
        public void SetDateRange(DateTime fromDate, DateTime toDate, bool doRefresh)
        {
            fromDate = fromDate.AddDays(-1);
            toDate = toDate.AddDays(1);

            if (Filter.DateFrom != fromDate || Filter.DateTo != toDate)
            {
                Filter.DateFrom = fromDate;
                Filter.DateTo = toDate;
            }
            else
            {
                doRefresh = false;
            }

            if (doRefresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The move is run as a confirmable operation that carries no payload. A successful move
        /// reloads the whole list, and the error callback returns false for every exception.
        /// </summary>
        public void MoveBooking(long reservationId, long? targetRoomId, DateRange dates)
        {
            var request = new MoveBookingRequest() { ReservationId = reservationId, NewDateRange = dates, NewRoomId = targetRoomId };

            new NotifyableOperationsManager<BookingModel>(Context.TaskManager, Context.ModalDialogService)
            .ExecuteConfirmableOperationWithNoPayload(
                c => new Operation<BookingModel>(Loc("MoveBooking"), _bookingService.MoveBookingAsync(request, c)),
                m => Refresh(), ex => false);
        }

        protected override void CmdRefreshExecute()
        {
            // Clearing the flag before the base refresh marks the current room list as stale for
            // the reload.
            _areRoomsLoaded = false;
            base.CmdRefreshExecute();
        }

        private void SelectAll(bool selected)
        {
            if (this._availableRooms == null) return;

            foreach (var ar in this._availableRooms)
            {
                // The second argument is passed as true for every room. Afterwards, AvailableRooms
                // and the command states are raised once for the whole batch.
                ar.SetSelected(selected, true);
            }

            this.OnPropertyChanged("AvailableRooms");
            RaiseCommandsCanExecuteChanged();
        }

        /// <summary>
        /// The insertion order here is the order in which the main commands appear.
        /// </summary>
        private ObservableCollection<NamedCommand> InitializeMainCommands(ObservableCollection<NamedCommand> coll)
        {
            coll.Add(CmdSetCleaningState);
            coll.Add(CmdCreateRepairRequest);
            coll.Add(CmdChangeBlocking);
            coll.Add(CmdCreateBooking);
            return coll;
        }

        protected override Operation<List<RoomOccupationInfo>> GetAllTask()
        {
            // Loads occupation records for the current filter model; this is the data source that
            // the base list turns into RoomTimeLineViewModel items through BuildViewModel.
            return new Operation<List<RoomOccupationInfo>>("Загрузка данных шахматки", this._propertyService.GetRoomOccupationInfoAsync(Filter.Model), false);
        }

        private void OnRoomInfoLoaded(List<RoomInfo> rooms)
        {
            // Every wrapper shares _localEventAggregator, so that its selection changes reach
            // RoomSelectionChanged.
            var avmr = new ObservableCollection<RoomInfoViewModel>(rooms.Select(r => new RoomInfoViewModel(r, Dictionaries, _localEventAggregator, this.Context, this)));
            // This list itself is the appointment source, so each room receives the already-loaded
            // timeline items whose RoomId matches.
            BindAppointmentsToResources(avmr, this);
            this.AvailableRooms = avmr;

            _areRoomsLoaded = true;
        }

        /// <summary>
        /// GroupJoin is lazy, and the trailing Count() only forces it to run so that the side
        /// effects happen. Each room's Appointments list is replaced: rooms with no match end up
        /// empty, and appointments whose RoomId matches no room are dropped.
        /// </summary>
        private static void BindAppointmentsToResources(IEnumerable<RoomInfoViewModel> resources, IEnumerable<RoomTimeLineViewModel> appointments)
        {
            resources
                .GroupJoin(appointments,
                    resource => resource.RoomId,
                    appointment => appointment.RoomId,
                    (r, a) =>
                    {
                        r.Appointments.Clear();
                        r.Appointments.AddRange(a);
                        return r;
                    })
                .Count();
        }

        /// <summary>
        /// Keyed by date, so two stats entries for the same Date make ToDictionary throw.
        /// </summary>
        private void OnDailyStatsLoaded(List<DailyPropertyStats> data)
        {
            this.HeaderIndicators = data.ToDictionary(item => item.Date, item => new RoomTimelineHeaderIndicatorsViewModel(item));
            this.Indicators = this.HeaderIndicators.ToDictionary(p => p.Key, p => (IIndicatorsList) p.Value);
        }

        protected override RoomTimeLineViewModel BuildViewModel(RoomOccupationInfo model)
        {
            return new RoomTimeLineViewModel(model, this, Context);
        }

        protected override RoomOccupationInfo CreateModel()
        {
            return new RoomOccupationInfo();
        }

        public NamedCommand CmdChangeBlocking
        {
            get
            {
                // Created lazily; the CanExecute delegate requires at least one selected room.
                return _cmdChangeBlocking ??
                       (_cmdChangeBlocking =
                        new NamedCommand(Loc("TimeLineListViewModel_CmdChangeBlocking_НаУдержание"), new DelegateCommand(CmdChangeBlockingExecute, CmdChangeBlockingCanExecute))
                        .WithIcon("\uF05E"))
                       ;
            }
        }

        public NamedCommand CmdCreateRepairRequest
        {
            get
            {
                return _cmdCreateRepairRequest ??
                       (_cmdCreateRepairRequest =
                        new NamedCommand(Loc("TimeLineListViewModel_CmdCreateRepairRequest_НаРемонт"), new DelegateCommand(CmdCreateRepairRequestExecute, CmdCreateRepairRequestCanExecute))
                        .WithIcon("\uF0AD"))
                       ;
            }
        }

        public NamedCommand CmdSetCleaningState
        {
            get
            {
                return _cmdSetCleaningState ??
                       (_cmdSetCleaningState =
                        new NamedCommand(Loc("SetCleaningStateParametersViewModel_SetCleaningStateParametersViewModel_СостояниеУборки"), new DelegateCommand(CmdSetCleaningStateExecute, CmdSetCleaningStateCanExecute))
                        .WithIcon("\uF043"))
                       ;
            }
        }

        /// <summary>
        /// The hold direction follows the first selected room. If that room is Unavailable, the
        /// request releases the hold; otherwise it places one. The dialog is pre-filled with that
        /// room's hold comment and with the codes of all selected rooms.
        /// </summary>
        private void CmdChangeBlockingExecute()
        {
            var r = new RoomStateRequest(SelectedRooms.Select(x => x.RoomId).ToArray());
         
            // CanExecute normally guarantees a selection; this check keeps First() from throwing
            // if the command runs without one.
            if (r.RoomIds.Any())
            {
                r.IsHolded = SelectedRooms.First().RoomState != RoomState.Unavailable;
                r.CurrentHoldStatusComment = SelectedRooms.First().CurrentHoldStatusComment;

                this._areRoomsLoaded = false;
                var vm = new SetOnHoldParametersViewModel(
                    this.Dictionaries,
                    OnCmdChangeBlockingApply,
                    this.SelectedRooms.Select(x => x.Code).ToList(),
                    r,
                    Context);

                Context.ModalDialogService.ShowDialog(vm);
            }
        }

        private void OnCmdChangeBlockingApply(SetOnHoldParametersViewModel obj)
        {
            // The request built in the dialog is sent as-is, with the room IDs captured when the
            // dialog opened.
            _areRoomsLoaded = false;
            FireRoomStateChangeCommand(obj.Request);
        }


        /// <summary>
        /// The factory builds the template repair request when the command runs. With a selected
        /// slot it uses the slot's dates. Otherwise it starts at CurrentDate plus NightCheckoutTime
        /// (12:00 when unset) and lasts one day, for example 10 Mar 12:00 to 11 Mar 12:00.
        /// </summary>
        private void CmdCreateRepairRequestExecute() {

            _navigationViewModel.CreateMultiRepairRequestCommand(()=> { 
                            var repairRequest = new RepairRequest();
                            if (SelectedSlot != null) {
                                repairRequest.StartDate = SelectedSlot.Start;
                                repairRequest.EndDate = SelectedSlot.End;
                            }
                            else {
                                repairRequest.StartDate = Context.CurrentProperty.CurrentDate.Add(Context.CurrentProperty.NightCheckoutTime ?? new TimeSpan(12, 0, 0));
                                repairRequest.EndDate = repairRequest.StartDate.AddDays(1);
                            }
                            return repairRequest;
                        }, SelectedRooms.Select(r => r.RoomId).ToList(), null, true).Execute();
        }

        private bool CmdCreateRepairRequestCanExecute()
        {
            return SelectedRooms.Any();
        }

        private bool CmdSetCleaningStateCanExecute()
        {
            return SelectedRooms.Any();
        }

        private bool CmdChangeBlockingCanExecute()
        {
            return SelectedRooms.Any();
        }

        /// <summary>
        /// Offers only the cleaning types that every selected room type allows. If type A allows
        /// {1,2,3} and type B allows {2,3,4}, the dialog gets {2,3}. It needs at least one selected
        /// room, because First() on an empty list throws; CanExecute enforces that.
        /// </summary>
        private void CmdSetCleaningStateExecute()
        {
            var avCollection = SelectedRooms
                .Select(x => x.RoomType)
                .Distinct()
                .Select(x => x.AvailableCleanings.Where(t => t.IsAvailable).Select(t => t.CleaningTypeId));

            // Materialized once, so First and Skip do not re-run the room-type query.
            var lists = avCollection as IList<IEnumerable<long>> ?? avCollection.ToList();
            var intersection = lists.Skip(1).Aggregate(
                new HashSet<long>(lists.First()),
                (h, e) =>
                {
                    h.IntersectWith(e);
                    return h;
                }
            ).ToList();

            var vm = new SetCleaningStateParametersViewModel(
                this.Dictionaries,
                OnCmdSetCleaningStateApply,
                intersection,
                SelectedRooms.Select(x => x.Code).ToList(),
                Context,
                true);

            Context.ModalDialogService.ShowDialog(vm);
        }

        private void OnCmdSetCleaningStateApply(SetCleaningStateParametersViewModel obj)
        {
            _areRoomsLoaded = false;

            // Room IDs are read from the selection at apply time. CleaningTypeId stays null when
            // no cleaning type was chosen.
            FireRoomStateChangeCommand(new RoomStateRequest(SelectedRooms.Select(r => r.RoomId).ToArray()) { CleaningStatus = obj.SelectedCleaningStatus, CleaningTypeId = obj.SelectedCleaningType?.Id });
        }

        /// <summary>
        /// After base handling, a validation fault for a RoomStateRequest reopens the
        /// cleaning-state dialog so the user can correct the input, and the method returns true.
        /// Every other exception returns false.
        /// </summary>
        protected override bool OnError(Exception arg)
        {
            base.OnError(arg);

            if (arg is System.ServiceModel.FaultException<ValidationFault<RoomStateRequest>>)
            {
                this.CmdSetCleaningStateExecute();
                return true;
            }
            return false;
        }
        private void RaiseCommandsCanExecuteChanged()
        {
            if (MainCommands != null)
            {
                foreach (var command in MainCommands)
                {
                    command.RaiseCanExecuteChanged();
                }
            }
        }

        public EventAggregator LocalEventAggregator { get { return _localEventAggregator; } }

        public NamedCommand CmdCreateBooking
        {
            get
            {
                return _cmdCreateBooking ??
                       (_cmdCreateBooking =
                        new NamedCommand(NewReservationCommandName, new DelegateCommand(CmdCreateBookingExecute,
                            CmdCreateBookingCanExecute))
                        .WithIcon("\uF236"))
                       ;
            }
        }

        /// <summary>
        /// Enabled only for a selected slot whose room is in the dictionary, whose room type class
        /// is not the house class, and whose start is not before the property's current date.
        /// </summary>
        private bool CmdCreateBookingCanExecute()
        {
            if (SelectedSlot != null)
            {
                var room = Dictionaries.Room.Get(SelectedSlot.Resource);
                if (room == null)
                    return false;

                var roomType = Dictionaries.RoomType.Get(room.RoomTypeId);
                if (roomType.RoomTypeClass.SystemCode == RoomTypeClass.SysHouse)
                    return false;

                if (SelectedSlot.Start < Context.CurrentProperty.CurrentDate)
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// With no slot, it opens an empty booking form. Otherwise the room type is taken from
        /// AvailableRooms, and First() throws if the slot's room is not in that list.
        /// </summary>
        private void CmdCreateBookingExecute()
        {
            if (SelectedSlot == null)
            {
                Context.HyperlinkManager.Navigate(
                    new HyperlinkUri(HyperlinkGenerator.CreateBooking(null, null, null, null)));
                return;
            }
            var roomType = this.AvailableRooms.First(x => x.RoomId == SelectedSlot.Resource).RoomType;

            var start = SelectedSlot.Start;
            var end = SelectedSlot.End;

            // Outside Day view, slots are whole days, so the property's night check-in and
            // check-out times are added (zero when unset). A slot of 10 Mar to 12 Mar with 14:00
            // and 12:00 becomes 10 Mar 14:00 to 12 Mar 12:00. Day view passes the exact slot times
            // and an hourly charge unit.
            if (ViewMode.Def != TimelineViewDefinition.Day)
            {
                start = start + (Context.CurrentProperty.NightCheckinTime ?? TimeSpan.Zero);
                end = end + (Context.CurrentProperty.NightCheckoutTime ?? TimeSpan.Zero);

                Context.HyperlinkManager.Navigate(
                    new HyperlinkUri(HyperlinkGenerator.CreateBooking(SelectedSlot.Resource, roomType.Id, start, end)));
            }
            else
            {
                Context.HyperlinkManager.Navigate(
                    new HyperlinkUri(HyperlinkGenerator.CreateBooking(SelectedSlot.Resource, roomType.Id, start, end,
                        stayChargeUnit: (EntityEnum<StayChargeUnit>)StayChargeUnit.Hour)));
            }


        }

        /// <summary>
        /// Day view shows the slot with times; the other views show dates only. The SelectedSlot
        /// setter also copies this value onto CmdCreateBooking.Name.
        /// </summary>
        [AffectedByProperties("SelectedSlot")]
        public string NewReservationCommandName
        {
            get
            {
                if (SelectedSlot == null)
                    return Loc("Create booking");

                if (ViewMode.Def == TimelineViewDefinition.Day)
                {
                    return string.Format(Loc("New reservation: {0}"), DateTimeFormatter.GetDateTimeSpan(SelectedSlot.Start, SelectedSlot.End));
                }
                else
                {
                    return string.Format(Loc("New reservation: {0}"), DateTimeFormatter.GetDateSpan(SelectedSlot.Start, SelectedSlot.End));
                }
            }
        }

        public TimeLineViewMode ViewMode
        {
            get { return this._viewMode; }
            set
            {
                _viewMode = value;
                OnPropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// Stored as an int in the module's user settings and saved immediately, so the choice
        /// persists between sessions. Assigning the current value returns early and skips the save.
        /// </summary>
        public TimelineCompactModeDefinition CompactMode
        {
            get
            {
                return (TimelineCompactModeDefinition)PropertyModuleSettings.Default.TimelineCompactMode;
            }
            set
            {
                if (value == CompactMode)
                    return;

                PropertyModuleSettings.Default.TimelineCompactMode = (int)value;
                PropertyModuleSettings.Default.Save();
                OnPropertyChanged("CompactMode");
            }
        }

        public enum TimelineCompactModeDefinition
        {
            Full = 0,
            Short = 1,
            Compact = 2
        }

        public class TimelineCompactMode
        {
            public string Icon { get; set; }
            public string ToolTip { get; set; }
            public TimelineCompactModeDefinition Value { get; set; }
        }

        /// <summary>
        /// Built once, with one entry for each of the three view definitions and its localized
        /// label.
        /// </summary>
        public List<KeyValuePair<TimeLineViewMode, string>> PropertyCalendarViewTypes
        {
            get
            {
                if (_propertyTimelinerViewTypes == null)
                {
                    _propertyTimelinerViewTypes = new List<KeyValuePair<TimeLineViewMode, string>>()
                                       {
                                           new KeyValuePair<TimeLineViewMode, string>(new TimeLineViewMode(TimelineViewDefinition.Day, null), Loc("TimeLineListViewModel_PropertyCalendarViewTypes_День")),
                                           new KeyValuePair<TimeLineViewMode, string>(new TimeLineViewMode(TimelineViewDefinition.Hours48, null), Loc("2 weeks")),
                                           new KeyValuePair<TimeLineViewMode, string>(new TimeLineViewMode(TimelineViewDefinition.Month, null), Loc("TimeLineListViewModel_PropertyCalendarViewTypes_Месяц")),
                                       };
                }
                return _propertyTimelinerViewTypes;
            }
        }

        /// <summary>
        /// Only Short and Compact are offered as choices; Full is not in this list.
        /// </summary>
        public List<TimelineCompactMode> PropertyCalendarCompactModes
        {
            get
            {
                if (_propertyCalendarCompactModes == null)
                {
                    _propertyCalendarCompactModes = new List<TimelineCompactMode>()
                                       {
                                           new TimelineCompactMode(){Icon= "\uF0CA", ToolTip = Loc("Medium"), Value= TimelineCompactModeDefinition.Short},
                                           new TimelineCompactMode(){Icon= "\uF03A", ToolTip =  Loc("Small"), Value= TimelineCompactModeDefinition.Compact},
                                       };
                }
                return _propertyCalendarCompactModes;
            }
        }

        public bool IsTagsShown
        {
            get { return _isTagsShown; }
            set
            {
                _isTagsShown = value;
                OnPropertyChanged("IsTagsShown");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers may omit the name; CallerMemberName then supplies the calling member's name.
        /// </summary>
        public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public TagsWrapper SerializedTagsWrapper
        {
            // Starts from an empty tag string, and the same wrapper backs SelectedRoomsTags.
            get { return _serializedTags ?? (_serializedTags = new TagsWrapper("")); }
        }

        public TagsViewModel SelectedRoomsTags
        {
            get
            {
                if (_selectedRoomsTags == null)
                {
                    // The tag editor works on the shared wrapper and is scoped to the Room entity
                    // type under the current security context.
                    _selectedRoomsTags = new TagsViewModel(this.Context.Dictionaries, SerializedTagsWrapper, base.Context.SecurityContext, typeof(Room));
                }

                return _selectedRoomsTags;
            }
        }

        public NamedCommand CmdAddTags
        {
            get
            {
                // The argument false adds tags to the selected rooms; CmdDeleteTags passes true to
                // remove them. Both are icon-only buttons with tooltips.
                return _cmdAddTags ??
                       (_cmdAddTags = new NamedCommand(Loc("Add tags"), new DelegateCommand(() => SetRoomsTags(false)))
                       .WithToolTip(Loc("Add tags to selected rooms"))
                       .WithIcon("\uF067")
                       .WithIconOnly())
                       ;
            }
        }

        public NamedCommand CmdDeleteTags
        {
            get
            {
                return _cmddDeleteTags ??
                       (_cmddDeleteTags = new NamedCommand(Loc("Delete tags"), new DelegateCommand(() => SetRoomsTags(true)))
                       .WithToolTip(Loc("Delete tags from selected rooms"))
                       .WithIcon("\uF014")
                       .WithIconOnly())
                       ;
            }
        }
    }
}
