/*
 * Tests for how a stay's date range is cut into charged pieces, with check-in at 14:00 and
 * check-out at 12:00 in March 2024. By the night unit, DefaultStayDateRangeBuilder marks an
 * arrival before check-in as an EarlyCheckIn piece and splits nights at check-out time. It marks a
 * last night that ends before check-out as Truncated. By the hour unit, it cuts at midnight.
 * Further tests cover SimpleStayDateRangeBuilder and DateRangesHelper's hourly ranges and fixed
 * day, hour and week intervals.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class StayDateRangeTests
    {
        private static readonly TimeSpan CheckIn = TimeSpan.FromHours(14);
        private static readonly TimeSpan CheckOut = TimeSpan.FromHours(12);

        /// <summary>
        /// Builds a day of March 2024 at a whole hour, e.g. D(3, 12) is noon on the 3rd.
        /// </summary>
        private static DateTime D(int day, int hour = 0) => new DateTime(2024, 3, day, hour, 0, 0);

        private static StayDateRange R(DateTime from, DateTime to, StayDateRangeType type) => new StayDateRange(from, to, type);

        /// <summary>
        /// Night is the default unit when none is given.
        /// </summary>
        private static StayDateRange[] Build(DateTime from, DateTime to, StayChargeUnit unit = null) =>
            new DefaultStayDateRangeBuilder().BuildStayDateRanges(new DateRange(from, to), unit ?? StayChargeUnit.Night, CheckIn, CheckOut);

        [Fact]
        public void Two_nights_with_early_arrival_give_an_early_check_in_and_two_charged_nights()
        {
            // Arrival at 10:00 is before the 14:00 check-in, so 10–14 is early check-in; nights
            // then run 1st 14:00 to 2nd 12:00 and 2nd 12:00 to 3rd 12:00, each piece starting
            // where the last ended.
            var ranges = Build(D(1, 10), D(3, 12));

            Assert.Equal(new[]
            {
                R(D(1, 10), D(1, 14), StayDateRangeType.EarlyCheckIn),
                R(D(1, 14), D(2, 12), StayDateRangeType.Original),
                R(D(2, 12), D(3, 12), StayDateRangeType.Original)
            }, ranges);
        }

        [Fact]
        public void A_departure_before_checkout_time_truncates_the_last_night()
        {
            // Leaving at 10:00, before the 12:00 check-out, cuts the last night to 2nd 12:00–3rd
            // 10:00 and marks it Truncated.
            var ranges = Build(D(1, 14), D(3, 10));

            Assert.Equal(R(D(2, 12), D(3, 10), StayDateRangeType.Truncated), ranges.Last());
            Assert.Equal(StayDateRangeType.Original, ranges.First().Type);
        }

        [Fact]
        public void A_stay_without_a_full_night_charges_the_range_crossing_midnight()
        {
            // From 10:00 on the 1st to 10:00 on the 2nd: after the early check-in, the single
            // night up to 10:00 stays Original rather than Truncated.
            var ranges = Build(D(1, 10), D(2, 10));

            Assert.Equal(new[]
            {
                R(D(1, 10), D(1, 14), StayDateRangeType.EarlyCheckIn),
                R(D(1, 14), D(2, 10), StayDateRangeType.Original)
            }, ranges);
        }

        [Fact]
        public void A_night_stay_within_one_day_is_one_charged_range()
        {
            // A stay from 01:00 to 06:00 on one day gives one Original range, with no early
            // check-in piece.
            Assert.Equal(new[] { R(D(1, 1), D(1, 6), StayDateRangeType.Original) }, Build(D(1, 1), D(1, 6)));
        }

        [Fact]
        public void Hourly_stays_are_cut_at_midnight()
        {
            // An hourly stay from 10:00 on the 1st to 15:00 on the 3rd is cut at each midnight
            // into three ranges.
            var ranges = Build(D(1, 10), D(3, 15), StayChargeUnit.Hour);

            Assert.Equal(new[] { new DateRange(D(1, 10), D(2)), new DateRange(D(2), D(3)), new DateRange(D(3), D(3, 15)) },
                ranges.Select(r => new DateRange(r.DateTimeFrom, r.DateTimeTo)));
        }

        [Fact]
        public void Hourly_stay_of_a_day_or_less_stays_whole()
        {
            // Twelve hours, from 20:00 to 08:00 the next day, cross midnight yet stay as one
            // range.
            Assert.Single(DateRangesHelper.BuildHourDateRanges(new DateRange(D(1, 20), D(2, 8))));
        }

        [Fact]
        public void Simple_builder_splits_at_check_in_and_checkout_times()
        {
            // The simple builder cuts 1st 10:00–3rd 10:00 into early check-in, one Original night
            // and a Truncated night ending at 10:00.
            var ranges = new SimpleStayDateRangeBuilder().BuildStayDateRanges(new DateRange(D(1, 10), D(3, 10)), StayChargeUnit.Night, CheckIn, CheckOut);

            Assert.Equal(new[]
            {
                R(D(1, 10), D(1, 14), StayDateRangeType.EarlyCheckIn),
                R(D(1, 14), D(2, 12), StayDateRangeType.Original),
                R(D(2, 12), D(3, 10), StayDateRangeType.Truncated)
            }, ranges);
        }

        [Fact]
        public void Day_intervals_start_at_the_split_time_and_may_pass_the_end()
        {
            // Day intervals begin at 12:00 on the first day, not at the 10:00 start, and the
            // second ends at 12:00 on the 3rd, past the 10:00 end.
            var ranges = DateRangesHelper.SplitDateRangeByIntervals(new DateRange(D(1, 10), D(3, 10)), DateInterval.Day, TimeSpan.FromHours(12));

            Assert.Equal(new[] { new DateRange(D(1, 12), D(2, 12)), new DateRange(D(2, 12), D(3, 12)) }, ranges);
        }

        [Fact]
        public void Hour_intervals_start_at_the_exact_start_and_weeks_last_seven_days()
        {
            // Hour intervals ignore the 05:00 split time and start at 10:00; weeks from the 1st to
            // the 9th give 1–8 and 8–15, the second passing the end.
            var hours = DateRangesHelper.SplitDateRangeByIntervals(new DateRange(D(1, 10), D(1, 12)), DateInterval.Hour, TimeSpan.FromHours(5));
            var weeks = DateRangesHelper.SplitDateRangeByIntervals(new DateRange(D(1), D(9)), DateInterval.Week, null);

            Assert.Equal(new[] { new DateRange(D(1, 10), D(1, 11)), new DateRange(D(1, 11), D(1, 12)) }, hours);
            Assert.Equal(new[] { new DateRange(D(1), D(8)), new DateRange(D(8), D(15)) }, weeks);
        }
    }
}
