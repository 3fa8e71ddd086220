/*
 * Holds static date helpers for stays. Stay splitting goes through a builder that can be replaced.
 * Hourly stays are split at midnights. A range can also be split into fixed-length hour, day, week
 * or 30-day intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    public class DateRangesHelper
    {
        /// <summary>
        /// This builder is static and shared by the whole process. Replacing it changes
        /// BuildStayDateRanges for every caller.
        /// </summary>
        public static IStayDateRangeBuilder StayDateRangeBuilder { get; set; } = new DefaultStayDateRangeBuilder();

        public static StayDateRange[] BuildStayDateRanges(DateRange dateRange, StayChargeUnit chargeUnit,
            TimeSpan? checkinTime, TimeSpan? checkoutTime)
        {
            return StayDateRangeBuilder.BuildStayDateRanges(dateRange, chargeUnit, checkinTime, checkoutTime);
        }

        /// <summary>
        /// Example: 22:00 on day 1 to 03:00 on day 2 is one range, because the span is 5 hours.
        /// Example: 10:00 on day 1 to 15:00 on day 3 gives 10:00 to midnight, then the whole of day
        /// 2, then midnight to 15:00 on day 3.
        /// </summary>
        public static IEnumerable<StayDateRange> BuildHourDateRanges(DateRange dateRange)
        {
            var dateFrom = dateRange.DateTimeFrom;

            // same day
            if (dateFrom.Date == dateRange.DateTimeTo.Date || dateRange.Span.TotalHours <= 24)
            {
                yield return new StayDateRange(dateRange.DateTimeFrom, dateRange.DateTimeTo, StayDateRangeType.Original);
                yield break;
            }
            // less then 1 day range (2 dates)
            yield return new StayDateRange(dateRange.DateTimeFrom, dateRange.DateTimeFrom.Date.AddDays(1), StayDateRangeType.Original);

            // fully days
            var curDate = dateRange.DateTimeFrom.Date.AddDays(1);
            while (curDate <= dateRange.DateTimeTo)
            {
                if (curDate.Date == dateRange.DateTimeTo.Date)
                {
                    // The last calendar day ends at the range end rather than at the next
                    // midnight.
                    yield return new StayDateRange(curDate, dateRange.DateTimeTo);
                }
                else
                {
                    yield return new StayDateRange(curDate, curDate.AddDays(1));
                }
                curDate = curDate.AddDays(1);
            }
        }

        /// <summary>
        /// Day, week and other intervals start at midnight of the start date plus splitTime. Hour
        /// intervals start at the exact start. Every range has full length, so the last range can
        /// end past To. Example: 10:00 on day 1 to 09:00 on day 3, Day, with splitTime 12:00, gives
        /// two ranges from 12:00 on day 1 to 12:00 on day 3. Any interval type other than Hour, Day
        /// or Week uses 30 days.
        /// </summary>
        public static DateRange[] SplitDateRangeByIntervals(DateRange dateRange, DateInterval intervalType, TimeSpan? splitTime)
        {
            var from = dateRange.DateTimeFrom;
            var to = dateRange.DateTimeTo;

            var current = from.Date;
            if (splitTime.HasValue)
                current += splitTime.Value;

            List<DateRange> ranges;
            TimeSpan interval;

            if (intervalType == DateInterval.Hour)
            {
                current = from;
                interval = TimeSpan.FromHours(1);
                // The computed size is only the initial capacity of the list; the loop decides the
                // real count.
                ranges = new List<DateRange>((int)(to - from).TotalHours + 1);
            }
            else if (intervalType == DateInterval.Day)
            {
                interval = TimeSpan.FromDays(1);
                ranges = new List<DateRange>((int)(to - from).TotalDays + 1);
            }
            else
            {
                interval = TimeSpan.FromDays((intervalType == DateInterval.Week ? 7 : 30));
                ranges = new List<DateRange>();
            }

            while (current < to)
            {
                ranges.Add(new DateRange(current, current + interval));
                current += interval;
            }

            return ranges.ToArray();
        }
    }
}
