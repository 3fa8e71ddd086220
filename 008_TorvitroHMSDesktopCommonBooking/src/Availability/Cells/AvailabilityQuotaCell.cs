using Torvitro.HMS.BL.Contracts.Booking.Availability;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Cells
{
    /// <summary>
    /// Cell of a room type row shown in quota mode.
    /// </summary>
    public class AvailabilityQuotaCell : AvailabilityCell
    {
        public AvailabilityQuotaCell(AvailabilityInformationItem model, long resourceId, int requiredResourcesCount)
            : base(model, resourceId)
        {
            RequiredResourcesCount = requiredResourcesCount;
        }
    }
}
