using System;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    /// <summary>
    /// Splitting of a date range into stay ranges, called on the range.
    /// </summary>
    public static class DateRangeStayExtensions
    {
        public static StayDateRange[] BuildStayDateRanges(this DateRange dateRange, StayChargeUnit chargeUnit,
            TimeSpan? checkinTime, TimeSpan? checkoutTime)
        {
            return DateRangesHelper.BuildStayDateRanges(dateRange, chargeUnit, checkinTime, checkoutTime);
        }
    }
}
