/*
 * Pairs a date range with an available count; the constructor sets both, and the public setters
 * let callers change them afterwards.
 */
namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    using Torvitro.HMS.Entities.Shared;

    public class AvailabilityInformationShortItem
    {
        public DateRange DateRange { get; set; }

        public int AvailableCount { get; set; }

        public AvailabilityInformationShortItem(DateRange dateRange, int availableCount)
        {
            DateRange = dateRange;
            AvailableCount = availableCount;
        }
    }
}
