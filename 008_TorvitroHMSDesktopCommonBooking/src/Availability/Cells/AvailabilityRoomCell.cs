/*
 * Cell for a single room's availability item; it adds nothing to the base cell.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Cells
{
    public class AvailabilityRoomCell : AvailabilityCell
    {
        public AvailabilityRoomCell(AvailabilityInformationItem model, long resourceId)
            : base(model, resourceId)
        {
        }
    }
}
