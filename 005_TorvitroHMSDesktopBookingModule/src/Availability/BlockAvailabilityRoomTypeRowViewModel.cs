/*
 * Row view model for block availability that swaps room-type cells for dummy cells with the same
 * resource id. All other cells built by the base row pass through unchanged.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    public class BlockAvailabilityRoomTypeRowViewModel : AvailabilityRowForRoomTypeViewModel
    {
        public BlockAvailabilityRoomTypeRowViewModel(AvailabilityRow model, DictionaryRegistry dictionaries, DateRange[] dateRanges, DateRange selectedDateRange, int requiredRoomsCount, bool quotaMode)
            : base(model, dictionaries, dateRanges, selectedDateRange, requiredRoomsCount, quotaMode)
        {

        }

        protected override AvailabilityCell BuildCell(AvailabilityInformationItem item)
        {
            var cell = base.BuildCell(item);

            // Only AvailabilityRoomTypeCell instances are replaced; the dummy keeps the resource
            // id so the cell still maps to its resource.
            if (cell is AvailabilityRoomTypeCell)
                return new AvailabilityDummyCell(cell.ResourceId);

            return cell;
        }

        /// <summary>
        /// A separator is shown exactly when the row has no quota.
        /// </summary>
        public override bool Separator => Quota == null;
    }
}
