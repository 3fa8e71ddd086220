/*
 * Loads the availability of one room type over a fixed date range, with details, and turns it into
 * three lazily built lists for a diagnostics card: occupation entries, a per-range summary and
 * per-room occupation. GetLoadOperation supplies the load request, and the loaded Model is then
 * read by the OccupationDetails, Summary and OccupiedRooms getters. Each getter first calls
 * ResetCachesIfModelChanged, so a newly loaded model instance drops the cached lists and they are
 * rebuilt on the next read. Summary is derived from OccupationDetails, so both depend on the same
 * matching row of the model.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability.Details;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Diagnostics
{
    public class DiagnosticsViewModel : CardViewModel<AvailabilityModel>
    {
        private readonly ViewModelContext _context;
        private readonly IAvailabilityServiceAsync _availabilityService;
        /// <summary>
        /// The range and room type are fixed at construction, and the load request, the filters and
        /// the display text all use these same values.
        /// </summary>
        private readonly DateRange _dateRange;
        private readonly long _roomType;

        public DiagnosticsViewModel(ViewModelContext context, IAvailabilityServiceAsync availabilityService, DateRange dateRange, long roomType)
            : base(context.TaskManager, context.ModalDialogService, true)
        {
            _context = context;
            _availabilityService = availabilityService;
            _dateRange = dateRange;
            _roomType = roomType;
        }

        private List<OccupationMatrixItemViewModel> _occupationDetails;
        private DateRangeViewModel _dateRangeViewModel;
        private List<SummaryItemModel> _summary;
        private List<OccupiedRoomViewModel> _occupiedRooms;
        /// <summary>
        /// Model instance the cached lists were built from, compared by reference only.
        /// </summary>
        private AvailabilityModel _cachedModel;

        private void ResetCachesIfModelChanged()
        {
            // The same instance means the caches still hold. Any other instance, including null
            // after a model was loaded, clears the three lists. The date range view model is not
            // part of this reset.
            if (ReferenceEquals(_cachedModel, Model)) return;
            _cachedModel = Model;
            _occupationDetails = null;
            _summary = null;
            _occupiedRooms = null;
        }

        public DateRangeViewModel DateRange
        {
            // Created on first read and kept; its callback calls ReloadModel(true).
            get { return _dateRangeViewModel ?? (_dateRangeViewModel = new DateRangeViewModel(_dateRange, () => ReloadModel(true))); }
        }

        public RoomTypeViewModel RoomType
        {
            get { return _context.Dictionaries.RoomType.Get(_roomType); }
        }

        public string DateSpan
        {
            get
            {
                return DateTimeFormatter.GetDateTimeSpan(_dateRange.DateTimeFrom, _dateRange.DateTimeTo);
            }
        }

        public override string DisplayName { get { return "Availability".Loc() + " " + RoomType.Code; } }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public List<OccupationMatrixItemViewModel> OccupationDetails
        {
            get
            {
                ResetCachesIfModelChanged();
                // Stays null when there is no model or no row for the room type, and is then
                // retried on the next read.
                if (_occupationDetails == null && Model != null)
                {
                    var roomData = Model.Rows.FirstOrDefault(r => r.Resource.ResourceId == _roomType);
                    if (roomData != null)
                    {
                        _occupationDetails = new List<OccupationMatrixItemViewModel>();
                        foreach (var item in roomData.Items)
                        {
                            // For each bucket item, only occupation entries that overlap the
                            // requested range are kept. Each is paired with the bucket's own date
                            // range rather than the entry's.
                            _occupationDetails.AddRange(item.OccupationItems.Where(oi => oi.DateRange.OverlapsWith(_dateRange))
                                .Select(oi => new OccupationMatrixItemViewModel(item.DateRange, oi, _context.Dictionaries)));
                        }
                    }
                }
                
                return _occupationDetails;
            }
            set
            {
                // The reset runs first so that a later model check does not discard the value just
                // assigned.
                ResetCachesIfModelChanged();
                _occupationDetails = value;
                OnPropertyChanged("OccupationDetails");
            }
        }

        private bool IsSelectedRoomTypeRow(AvailabilityRow r)
        {
            return r.Resource.ResourceId == _roomType;
        }

        public List<SummaryItemModel> Summary
        {
            get
            {
                ResetCachesIfModelChanged();
                // BuildSummary returns null when OccupationDetails is null; nothing is cached
                // then, and the next read builds again.
                return _summary ?? (_summary = BuildSummary());
            }
        }

        /// <summary>
        /// Builds one row per pair of bucket range and room type. Reservations counts reservations
        /// outside any quota, and BlocksReservations counts those under a quota. InBlocks and
        /// BlocksReleased split quota block counts by sign, so BlocksReleased is zero or negative.
        /// DistinctRooms counts room codes, using the parent room's code where there is one, so
        /// reservations in two child rooms of parent 101 give 1.
        /// </summary>
        private List<SummaryItemModel> BuildSummary()
        {
            return OccupationDetails
                ?.GroupBy(od => new {DateRange = od.AvailabilityRange.Model, RoomTypeId = od.RoomType.Id})
                .Select(r => new SummaryItemModel(r.Key.DateRange, _context.Dictionaries.RoomType.Get(r.Key.RoomTypeId).Code,
                    r.Where(oi => oi.QuotaId == null && oi.Kind == OccupationMatrixKind.Reservation).Sum(oi => oi.Count),
                    r.Where(oi => oi.QuotaId != null && oi.Kind == OccupationMatrixKind.Block && oi.Count > 0).Sum(oi => oi.Count),
                    r.Where(oi => oi.QuotaId != null && oi.Kind == OccupationMatrixKind.Reservation).Sum(oi => oi.Count),
                    r.Where(oi => oi.QuotaId != null && oi.Kind == OccupationMatrixKind.Block && oi.Count < 0).Sum(oi => oi.Count),
                    r.Where(oi => oi.Kind == OccupationMatrixKind.OutOfOrder).Sum(oi => oi.Count),
                    r.Where(oi => oi.Kind == OccupationMatrixKind.OutOfInventory).Sum(oi => oi.Count),
                    r.Where(oi => oi.Kind == OccupationMatrixKind.Reservation && oi.Room != null)
                        .Select(oi => (oi.Room.ParentRoom ?? oi.Room).Code).Distinct().Count(),
                    r.Where(oi => oi.Kind == OccupationMatrixKind.TotalAvailable).Sum(oi => oi.Count)))
                .ToList();
        }

        /// <summary>
        /// A room belongs when its own type matches, when its parent room's type matches, or, for a
        /// top-level room, when any child room has the type.
        /// </summary>
        private bool BelongsToRoomType(RoomViewModel r)
        {
            return r.RoomTypeId == _roomType || (r.ParentRoomId != null && _context.Dictionaries.Room.Get(r.ParentRoomId).RoomTypeId == _roomType)
                || (r.ParentRoomId == null && r.ChildRooms != null && r.ChildRooms.Any(cr => cr.RoomTypeId == _roomType));
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public List<OccupiedRoomViewModel> OccupiedRooms
        {
            get
            {
                // Built once per loaded model; returns null without caching when no row matches, so a
                // later read retries.
                ResetCachesIfModelChanged();
                if (_occupiedRooms == null && Model != null)
                {
                    var roomData = Model.Rows.FirstOrDefault(IsSelectedRoomTypeRow);
                    if (roomData == null) return null;

                    _occupiedRooms = new List<OccupiedRoomViewModel>();

                    foreach (var item in roomData.Items)
                    {
                        // Records of this bucket already shown, so the last loop adds only the
                        // leftovers; it starts empty for each bucket.
                        HashSet<RoomOccupationDetailedRecord> usedRecords = new HashSet<RoomOccupationDetailedRecord>();
                        foreach (var room in _context.Dictionaries.Room.GetAllActive().Where(BelongsToRoomType))
                        {
                            var occupationRecord = item.OccupiedRooms.FirstOrDefault(r => r.RoomId == room.Id);
                            if (occupationRecord != null)
                                usedRecords.Add(occupationRecord);
                            // Rooms with no record still get a row, built from an empty occupation
                            // record, so every matching active room appears in each bucket.
                            var rec = occupationRecord ?? new RoomOccupationDetailedRecord(room.Id, room.RoomTypeId, new OccupationItemDto());
                            _occupiedRooms.Add(new OccupiedRoomViewModel(item.DateRange, rec, _context));
                        }

                        // Records with RoomId 0 are not tied to a room and are listed after the
                        // room rows.
                        foreach (var or in item.OccupiedRooms.Where(r => r.RoomId == 0))
                        {
                            usedRecords.Add(or);
                            _occupiedRooms.Add(new OccupiedRoomViewModel(item.DateRange, or, _context));
                        }

                        // Remaining records are appended last, such as a second record for the
                        // same room or one for a room outside the active matching set.
                        foreach (var or in item.OccupiedRooms.Where(r => !usedRecords.Contains(r)))
                        {
                            _occupiedRooms.Add(new OccupiedRoomViewModel(item.DateRange, or, _context));
                        }
                    }
                }

                return _occupiedRooms;
            }
        }

        protected override Operation<AvailabilityModel> GetLoadOperation()
        {
            // Requests the current property, the fixed range and only this room type, with details
            // included.
            var request = new AvailabilityForRoomTypeRequest(_context.CurrentProperty.Id, _dateRange) {RoomTypeIds = new[] {_roomType}, IncludeDetails = true};
            return new Operation<AvailabilityModel>("Find availability".Loc(), 
                _availabilityService.GetAvailabilityForRoomTypesAsync(request));
        }

        protected override void InitializeMainCommands(System.Collections.ObjectModel.ObservableCollection<System.Windows.Input.ICommand> mainCommands)
        {
            base.InitializeMainCommands(mainCommands);
            // Clearing after the base call removes whatever commands the base added, leaving the
            // card with none.
            mainCommands.Clear();
        }
    }
}
