/*
 * Availability row for a single room. It reuses the room type row with quota mode turned off,
 * reports a fixed room count of 1, reads its parent room type id once when it is built, and makes
 * every cell a room cell.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Cells;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{ 
    /// <summary>
    /// Строка в Availability для Room
    /// </summary>
    public class AvailabilityRowForRoomViewModel : AvailabilityRowForRoomTypeViewModel
    {
        public AvailabilityRowForRoomViewModel(AvailabilityRowForRoom model, DictionaryRegistry dictionaries, DateRange[] dateRanges, DateRange selectedDateRange, int requiredRoomsCount) 
            : base(model, dictionaries, dateRanges, selectedDateRange, requiredRoomsCount, false)
        {
            // This is null when the room is not in the room type dictionary or has no parent.
            ParentRoomTypeId = Dictionaries.RoomType.Get(ResourceId)?.ParentRoomTypeId;
        }

        public override int? RoomsCount => 1;

        public long? ParentRoomTypeId { get; }

        protected override AvailabilityCell BuildCell(AvailabilityInformationItem item)
        {
            // Replaces the room type row's quota and default cell choice, so a room row never gets
            // quota cells.
            return new AvailabilityRoomCell(item, ResourceId);
        }
    }
}
