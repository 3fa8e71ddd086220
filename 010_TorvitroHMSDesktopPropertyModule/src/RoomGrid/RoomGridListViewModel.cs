/*
 * Backs a room grid that lists the property's rooms, filters them by a tab index and a filter
 * panel, and runs bulk actions on the rows the user selects. A refresh rebuilds the full room list
 * from the room dictionary, then loads each room's current status through the property service
 * and, when that arrives, re-filters and republishes the list. The filter's change event, a tab
 * switch and activation all start that same refresh. Selected rows feed the cleaning, repair and
 * hold commands, whose can-execute state is re-raised whenever the selection changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine;
using Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Prism.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.RoomGrid
{
    public partial class RoomGridListViewModel : SearchableListViewModelCollection<RoomViewModel, Room, RoomGridFilterViewModel>
    {
        private readonly PropertyModuleNavigationViewModel _navigationViewModel;
        private readonly IPropertyServiceAsync _propertyService;
        private readonly ViewModelContext _context;
        private NamedCommand _openBooking;
        private NamedCommand _openRoomCard;
        private ObservableCollection<RoomListItem> _selectedRooms;
        private ObservableCollection<NamedCommand> _mainCommands;
        private NamedCommand _cmdChangeBlocking;
        private NamedCommand _cmdSetCleaningState;
        private NamedCommand _cmdCreateRepairRequest;
        private int _selectedIndex;
        private ObservableCollection<RoomListItem> _itemsSource;
        private TagsWrapper _serializedTags;
        private TagsViewModel _selectedRoomsTags;
        private NamedCommand _cmdAddTags;
        private NamedCommand _cmddDeleteTags;
        private int _topRowIndex;
        private int _focusedRowHandle;

        /// <summary>
        /// Room occupancy is required in the filter before any status load, and each filter change
        /// triggers a full refresh for as long as this instance lives.
        /// </summary>
        public RoomGridListViewModel(PropertyModuleNavigationViewModel navigationViewModel, IPropertyServiceAsync propertyService, ViewModelContext context) : base(context, new RoomGridFilterViewModel(context), true)
        {
            _navigationViewModel = navigationViewModel;
            _propertyService = propertyService;
            _context = context;
            Filter.IsRequiredRoomOccupancy = true;
            Filter.FilterChanged += Filter_FilterChanged;
        }

        public NamedCommand CmdOpenBooking
        {
            get
            {
                // Built once and cached; the delegate's can-execute condition accepts any non-null
                // row.
                return _openBooking ?? (_openBooking = new NamedCommand("CmdOpen".Loc(), new DelegateCommand<RoomListItem>(CmdOpenBookingExecute, viewModel => viewModel != null)));
            }
        }

        private void CmdOpenBookingExecute(RoomListItem listItem)
        {
            // Navigates through a hyperlink built from the reservation number in the row's loaded
            // status info, so it depends on Info having been filled by a status load.
            new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenBooking(listItem.Info.ReservationGenericNo)))
                .CmdNavigate
                .Execute();
        }

        public NamedCommand CmdOpenRoomCard
        {
            get
            {
                return _openRoomCard ?? (_openRoomCard = new NamedCommand("CmdOpen".Loc(), new DelegateCommand<RoomListItem>(CmdOpenRoomCardExecute, viewModel => viewModel != null)));
            }
        }

        private void CmdOpenRoomCardExecute(RoomListItem listItem)
        {
            // Uses the room id from the status info rather than the Room model.
            new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenRoom(listItem.Info.RoomId)))
                .CmdNavigate
                .Execute();
        }

        private void GetExtraInfoForRooms()
        {
            // Runs the status query for the current filter model in the background; Complete
            // receives the resulting list.
            _context.TaskManager.Execute(
                new Operation<List<RoomInfo>>(
                    "Loading data for rooms grid".Loc(),
                    _propertyService.GetRoomCurrentStatusAsync(Filter.Model)),
                Complete);
        }

        /// <summary>
        /// Attaches each loaded status to its row by room id; rows with no matching entry keep
        /// whatever Info they already had. It then replaces the published list with only the rows
        /// that pass Predicate.
        /// </summary>
        private void Complete(List<RoomInfo> roomsList)
        {
            // ItemsSource here is the unfiltered list just rebuilt by RefreshRooms, so every room
            // receives its status before filtering.
            foreach (var roomListItem in ItemsSource)
            {
                var info = roomsList.FirstOrDefault(x => x.RoomId == roomListItem.Room.Id);

                if (info != null)
                {
                    roomListItem.Info = info;
                }
            }

            // Focus and scroll position are captured before the collection is swapped and written
            // back afterwards, so the bound grid is handed the same row handle and top index it
            // had before.
            var focusedRowHandle = FocusedRowHandle;

            var topRowIndex = TopRowIndex;

            // Filters from the backing field and publishes through the setter, which raises the
            // change notification. After this, _itemsSource holds only the filtered rows until the
            // next refresh rebuilds the full set.
            ItemsSource = new ObservableCollection<RoomListItem>(_itemsSource.Where(Predicate));

            FocusedRowHandle = focusedRowHandle;

            TopRowIndex = topRowIndex;
        }

        void Filter_FilterChanged(object sender, EventArgs e)
        {
            RefreshRooms();
        }

        public bool SelectedRoomsVisible
        {
            // True as soon as one room is selected.
            get { return SelectedRooms != null && SelectedRooms.Count >= 1; }
        }

        public ObservableCollection<RoomListItem> SelectedRooms
        {
            get
            {
                // Created lazily with its change handler attached once, so every later add, remove
                // or clear reaches SelectedRoomsCollectionChanged.
                if (_selectedRooms == null)
                {
                    _selectedRooms = new ObservableCollection<RoomListItem>();
                    _selectedRooms.CollectionChanged += SelectedRoomsCollectionChanged;
                }
                return _selectedRooms;
            }
        }

        void SelectedRoomsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateCommands();
            OnPropertyChanged(() => SelectedRoomsVisible);
        }

        void InvalidateCommands()
        {
            // Only the three main commands are re-evaluated; the tag commands have no can-execute
            // condition.
            MainCommands.ToList().ForEach(c => c.RaiseCanExecuteChanged());
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            // Stores the tab index read by IsRoomBelongToTab and refreshes at once; no change
            // notification is raised for this property.
            set
            {
                _selectedIndex = value;
                RefreshRooms();
            }
        }

        private void RefreshRooms()
        {
            // Assigns the backing field directly, without notification, so the grid keeps showing
            // the previous rows until Complete publishes the filtered list.
            _itemsSource = new ObservableCollection<RoomListItem>(Dictionaries.Room.Select(x => new RoomListItem(x)).OrderBy(x => x.Room.SortOrder));

            GetExtraInfoForRooms();
        }

        public ObservableCollection<RoomListItem> ItemsSource
        {
            // The first read yields every dictionary room ordered by SortOrder, with no filtering
            // applied.
            get { return _itemsSource ?? (_itemsSource = new ObservableCollection<RoomListItem>( Dictionaries.Room.Select(x => new RoomListItem(x)).OrderBy(x => x.Room.SortOrder))); }
            set
            {
                _itemsSource = value;
                OnPropertyChanged(() => ItemsSource);
            }
        }

        /// <summary>
        /// A room must be in the current tab, active and not deleted. Each filter group is skipped
        /// when nothing is selected in it. The tag check passes when any selected tag occurs among
        /// the room's deserialized tags. Rooms without a cleaning type are excluded whenever
        /// cleaning types are selected.
        /// </summary>
        private bool Predicate(RoomListItem x)
        {
            return IsRoomBelongToTab(x.Room.RoomType)
                   && x.Room.IsActive &&
                   !x.Room.DeletedDate.HasValue
                   && (!Filter.RoomTypes.HasAnySelected || Filter.Model.RoomTypeIds.Contains(x.Room.RoomTypeId))
                   && (!Filter.Locations.HasAnySelected || Filter.Model.LocationIds.Contains(x.Room.LocationId))
                   && (!Filter.CleaningTypes.HasAnySelected || x.Room.CleaningType != null && Filter.Model.CleaningTypeIds.Contains(x.Room.CleaningType.Id))
                   && (!Filter.RoomState.HasValue || x.RoomState == Filter.RoomState.Value)
                   && (!Filter.CleaningStatuses.HasAnySelected || Filter.Model.CleaningStatuses.Contains(x.Room.CleaningStatus))
                   && (Filter.Tags.IsEmpty || Filter.Tags.SelectedTags.Intersect(x.Room.Tags.TagsStringSerializer.Deserialize(x.Room.SerializedTags)).Any());
        }

        private bool IsRoomBelongToTab(RoomTypeViewModel rt)
        {
            // Tab 0 takes room types that are neither house use nor lodging, tab 1 lodging types,
            // tab 2 house-use types, and any other index takes all types. For example, a type
            // flagged both lodging and house use appears on tabs 1 and 2 but never on tab 0.
            switch (_selectedIndex)
            {
                case 0: // отели
                    return !rt.IsHouseUse && !rt.IsLodging;
                case 1: // съемные
                    return rt.IsLodging;
                case 2: // служебные
                    return rt.IsHouseUse;
                default:
                    return true;
            }
        }

        protected override RoomViewModel BuildViewModel(Room model)
        {
            return new RoomViewModel(model, _context);
        }

        protected override Room CreateModel()
        {
            return new Room();
        }

        protected override Operation<List<Room>> GetAllTask()
        {
            // The task is created unstarted, with a plain Task constructor; running it is left to
            // whoever executes the operation. It lists the models of all active dictionary rooms.
            return new Operation<List<Room>>(
                "Загрузка данных шахматки",
                new System.Threading.Tasks.Task<List<Room>>(
                    () => _context.Dictionaries.Room.GetAllActive().Select(x => x.Model).ToList()
                )
            );
        }

        public ObservableCollection<NamedCommand> MainCommands
        {
            // Built on first access; order is cleaning state, repair request, then hold.
            get { return _mainCommands ?? (_mainCommands = InitializeMainCommands(new ObservableCollection<NamedCommand>())); }
        }

        ObservableCollection<NamedCommand> InitializeMainCommands(ObservableCollection<NamedCommand> coll)
        {
            coll.Add(CmdSetCleaningState);
            coll.Add(CmdCreateRepairRequest);
            coll.Add(CmdChangeBlocking);
            return coll;
        }

        public NamedCommand CmdChangeBlocking
        {
            get
            {
                return _cmdChangeBlocking ?? (_cmdChangeBlocking = new NamedCommand("TimeLineListViewModel_CmdChangeBlocking_НаУдержание".Loc(), new DelegateCommand(CmdChangeBlockingExecute, () => SelectedRooms.Any()))
                    .WithIcon("\uF05E"));
            }
        }

        private void CmdChangeBlockingExecute()
        {
            RoomStateRequest request = new RoomStateRequest(SelectedRooms.Select(r => r.Room.Id).ToArray());

            if (request.RoomIds.Any())
            {
                // The hold direction is taken from the first selected room alone: if that room is
                // not already on hold, the request asks to hold every selected room; otherwise it
                // asks to release them. Its hold comment seeds the dialog.
                request.IsHolded = SelectedRooms.First().RoomState != RoomState.HoldRoom;
                request.CurrentHoldStatusComment = SelectedRooms.First().Info.CurrentHoldStatusComment;

                var d = new SetOnHoldParametersViewModel(Dictionaries, OnCmdChangeBlockingApply,
                    SelectedRooms.Select(x => x.Info.Code).ToList(), request, Context);

                // The dialog reports back through OnCmdChangeBlockingApply, which forwards the
                // request it edited.
                Context.ModalDialogService.ShowDialog(d);
            }
        }

        private void OnCmdChangeBlockingApply(SetOnHoldParametersViewModel obj)
        {
            FireRoomStateChangeCommand(obj.Request);
        }

        public NamedCommand CmdSetCleaningState
        {
            get
            {
                return _cmdSetCleaningState ?? (_cmdSetCleaningState = new NamedCommand("SetCleaningStateParametersViewModel_SetCleaningStateParametersViewModel_СостояниеУборки".Loc(), new DelegateCommand(CmdSetCleaningStateExecute, () => SelectedRooms.Any()))
                    .WithIcon("\uF043"));
            }
        }

        private void CmdSetCleaningStateExecute()
        {
            // Collects, for each distinct room type among the selected rooms, the ids of the
            // cleaning types marked available.
            var roomTypes = SelectedRooms.Select(x => x.Room.RoomType).Distinct().Select(x => x.AvailableCleanings.Where(t => t.IsAvailable).Select(t => t.CleaningTypeId));
            // Materialised once so the sequence is not enumerated again by First and Skip.
            var roomTypeList = roomTypes as IList<IEnumerable<long>> ?? roomTypes.ToList();
            // Starts from the first type's ids and intersects the rest, leaving only cleaning
            // types every selected type offers. For example, {1,2,3} and {2,3,4} give {2,3}.
            // First() needs at least one selected room, which the command's can-execute condition
            // requires.
            var intersectTypeIds = roomTypeList.Skip(1).Aggregate(new HashSet<long>(roomTypeList.First()), (h, e) => { h.IntersectWith(e); return h; }).ToList();

            var d = new SetCleaningStateParametersViewModel(Dictionaries, OnCmdSetCleaningStateApply, intersectTypeIds, SelectedRooms.Select(x => x.Room.Code).ToList(), Context);

            Context.ModalDialogService.ShowDialog(d);
        }

        private void OnCmdSetCleaningStateApply(SetCleaningStateParametersViewModel obj)
        {
            // Room ids are read from the selection as it stands when the dialog applies, not when
            // it opened; the cleaning type id is null if none was chosen.
            FireRoomStateChangeCommand(new RoomStateRequest(SelectedRooms.Select(r => r.Room.Id).ToArray())
            {
                CleaningStatus = obj.SelectedCleaningStatus,
                CleaningTypeId = obj.SelectedCleaningType?.Id
            });
        }

        public NamedCommand CmdCreateRepairRequest
        {
            get
            {
                return _cmdCreateRepairRequest ?? (_cmdCreateRepairRequest = new NamedCommand("TimeLineListViewModel_CmdCreateRepairRequest_НаРемонт".Loc(), new DelegateCommand(CmdCreateRepairRequestExecute, () => SelectedRooms.Any()))
                    .WithIcon("\uF0AD"));
            }
        }

        private void CmdCreateRepairRequestExecute()
        {
            // The lambda supplies the default repair period: the property's current date plus its
            // night checkout time, or 12:00 when none is set, lasting one day. For example, a
            // current date at midnight gives noon to noon the next day.
            _navigationViewModel.CreateMultiRepairRequestCommand(() =>
            {
                var checkoutTime = Context.CurrentProperty.NightCheckoutTime ?? new TimeSpan(12,0,0);
                var start = Context.CurrentProperty.CurrentDate.Add(checkoutTime);

                return new RepairRequest() { StartDate = start, EndDate = start.AddDays(1) };
            }, SelectedRooms.Select(r => r.Room.Id).ToList(), null, true).Execute();
            // Clearing the selection raises the collection event, which disables the three main
            // commands until rooms are chosen again.
            SelectedRooms.Clear();
        }

        protected override void OnActivated()
        {
            // Every activation reloads the room list and status from scratch.
            RefreshRooms();
        }

        public bool TagsShown
        {
            // Always false.
            get { return false; }
        }

        public TagsWrapper SerializedTagsWrapper
        {
            get { return _serializedTags ?? (_serializedTags = new TagsWrapper("")); }
        }

        public TagsViewModel SelectedRoomsTags
        {
            get
            {
                // Built lazily over the shared SerializedTagsWrapper, scoped to the Room type and
                // the current security context.
                return _selectedRoomsTags ??
                       (_selectedRoomsTags =
                           new TagsViewModel(_context.Dictionaries, SerializedTagsWrapper, _context.SecurityContext, typeof(Room)));
            }
        }

        public NamedCommand CmdAddTags
        {
            get
            {
                // Passes false to SetRoomsTags, the same method CmdDeleteTags calls with true.
                return _cmdAddTags ?? (_cmdAddTags = new NamedCommand("Add tags".Loc(), new DelegateCommand(() => SetRoomsTags(false)))
                    .WithToolTip("Add tags to selected rooms".Loc())
                    .WithIcon("\uF067")
                    .WithIconOnly());
            }
        }

        public NamedCommand CmdDeleteTags
        {
            get
            {
                return _cmddDeleteTags ?? (_cmddDeleteTags = new NamedCommand("Delete tags".Loc(), new DelegateCommand(() => SetRoomsTags(true)))
                    .WithToolTip("Delete tags from selected rooms".Loc())
                    .WithIcon("\uF014")
                    .WithIconOnly());
            }
        }

        /// <summary>
        /// Bound to the grid's scroll position; Complete saves and restores it around each list
        /// swap.
        /// </summary>
        public int TopRowIndex
        {
            get
            {
                return _topRowIndex;
            }
            set
            {
                _topRowIndex = value;
                OnPropertyChanged(() => TopRowIndex);
            }
        }

        /// <summary>
        /// Bound to the grid's focused row; restored by Complete after each list swap.
        /// </summary>
        public int FocusedRowHandle
        {
            get
            {
                return _focusedRowHandle;
            }

            set
            {
                _focusedRowHandle = value;
                OnPropertyChanged(() => FocusedRowHandle);
            }
        }

        private void RefreshRoomsAndClearSelection()
        {
            // The refresh only starts an asynchronous load, so the selection is cleared before the
            // new statuses arrive.
            RefreshRooms();
            SelectedRooms.Clear();
        }

        private void ClearSelectedRooms()
        {
            SelectedRooms.Clear();
        }
    }
}
