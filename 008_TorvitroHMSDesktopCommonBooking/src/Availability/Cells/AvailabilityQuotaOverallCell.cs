using Torvitro.HMS.BL.Contracts.Booking.Availability;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Cells
{
    /// <summary>
    /// Cell of a quota row: the quota's own totals, with nothing required of it.
    /// </summary>
    public class AvailabilityQuotaOverallCell : AvailabilityQuotaCell
    {
        public AvailabilityQuotaOverallCell(AvailabilityInformationItem model, long resourceId)
            : base(model, resourceId, 0)
        {
        }
    }
}
