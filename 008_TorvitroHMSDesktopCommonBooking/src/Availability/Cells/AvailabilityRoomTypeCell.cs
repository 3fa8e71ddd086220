/*
 * A cell of a room type row that takes the required count when it is built and gives its resource
 * id again as RoomTypeId.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Cells
{
    /// <summary>
    /// Cell of a room type row.
    /// </summary>
    public class AvailabilityRoomTypeCell : AvailabilityCell
    {
        public AvailabilityRoomTypeCell(AvailabilityInformationItem model, long roomTypeId, int requiredResourcesCount)
            : base(model, roomTypeId)
        {
            RequiredResourcesCount = requiredResourcesCount;
        }

        public long RoomTypeId => ResourceId;
    }
}
