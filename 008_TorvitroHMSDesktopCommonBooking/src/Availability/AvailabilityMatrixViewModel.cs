/*
 * Presents a discrete availability model as a grid of rows by resource and columns by date range,
 * rebuilding both lazily from the current model. Rows come from the model after three optional
 * filters: fixed room type ids, room type categories and a tag picked in a filter list taken from
 * the room type tag dictionary. Each column binds to the cell at its index in every row and may
 * carry header totals summed over all model rows. Setting a filter, the categories or the model
 * drops the cached rows so the next read of Rows rebuilds them. Selecting a cell marks the
 * matching rows and enables a command that opens the booking list for that cell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Filter;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation.Links;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    public class AvailabilityMatrixViewModel : ViewModel<DiscreteAvailabilityModel>, IAvailabilityRowFactory
    {
        public AvailabilityMatrixViewModel(string resourceName, ViewModelContext context, DiscreteAvailabilityModel availabilityMatrixModel, DateRange highlightDateRange, int requiredRoomsCount, bool quotaMode = false, long[] roomTypeIds = null)
        {
            // The fields are set before UpdateModel because building rows and columns reads the
            // highlight range, required count, quota mode and room type ids.
            ResourceName = resourceName;
            // By default the view model builds rows itself through its explicit interface
            // implementation; another factory can be assigned before Rows is first read.
            RowFactory = this;
            Context = context;
            DateRange = availabilityMatrixModel.DateRange;
            _highlightDateRange = highlightDateRange;
            _requiredResourcesCount = requiredRoomsCount;
            _quotaMode = quotaMode;
            _roomTypeIds = roomTypeIds;

            UpdateModel(availabilityMatrixModel);
        }

        private int _requiredResourcesCount;

        private readonly bool _quotaMode;

        private readonly long[] _roomTypeIds;

        public long[] RoomTypeCategoriesIds
        {
            get { return _roomTypeCategoriesIds; }
            set
            {
                _roomTypeCategoriesIds = value;
                // Clearing the cache makes the next read of Rows apply the new category filter.
                _rows = null;
                OnPropertyChanged(() => Rows);
            }
        }

        private long[] _roomTypeCategoriesIds;

        public DateRange DateRange { get; }

        public ViewModelContext Context { get; }

        /// <summary>
        /// Необходимое количество несгруппированных ресурсов (для создания пересечений)
        /// </summary>
        public int RequiredResourcesCount
        {
            get { return _requiredResourcesCount; }
            set
            {
                if (_requiredResourcesCount == value) return;
                _requiredResourcesCount = value;

                // Reading Rows here may build them; new rows already get the updated count because
                // the field is assigned first.
                if (Rows != null)
                    foreach (var row in Rows)
                        row.RequiredResourcesCount = _requiredResourcesCount;

                OnPropertyChanged(() => RequiredResourcesCount);
            }
        }

        private List<AvailabilityFilterItem> _availFilterItems;

        public List<AvailabilityFilterItem> AvailFilterItems
        {
            get
            {
                // A filter is offered only when there are at least two rows, since filtering a
                // single row changes nothing.
                if (Rows == null || Rows.Count <= 1)
                    return null;

                if (_availFilterItems != null)
                    return _availFilterItems;

                var roomTypeEntity = Context.Dictionaries.EntityType.GetEntityTypeForEntity<RoomType>()?.Id ?? 0;
                // Takes the first active room type tag group linked to the RoomType entity type
                // that either has no department limit or includes the current user's department.
                var roomTypesTg = Context.Dictionaries.TagGroup.FirstOrDefault(
                    tg => tg.TagGroupType == TagGroupType.RoomTypeTag
                    && tg.IsActive
                    && tg.TagGroupEntityTypes.Any(tgt => tgt.EntityTypeId == roomTypeEntity)
                    && (tg.Departments == null || !tg.Departments.Any() || tg.Departments.Any(d => d.Id == Context.SecurityContext.CurrentPrincipal.UserProfile.DepartmentId)));
                if (roomTypesTg?.AllTags == null || !roomTypesTg.AllTags.Any(t => t.IsActive))
                    return null;

                // Only active tags become items, and the "All" item with a null Tag goes in at
                // index 0, so choosing it turns off tag filtering in Rows.
                _availFilterItems = new List<AvailabilityFilterItem>(
                    roomTypesTg.AllTags.Where(t => t.IsActive)
                        .Select(t => new AvailabilityFilterItem {Title = t.Code, Tag = t}));
                _availFilter = new AvailabilityFilterItem {Title = "All".Loc()};
                _availFilterItems.Insert(0, _availFilter);

                // A tag counts as preset when its id appears as "/id/" in the user's serialized
                // tags; for example tag 12 matches a string containing "/12/". If no item matches,
                // which happens when the tag is inactive, "All" stays selected.
                var presetFilter = roomTypesTg.AllTags.FirstOrDefault(
                    t => Context.SecurityContext.CurrentPrincipal.User.SerializedTags?.Contains(
                             $"/{t.Id}/") == true);
                if (presetFilter != null)
                {
                    _availFilter = _availFilterItems.FirstOrDefault(f => f.Tag == presetFilter) ?? _availFilter;
                    // Drops the rows built before the preset was known so that they are rebuilt
                    // with the tag filter.
                    Rows = null;
                }

                return _availFilterItems;
            }
        }

        private AvailabilityFilterItem _availFilter;

        public AvailabilityFilterItem AvailFilter
        {
            get { return _availFilter; }
            set
            {
                _availFilter = value;
                OnPropertyChanged(() => AvailFilter);
                // Rows are cleared after the change notice so the grid reads a list rebuilt with
                // the new tag.
                Rows = null;
            }
        }

        public bool ShowHeaderSummary { get; set; } = true;

        public string ResourceName { get; }

        public IAvailabilityRowFactory RowFactory { get; set; }

        private ObservableCollection<AvailabilityRowViewModel> _rows;

        public ObservableCollection<AvailabilityRowViewModel> Rows
        {
            get
            {
                // Rows are built only once a model exists; otherwise the getter returns null.
                if (_rows == null && Model != null)
                {
                    var rows = Model.Rows.AsEnumerable();
                    // The filters run in order and each narrows the one before; for example, with
                    // room type ids {5, 7} and model rows for 5, 6 and 7, only 5 and 7 go on to
                    // the category and tag filters.
                    if (_roomTypeIds != null && _roomTypeIds.Any())
                        rows = rows.Where(r => _roomTypeIds.Contains(r.Resource.ResourceId));
                    if (RoomTypeCategoriesIds != null && RoomTypeCategoriesIds.Any())
                        rows = rows.Where(r =>
                        {
                            // Rows whose resource is not found in the room type dictionary are
                            // dropped by the category filter and by the tag filter.
                            var roomTypeViewModel = Context.Dictionaries.RoomType.Get(r.Resource.ResourceId);
                            return roomTypeViewModel != null && RoomTypeCategoriesIds.Contains(roomTypeViewModel.RoomTypeCategoryId);
                        });
                    if (AvailFilter?.Tag != null)
                        rows = rows.Where(r =>
                            Context.Dictionaries.RoomType.Get(r.Resource.ResourceId)
                                ?.Tags.Tags.Any(t => t.Id == ((TagViewModel) AvailFilter.Tag).Id) == true);

                    // Each remaining model row is turned into a view model through RowFactory, so
                    // a replacement factory decides the row types.
                    _rows = new ObservableCollection<AvailabilityRowViewModel>(
                        rows.Select(RowFactory.BuildRowViewModel));
                }
                return _rows;
            }
            set
            {
                _rows = value;
                OnPropertyChanged(() => Rows);
            }
        }

        public bool HasAnyTags
        {
            get { return Rows != null && Rows.Any(a => a.HasAnyTags); }
        }

        private ObservableCollection<ColumnDefinition> _columns;
        /// <summary>
        /// Columns are built on first read and cached until OnModelUpdated clears them, so
        /// ShowHeaderSummary must be set before the first read.
        /// </summary>
        public ObservableCollection<ColumnDefinition> Columns => _columns ?? (_columns = InitializeColumns());

        private DateRange _highlightDateRange;

        public DateRange HighlightDateRange
        {
            get { return _highlightDateRange; }
            set
            {
                _highlightDateRange = value;
                OnPropertyChanged(() => HighlightDateRange);

                UpdateCellFallsInRangeProperty();
            }
        }

        private void UpdateCellFallsInRangeProperty()
        {
            // A null highlight range sets FallsInRange to false on every cell; otherwise a cell is
            // flagged when its date range overlaps the highlight range.
            foreach (var row in Rows)
                foreach (var cell in row.Items)
                    cell.FallsInRange = HighlightDateRange != null && _highlightDateRange.OverlapsWith(cell.DateRange);
        }

        private string _title;

        [UiAspect]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged(() => Title);
            }
        }

        AvailabilityRowViewModel IAvailabilityRowFactory.BuildRowViewModel(AvailabilityRow row)
        {
            // Room rows get the room view model, which has no quota mode; every other row gets the
            // room type view model with the matrix's quota mode. Both receive the current
            // highlight range and required count.
            var roomRow = row as AvailabilityRowForRoom;
            if (roomRow != null)
                return new AvailabilityRowForRoomViewModel(roomRow, Context.Dictionaries, Model.DateRanges,
                    _highlightDateRange, _requiredResourcesCount);
            else
                return new AvailabilityRowForRoomTypeViewModel(row, Context.Dictionaries, Model.DateRanges,
                    _highlightDateRange, _requiredResourcesCount, _quotaMode);
        }

        private ObservableCollection<ColumnDefinition> InitializeColumns()
        {
            if (Model == null)
                return null;

            var cols = new ObservableCollection<ColumnDefinition>();
            // One column is built per model date range, and index i also selects the i-th item of
            // each model row.
            for (var i = 0; i < Model.DateRanges.Length; i++)
            {
                var colHeaderModel = GetHeaderModel(i, Model.DateRanges[i]);

                // Header totals are skipped for hourly intervals, in quota mode, or when
                // ShowHeaderSummary is off.
                if (Model.Interval != DateInterval.Hour && !_quotaMode && ShowHeaderSummary)
                {
                    var totalAvail = 0;
                    var totalAvailPlaces = 0;
                    var totalOccupied = 0;
                    var totalOccupiedPlaces = 0;

                    // Quota rows and rows whose room type is not in the dictionary are left out of
                    // the totals.
                    foreach (var row in Model.Rows.Where(r => !(r.Resource is AvailabilityQuotaResource)))
                    {
                        var roomTypeViewModel = Context.Dictionaries.RoomType.Get(row.Resource.ResourceId);
                        if (roomTypeViewModel == null)
                            continue;
                        var item = row.Items[i];
                        // Room-type-structured types add only places (count times
                        // StandardGuestCount), room-structured types add only rooms, and any other
                        // structure adds both. For example, 3 free units of a RoomType type with 2
                        // standard guests add 6 places and no rooms, while 4 free units of a Room
                        // type add 4 rooms.
                        if (roomTypeViewModel.Structure == RoomTypeStructure.RoomType)
                        {
                            totalAvailPlaces += item.TotalAvailableCount * roomTypeViewModel.StandardGuestCount;
                            totalOccupiedPlaces += item.TotalOccupied * roomTypeViewModel.StandardGuestCount;
                        }
                        else if (roomTypeViewModel.Structure == RoomTypeStructure.Room)
                        {
                            totalAvail += item.TotalAvailableCount;
                            totalOccupied += item.TotalOccupied;
                        }
                        else
                        {
                            totalAvail += item.TotalAvailableCount;
                            totalOccupied += item.TotalOccupied;
                            totalAvailPlaces += item.TotalAvailableCount * roomTypeViewModel.StandardGuestCount;
                            totalOccupiedPlaces += item.TotalOccupied * roomTypeViewModel.StandardGuestCount;
                        }
                    }

                    colHeaderModel.TotalAvailable = totalAvail;
                    colHeaderModel.TotalPlacesAvailable = totalAvailPlaces;

                    colHeaderModel.TotalOccupied = totalOccupied;
                    colHeaderModel.TotalPlacesOccupied = totalOccupiedPlaces;
                }

                // The binding path Items[i] ties this column to each row's cell at the same index,
                // so row cells must follow the order of Model.DateRanges.
                var col = new ColumnDefinition
                {
                    Header = colHeaderModel,
                    HeaderTextAlignment = TextAlignment.Center,
                    DataMemberBinding = new Binding($"Items[{i}]"),
                    CellTemplateSelectorName = "CellTemplateSelector"
                };

                // With no highlight range and outside quota mode, a fixed simple cell template
                // replaces the template selector.
                if (HighlightDateRange == null && !_quotaMode)
                {
                    col.CellTemplateSelectorName = null;
                    col.CellTemplateName = "ItemSimpleCell";
                }

                cols.Add(col);
            }
            return cols;
        }

        protected virtual AvailabilityColumnHeader GetHeaderModel(int index, DateRange dateRange)
        {
            // Hourly intervals get an hourly header that also receives the column index; all other
            // intervals get a plain date-range header. Subclasses can override this.
            return Model.Interval != DateInterval.Hour ? new AvailabilityColumnHeader(dateRange) : new HourlyAvailabilityColumnHeader(index, dateRange, true);
        }

        public AvailabilityCell CurrentCell
        {
            get { return _currentCell; }
            set
            {
                _currentCell = value;
                // The command's enabled state depends on CurrentCell, so it is refreshed as soon
                // as the cell changes.
                CmdGotoReservation.RaiseCanExecuteChanged();
                OnPropertyChanged(() => CurrentCell);
                OnSelectedCellChanged();
            }
        }

        private AvailabilityCell _currentCell;

        public event EventHandler SelectedCellChanged;

        private void OnSelectedCellChanged()
        {
            // Room rows derive from the room type row type, so they are included; a row is
            // selected when its resource id equals the current cell's, and all rows are cleared
            // when no cell is current.
            foreach (var row in Rows.OfType<AvailabilityRowForRoomTypeViewModel>())
                row.IsSelected = row.ResourceId == CurrentCell?.ResourceId;

            SelectedCellChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnModelUpdated()
        {
            // Replacing missing rows with an empty array keeps the row filters and column totals
            // from reading a null collection.
            if (Model.Rows == null)
                Model.Rows = new AvailabilityRow[0];

            // Dropping both caches makes Rows and Columns rebuild from the new model on their next
            // read.
            _rows = null;
            _columns = null;
        }

        public ObservableCollection<NamedCommand> ContextCommands
        {
            get
            {
                // Commands are created on first read, and the same collection is returned
                // afterwards.
                if (_contextCommands == null)
                {
                    _contextCommands = new ObservableCollection<NamedCommand>();
                    InitializeContextCommands(_contextCommands);
                }
                return _contextCommands;
            }
        }

        private ObservableCollection<NamedCommand> _contextCommands;

        private NamedCommand _cmdGotoReservation;

        public NamedCommand CmdGotoReservation
            => _cmdGotoReservation ?? (_cmdGotoReservation = new NamedCommand("To reservations list…".Loc(), new DelegateCommand(CmdGotoReservationListExecute, CmdGotoReservationListCanExecute)));

        private void InitializeContextCommands(ObservableCollection<NamedCommand> contextCommands)
        {
            contextCommands.Add(CmdGotoReservation);
        }

        private bool CmdGotoReservationListCanExecute()
        {
            return CurrentCell != null;
        }

        private void CmdGotoReservationListExecute()
        {
            // Navigation happens only for room type cells; any other current cell leaves the
            // command doing nothing. The booking list is filtered by the cell's date range and the
            // room type's code.
            var roomTypeCell = CurrentCell as AvailabilityRoomTypeCell;
            if (roomTypeCell != null)
            {
                var rt = Context.Dictionaries.RoomType.Get(roomTypeCell.RoomTypeId);
                Context.HyperlinkManager.Navigate(new HyperlinkUri(HyperlinkGenerator.BookingListViewModel_SetFilter(CurrentCell.DateRange.DateTimeFrom, CurrentCell.DateRange.DateTimeTo, null, null, null, null, null, null, rt.Code)));
            }
        }
    }
}
