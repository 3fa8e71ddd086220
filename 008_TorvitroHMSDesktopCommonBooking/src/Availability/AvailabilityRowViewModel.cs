/*
 * Turns one availability model row into a list of cells, one per matrix date range, for the matrix
 * to show. The cells are built lazily on the first read of Items and cached. They are dropped
 * whenever the model is replaced, so the next read rebuilds them from the new model. Each cell is
 * flagged when its date range overlaps the highlighted range, and a change of the required count
 * is pushed into cells already built. Subclasses choose the cell type through BuildCell and can
 * reshape the list through BuildRowItems.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    /// <summary>
    /// Строка в Availability: одна ячейка на каждый интервал дат матрицы, в том же порядке
    /// </summary>
    public class AvailabilityRowViewModel : ViewModel<AvailabilityRow>
    {
        /// <summary>
        /// Column date ranges, handed with the model to AvailabilityInfoProjector.Project to build
        /// the cells.
        /// </summary>
        private readonly DateRange[] _dateRanges;
        /// <summary>
        /// Highlighted date range; when null, FallsInRange stays false on every cell.
        /// </summary>
        private readonly DateRange _selectedDateRange;
        private int _requiredResourcesCount;
        private List<AvailabilityCell> _items;

        public AvailabilityRowViewModel(AvailabilityRow model, DictionaryRegistry dictionaries, DateRange[] dateRanges, DateRange selectedDateRange, int requiredRoomsCount)
        {
            Dictionaries = dictionaries;
            _dateRanges = dateRanges;
            _selectedDateRange = selectedDateRange;
            _requiredResourcesCount = requiredRoomsCount;
            UpdateModel(model);
        }

        public DictionaryRegistry Dictionaries { get; }

        public long ResourceId => Model.Resource.ResourceId;

        /// <summary>
        /// Row drawn as a separator between groups of rows.
        /// </summary>
        public virtual bool Separator => false;

        /// <summary>
        /// Service resources count as having no tags. For other resources the room type entry is
        /// looked up by ResourceId, and a missing entry or tags object ends the null-conditional
        /// chain, which then compares unequal to true.
        /// </summary>
        public bool HasAnyTags => !(Model.Resource is AvailabilityServiceResource)
                                  && Dictionaries.RoomType.Get(ResourceId)?.Tags?.Tags.Any() == true;

        public int RequiredResourcesCount
        {
            get { return _requiredResourcesCount; }
            set
            {
                // Equal values return early, so no notification fires and the cell loop does not
                // run.
                if (_requiredResourcesCount == value) return;
                _requiredResourcesCount = value;
                // Cells not built yet need nothing here: BuildCell reads RequiredResourcesCount
                // when they are built.
                if (_items != null)
                    foreach (var cell in _items)
                        cell.RequiredResourcesCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built on the first read and cached until OnModelUpdated clears it.
        /// </summary>
        public List<AvailabilityCell> Items => _items ?? (_items = BuildRowItems());

        /// <summary>
        /// The model's items are aggregated over the matrix date ranges, so rows kept per item
        /// (rooms) line up with the columns too.
        /// </summary>
        protected virtual List<AvailabilityCell> BuildRowItems()
        {
            var items = AvailabilityInfoProjector.Project(_dateRanges, Model).Select(BuildCell).ToList();
            // A cell is in range only when both the highlighted range and the cell's range exist
            // and overlap.
            foreach (var cell in items)
                cell.FallsInRange = _selectedDateRange != null && cell.DateRange != null && _selectedDateRange.OverlapsWith(cell.DateRange);
            return items;
        }

        protected virtual AvailabilityCell BuildCell(AvailabilityInformationItem item)
        {
            return new AvailabilityRoomTypeCell(item, ResourceId, RequiredResourcesCount);
        }

        protected override void OnModelUpdated()
        {
            // Clearing the cache makes the next read of Items rebuild from the new model with the
            // current required count.
            _items = null;
            base.OnModelUpdated();
        }
    }
}
