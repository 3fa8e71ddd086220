/*
 * Checks the availability contract types with small hand-built rows of daily items. It covers
 * projecting days onto wider ranges, both worst-case and optimistic, and aggregating when a
 * counter group is missing. It also covers two ways of merging neighbouring days, the discrete
 * model's per-interval projection and resource filter, room type availability within a range, and
 * adding update results. Day builds a one-day item with one hard-block count, the given occupied
 * count and the given available count. Each expected value below follows from those numbers.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class AvailabilityTests
    {
        private static DateTime D(int day) => new DateTime(2024, 3, day);

        private static AvailabilityInformationItem Day(int day, int available, int occupied, int overbooking = 0) =>
            new AvailabilityInformationItem(new DateRange(D(day), D(day + 1)), new BlocksOccupationCounters(1, 0),
                new ReservationOccupationCounters(occupied, 0, 0), 0, 0, occupied, available, overbooking);

        private static AvailabilityRow Row(long roomTypeId, params AvailabilityInformationItem[] items) =>
            new AvailabilityRow(new AvailabilityResource(roomTypeId), items);

        [Fact]
        public void Projection_folds_daily_items_into_the_worst_case_per_range()
        {
            // Over days 1 to 3 the worst case is the smallest available count, 8, the largest
            // occupied count, 5, and the smallest overbooking limit, 1. That leaves 3 free, which
            // is also the smallest daily free count (8, 3 and 6).
            var row = Row(7, Day(1, 10, 2, 3), Day(2, 8, 5, 1), Day(3, 9, 3, 2));

            var week = AvailabilityInfoProjector.Project(new[] { new DateRange(D(1), D(4)) }, row).Single();

            Assert.Equal(8, week.TotalAvailableCount);
            Assert.Equal(5, week.TotalOccupied);
            Assert.Equal(5, week.Reservations.Total);
            Assert.Equal(1, week.OverbookingLimit);
            Assert.Equal(3, week.FreeCount);
        }

        [Fact]
        public void Optimistic_projection_takes_the_largest_available_count()
        {
            // Optimistic projection takes 10, the larger of the two available counts, where the
            // worst case would take 8.
            var row = Row(7, Day(1, 10, 2), Day(2, 8, 5));

            var item = AvailabilityInfoProjector.Project(new[] { new DateRange(D(1), D(3)) }, row, true).Single();

            Assert.Equal(10, item.TotalAvailableCount);
        }

        [Fact]
        public void A_range_without_source_items_gets_zero_counters()
        {
            var row = Row(7, Day(1, 10, 2));

            // The range covers days 5 to 6, where the row has no item, so each counter is zero;
            // the counter groups are still present rather than null, since their members are read
            // directly.
            var item = AvailabilityInfoProjector.Project(new[] { new DateRange(D(5), D(6)) }, row).Single();

            Assert.Equal(0, item.TotalAvailableCount);
            Assert.Equal(0, item.TotalOccupied);
            Assert.Equal(0, item.OverbookingLimit);
            Assert.Equal(0, item.InBlocks.Total);
            Assert.Equal(0, item.InSoftBlocks.Reserved);
            Assert.Equal(0, item.Reservations.Guaranteed);
            Assert.Equal(0, item.FreeForMen);
        }

        [Fact]
        public void Aggregation_skips_missing_counter_groups()
        {
            var aggregator = new AvailabilityItemAggregator(new DateRange(D(1), D(3)), false);
            var withoutBlocks = Day(1, 10, 2);
            // The first day's block counters are removed, so aggregation must skip that null group
            // instead of failing; the total of 1 comes from the second day alone.
            withoutBlocks.InBlocks = null;
            aggregator.Add(withoutBlocks);
            aggregator.Add(Day(2, 10, 2));

            Assert.Equal(1, aggregator.EndAggregation().InBlocks.Total);
        }

        [Fact]
        public void CompactByAvailability_merges_neighbours_with_the_same_free_count_without_touching_the_input()
        {
            // Free counts are 3 (5−2), 3 (4−1) and 5 (5−0), so days 1 and 2 merge into one item
            // and day 3 stays on its own.
            var items = new[] { Day(1, 5, 2), Day(2, 4, 1), Day(3, 5, 0) };

            var compact = AvailabilityInfoProjector.CompactByAvailability(items);

            Assert.Equal(new[] { 3, 5 }, compact.Select(c => c.AvailableCount));
            Assert.Equal(new DateRange(D(1), D(3)), compact[0].DateRange);
            // The merged range ends on day 3, but the first input item still ends on day 2, so
            // merging works on copies.
            Assert.Equal(D(2), items[0].DateRange.DateTimeTo);
        }

        [Fact]
        public void Compact_merges_only_items_whose_counters_all_match()
        {
            // Days 1 and 2 have the same counters and merge; day 3 differs in both counts, which
            // gives two items.
            var items = new[] { Day(1, 5, 2), Day(2, 5, 2), Day(3, 6, 3) };

            var compact = AvailabilityInfoProjector.Compact(items);

            Assert.Equal(2, compact.Count);
            Assert.Equal(new DateRange(D(1), D(3)), compact[0].DateRange);
            Assert.NotSame(items[0], compact[0]);
            Assert.Equal(D(2), items[0].DateRange.DateTimeTo);
        }

        [Fact]
        public void Discrete_model_projects_rows_per_interval_and_keeps_only_the_requested_resources()
        {
            var model = new AvailabilityModel(1, new DateRange(D(1), D(3)))
            {
                Rows = new[] { Row(7, Day(1, 5, 1), Day(2, 5, 4)), Row(8, Day(1, 2, 0), Day(2, 2, 0)) }
            };

            // Only resource 7 is requested, so row 8 is dropped; row 7's days leave 4 (5−1) and 1
            // (5−4) free.
            var discrete = new DiscreteAvailabilityModel(model, new DateRange(D(1), D(3)), DateInterval.Day, null, new long[] { 7 });

            var row = discrete.Rows.Single();
            Assert.Equal(7, row.Resource.ResourceId);
            Assert.Equal(new[] { 4, 1 }, row.Items.Select(i => i.FreeCount));
        }

        [Fact]
        public void Per_room_rows_are_not_projected()
        {
            var rooms = new AvailabilityRow[] { new AvailabilityRowForRoom(101, new AvailabilityResource(7), new[] { Day(1, 1, 0) }) };
            var model = new AvailabilityModel(1, new DateRange(D(1), D(3))) { Rows = rooms };

            // Per-room rows pass through unprojected: the model's own rows array comes back as the
            // same reference.
            var discrete = new DiscreteAvailabilityModel(model, new DateRange(D(1), D(3)), DateInterval.Day, null);

            Assert.Same(rooms, discrete.Rows);
        }

        [Fact]
        public void Room_type_availability_looks_only_at_items_inside_the_range()
        {
            // Room type 7 has 4 free on day 1 and none on day 2 (5−5). A range holding only day 1
            // is available, while one reaching day 2 is not. The call without a range is also
            // false, and room type 8 has no row at all, which gives false.
            var model = new AvailabilityModel(1, new DateRange(D(1), D(3))) { Rows = new[] { Row(7, Day(1, 5, 1), Day(2, 5, 5)) } };

            Assert.True(model.RoomTypeAvailable(7, new DateRange(D(1), D(2))));
            Assert.False(model.RoomTypeAvailable(7, new DateRange(D(1), D(3))));
            Assert.False(model.RoomTypeAvailable(7));
            Assert.False(model.RoomTypeAvailable(8, new DateRange(D(1), D(2))));
        }

        [Fact]
        public void Update_results_add_up_and_deletions_alone_are_no_change()
        {
            // Results add count by count: 1+0, 0+3, 2+1 and 0+4.
            var total = new AvailabilityUpdateResult(1, 0, 2, 0).Add(new AvailabilityUpdateResult(0, 3, 1, 4));

            Assert.Equal(new AvailabilityUpdateResult(1, 3, 3, 4), total);
            // A nonzero third count, the one the test name calls deletions, does not count as a
            // change.
            Assert.False(new AvailabilityUpdateResult(0, 0, 5, 0).HasChanges());
        }
    }
}
