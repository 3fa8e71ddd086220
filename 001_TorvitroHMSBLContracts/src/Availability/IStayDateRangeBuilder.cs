/*
 * Turns one DateRange into an array of StayDateRange, given a charge unit and optional check-in
 * and check-out times.
 */
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    public interface IStayDateRangeBuilder
    {
        StayDateRange[] BuildStayDateRanges(DateRange dateRange, StayChargeUnit chargeUnit, System.TimeSpan? checkinTime, System.TimeSpan? checkoutTime);
    }
}
