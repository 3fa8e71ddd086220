/*
 * Presents the rooms that are free in an availability model as a selectable list for a stay, and
 * keeps the choice in the stay's RoomId rather than in this view model. The list is built lazily
 * from the model rows and narrowed by a filter view model; any filter change drops the list so the
 * next read rebuilds it. Selection reads and writes go through the stay, and a RoomId change
 * raised by the stay is relayed as a SelectedRoom change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Logging;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Prism.Commands;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Booking.BookingStay
{
    public class StayInfoRoomListViewModel : ViewModel<AvailabilityModel>
    {
        public static readonly ILog Log = LogManager.GetLogger<StayInfoRoomListViewModel>();

        private readonly ViewModelContext _context;
        private readonly bool _hideCurrentlyOccupiedRooms;
        private readonly IHasRoom _stayInfo;
        private ICommand _cmdClearRoom;
        private RoomListFilterViewModel _roomFilter;
        private List<RoomViewModelEx> _rooms;

        public StayInfoRoomListViewModel(ViewModelContext context, IHasRoom stayInfo, AvailabilityModel roomAvailabilityModel, bool hideCurrentlyOccupiedRooms)
        {
            _context = context;
            _stayInfo = stayInfo;
            UpdateModel(roomAvailabilityModel);
            _hideCurrentlyOccupiedRooms = hideCurrentlyOccupiedRooms;
            // Lets room changes made to the stay elsewhere refresh the selected row.
            _stayInfo.RoomIdChanged +=
                (sender, args) => OnPropertyChanged(nameof(SelectedRoom));
        }

        public DictionaryRegistry Dictionaries => _context.Dictionaries;

        public RoomViewModelEx FocusedRow
        {
            get => SelectedRoom;
            set
            {
                // Focusing a row moves the selection only when a room is already selected and the
                // row differs, so focusing with no selection leaves RoomId as it is; the
                // FocusedRow notice is raised in every case.
                if (value != null && SelectedRoom != null && value != SelectedRoom)
                    SelectedRoom = value;
                OnPropertyChanged(nameof(FocusedRow));
            }
        }

        public RoomViewModelEx SelectedRoom
        {
            // Returns null when the stay has no room or its room is not in the current filtered
            // list.
            get { return Rooms.SingleOrDefault(r => r.Room.Id == _stayInfo.RoomId); }
            set
            {
                if (_stayInfo.RoomId != value?.Room.Id)
                {
                    _stayInfo.RoomId = value?.Room.Id;
                    OnPropertyChanged(nameof(SelectedRoom));
                }
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public List<RoomViewModelEx> Rooms
        {
            get
            {
                return _rooms ?? (_rooms = BuildRoomsList());
            }
            set
            {
                _rooms = value;
                OnPropertyChanged(nameof(Rooms));
            }
        }
        public ICommand CmdClearRoom => _cmdClearRoom ?? (_cmdClearRoom = new DelegateCommand(CmdClearRoomExecute));

        public RoomListFilterViewModel RoomFilter =>
            _roomFilter ??
                (_roomFilter = new RoomListFilterViewModel(_context).WithPropertyChangedCallback(c =>
                {
                    Rooms = null; //будет перестроен в геттере
                }) as RoomListFilterViewModel);

        private List<RoomViewModelEx> BuildRoomsList()
        {
            var rooms = new List<RoomViewModelEx>();
            if (Model != null)
            {
                // A row is kept only if the availability data marks it free and, when occupied
                // rooms are hidden, its room has no shared booking id.
                rooms = Model.Rows.Cast<AvailabilityRowForRoom>()
                    .Where(row => !row.IsOccupied
                                  && (!_hideCurrentlyOccupiedRooms || Dictionaries.Room.Get(row.RoomId).Model.SharedBookingId == null))
                    .Select(row => new RoomViewModelEx(_context.Dictionaries.Room.Get(row.RoomId), row))
                    .ToList();

                //фильтры

                if (RoomFilter.Exposure != null) rooms = rooms.Where(r => r.Room.ExposureId == RoomFilter.Exposure.Id).ToList();

                if (RoomFilter.SelectedLocations != null && RoomFilter.SelectedLocations.Any())
                {
                    var locationIds = RoomFilter.SelectedLocations.Select(l => l.Id).ToList();
                    rooms = rooms.Where(r => locationIds.Contains(r.Room.LocationId)).ToList();
                }

                if (RoomFilter.Tags != null && RoomFilter.Tags.TagIds.Any())
                    rooms =
                        rooms.Where(r => RoomFilter.Tags.TagIds.All(tid => r.Room.Tags.Tags.Any(t => tid == t.Id))).ToList();
            }

            return rooms.ToList();
        }

        //выбирает из свободных номер, который меньше всего продавался (ну или вообще никогда)
        public void SelectFirstLeastUsedRoom()
        {
            // Least used first; a clean free room wins, otherwise any free room, otherwise null.
            var freeRooms = Rooms?.OrderBy(r => r.Room?.TimesUsed);
            var room = freeRooms.FirstOrDefault(r => !r.IsOccupied && r.Room.CleaningStatus == CleaningStatus.Clean) ??
                           freeRooms.FirstOrDefault(r => !r.IsOccupied);
            var focusedRow = room;
            // The selection is set first, so the FocusedRow setter sees the same row and only
            // raises its notice.
            SelectedRoom = room;
            FocusedRow = focusedRow;
        }

        private void CmdClearRoomExecute()
        {
            // Clearing writes null to the stay's RoomId; the FocusedRow assignment then changes
            // nothing but raises its notice.
            SelectedRoom = null;
            FocusedRow = null;
        }
    }
}
