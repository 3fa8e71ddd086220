/*
 * Builds the default stay segments used through DateRangesHelper. It makes an optional early
 * check-in segment, then a first segment that ends at check-out time, then 24-hour segments, with
 * the last one cut at the end. If no segment ended up Original, one is promoted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    public class DefaultStayDateRangeBuilder : IStayDateRangeBuilder
    {
        public StayDateRange[] BuildStayDateRanges(DateRange dateRange, StayChargeUnit chargeUnit,
            TimeSpan? checkinTime, TimeSpan? checkoutTime)
        {
            var from = dateRange.DateTimeFrom;
            var to = dateRange.DateTimeTo;

            if (chargeUnit == StayChargeUnit.Hour)
                return DateRangesHelper.BuildHourDateRanges(dateRange).ToArray();

            // A night-charged stay within one calendar date is a single Original segment.
            if (chargeUnit == StayChargeUnit.Night && dateRange.DateTimeFrom.Date == dateRange.DateTimeTo.Date)
                return new[] { new StayDateRange(from, to, StayDateRangeType.Original) };

            checkinTime = checkinTime ?? dateRange.DateTimeFrom.TimeOfDay;
            checkoutTime = checkoutTime ?? checkinTime;

            var result = new List<StayDateRange>();
            var cur = from;

            // A positive value means the guest arrives before check-in time; that gap becomes the
            // early segment.
            var before = checkinTime.Value - from.TimeOfDay;
            // For a day charge, a start at or after check-out time moves the early segment forward
            // one day. Example: check-out 12:00, check-in 14:00, start 13:00: before becomes 25
            // hours, so the early segment runs from 13:00 to 14:00 the next day.
            bool cc = (chargeUnit == StayChargeUnit.Day
                       && from.TimeOfDay >= checkoutTime && from.TimeOfDay <= TimeSpan.FromDays(1));
            // This holds only for a check-in at midnight with a start more than 12 hours after it;
            // the early segment then runs to the next midnight.
            bool longer =
                (before.TotalHours < -12
                 && from.Date == (from + before + TimeSpan.FromDays(1) + TimeSpan.FromSeconds(-1)).Date); // стандартная проверка на случай если дата расчетов задана позже чем время заезда
            if (cc || longer)
                before = before.Add(TimeSpan.FromDays(1));

            if (before.TotalHours > 0)
            {
                // period before checkin
                cur += before;
                result.Add(new StayDateRange(from, cur, StayDateRangeType.EarlyCheckIn));
                before = TimeSpan.Zero;
            }

            // In the first pass, a negative before shortens the first segment. Example: check-in
            // 14:00, check-out 12:00, night charge, start 16:00: before is -2 hours, so the first
            // segment lasts 24-(2+2)=20 hours and ends at 12:00 the next day. Later passes add 24
            // hours each.
            bool firstCycle = true;
            while (cur < to)
            {
                var addDays = TimeSpan.FromDays(1);
                if (firstCycle)
                {
                    // first night [14:00, 12:00]
                    if (checkoutTime.Value > checkinTime.Value)
                    {
                        addDays = checkoutTime.Value - checkinTime.Value + before;
                        if (addDays.TotalHours <= 0)
                            addDays += TimeSpan.FromHours(24);
                    }
                    else
                    {
                        addDays -= checkinTime.Value - checkoutTime.Value - before;
                    }
                    firstCycle = false;
                }

                var nextRangeEnd = cur + addDays;
                var type = StayDateRangeType.Original;
                // A segment that would pass the end of the stay is cut there and marked Truncated.
                if (nextRangeEnd > to)
                {
                    nextRangeEnd = to;
                    type = StayDateRangeType.Truncated;
                }
                result.Add(new StayDateRange(cur, nextRangeEnd, type));
                cur += addDays;
            }

            // smart check - the biggest range is for nights
            if (result.Any())
            {
                // When no segment is Original, the first segment that crosses a date boundary is
                // promoted. If every segment lies within one date, the longest is promoted, and
                // the first of equal lengths wins.
                if (result.All(r => r.Type != StayDateRangeType.Original))
                {
                    var longest = result.FirstOrDefault(r => r.DateTimeFrom.Date != r.DateTimeTo.Date);
                    if (longest == null)
                    {
                        // ok, calc the biggest
                        // our range is for nights
                        foreach (var range in result)
                        {
                            if (longest == null || range.Span > longest.Span)
                                longest = range;
                        }
                    }
                    if (longest != null)
                    {
                        longest.Type = StayDateRangeType.Original;
                    }
                }
            }

            return result.ToArray();
        }
    }
}
