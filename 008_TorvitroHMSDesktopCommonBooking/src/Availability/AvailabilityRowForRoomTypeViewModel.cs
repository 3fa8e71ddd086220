/*
 * Availability row view model for a room type, which also handles quota rows and quota mode. The
 * row picks its cell type by checking, in order, a quota resource, then quota mode, then the base
 * default. The room type is read from the dictionary on each access, and every built cell is
 * tagged with that room type's parent id.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Shared;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    /// <summary>
    /// Строка в Availability для RoomType или Room (вариант из табличной части документа)
    /// </summary>
    public class AvailabilityRowForRoomTypeViewModel : AvailabilityRowViewModel
    {
        private readonly bool _quotaMode;

        public AvailabilityRowForRoomTypeViewModel(AvailabilityRow model, DictionaryRegistry dictionaries, DateRange[] dateRanges, DateRange selectedDateRange, int requiredRoomsCount, bool quotaMode) 
            : base(model, dictionaries, dateRanges, selectedDateRange, requiredRoomsCount)
        {
            _quotaMode = quotaMode;
        }

        /// <summary>
        /// Returns null when the resource id is not in the room type dictionary.
        /// </summary>
        public virtual int? RoomsCount => RoomType?.RoomsCount;

        public RoomTypeViewModel RoomType => Dictionaries.RoomType.Get(ResourceId);

        QuotaSimpleViewModel _quota;

        public QuotaSimpleViewModel Quota
        {
            get
            {
                if (_quota != null)
                    return _quota;

                // Only quota resources get a quota view model, which is created once and reused;
                // for other rows this returns null on every read.
                var quotaResource = Model.Resource as AvailabilityQuotaResource;
                if(quotaResource != null)
                {
                    _quota = new QuotaSimpleViewModel(quotaResource.Quota);
                    return _quota;
                }

                return null;
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The matrix sets this for every row each time the selected cell changes, so the
                // early return skips notices for rows whose state stays the same.
                if(_isSelected == value)
                    return;

                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        protected override AvailabilityCell BuildCell(AvailabilityInformationItem item)
        {
            AvailabilityCell cell;

            // A quota resource row always uses the overall quota cell, even when the matrix is not
            // in quota mode.
            if(Quota != null)
	        {
                cell = new AvailabilityQuotaOverallCell(item, ResourceId);
	        }
            else if(_quotaMode)
            {
                // In quota mode, ordinary rows get quota cells that take the required resource
                // count.
                cell = new AvailabilityQuotaCell(item, ResourceId, RequiredResourcesCount);
            }
            else
            {
                cell = base.BuildCell(item);
            }

            return cell;
        }

        /// <summary>
        /// Stamps each cell with the room type's parent id when the room type is in the
        /// dictionary.
        /// </summary>
        protected override List<AvailabilityCell> BuildRowItems()
        {
            var result = base.BuildRowItems();
            var roomType = RoomType;
            if (roomType == null)
                return result;
            foreach (var availabilityCellBase in result)
                availabilityCellBase.ParentResourceId = roomType.ParentRoomTypeId;
            return result;
        }
    }
}
