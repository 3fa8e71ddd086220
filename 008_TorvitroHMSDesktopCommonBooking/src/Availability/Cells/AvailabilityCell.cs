using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Cells
{
    /// <summary>
    /// One cell of an availability row: the availability of one resource over one column's date range.
    /// </summary>
    public class AvailabilityCell : ViewModel<AvailabilityInformationItem>
    {
        private bool _fallsInRange;
        private int _requiredResourcesCount;

        public AvailabilityCell(AvailabilityInformationItem model, long resourceId)
            : this(resourceId)
        {
            UpdateModel(model);
        }

        protected AvailabilityCell(long resourceId)
        {
            ResourceId = resourceId;
        }

        public long ResourceId { get; }

        public long? ParentResourceId { get; set; }

        public DateRange DateRange => Model?.DateRange;

        /// <summary>
        /// Cell overlaps the highlighted (requested) date range.
        /// </summary>
        public bool FallsInRange
        {
            get { return _fallsInRange; }
            set
            {
                if (_fallsInRange == value) return;
                _fallsInRange = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Resources the booking needs from this cell.
        /// </summary>
        public int RequiredResourcesCount
        {
            get { return _requiredResourcesCount; }
            set
            {
                if (_requiredResourcesCount == value) return;
                _requiredResourcesCount = value;
                OnPropertyChanged();
            }
        }
    }
}
