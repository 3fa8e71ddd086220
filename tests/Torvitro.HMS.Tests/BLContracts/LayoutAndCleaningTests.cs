/*
 * Tests GuestsLayout arithmetic and enumeration, and the two cleaning comparers, which order
 * cleanings by priority against a room type's joint, departure and arrival cleaning ids. Suite
 * supplies those ids as 3, 4 and 5, and both sorting tests rely on them.
 */
using System.Linq;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class LayoutAndCleaningTests
    {
        private static readonly RoomType Suite = new RoomType { JointCleaningId = 3, DepartureCleaningId = 4, ArrivalCleaningId = 5 };

        [Fact]
        public void Adding_a_layout_counts_its_guests_in_every_room_it_is_booked_for()
        {
            var total = new GuestsLayout(1, 0, 0, 0, 0, 0);

            // Guest counts are multiplied by RoomCount: (2,1,0,0,0,1) × 3 rooms gives
            // (6,3,0,0,0,3). Adding the existing single adult gives 7 adults. The extra-bed flag
            // carries over.
            total.AddLayout(new GuestsLayout(2, 1, 0, 0, 0, 1) { RoomCount = 3, PutOnExtraBed = true });
            // A null layout is ignored.
            total.AddLayout(null);

            Assert.Equal(new GuestsLayout(7, 3, 0, 0, 0, 3) { PutOnExtraBed = true }, total);
        }

        [Fact]
        public void Limit_keeps_of_every_guest_class_the_smaller_count()
        {
            // Each class takes the smaller count: adults min(3,2)=2, the second class min(0,1)=0,
            // the third min(1,1)=1, the fourth min(2,0)=0.
            Assert.Equal(new GuestsLayout(2, 0, 1, 0, 0, 0), new GuestsLayout(3, 0, 1, 2, 0, 0).Limit(new GuestsLayout(2, 1, 1, 0, 0, 0)));
        }

        [Fact]
        public void Enumerating_a_layout_gives_one_guest_a_place_adults_first_in_all_rooms()
        {
            // One adult and one third-class guest across 2 rooms give four single-guest layouts,
            // with both adults listed before both third-class guests.
            var guests = new GuestsLayout(1, 0, 1, 0, 0, 0) { RoomCount = 2 }.EnumerateAll().ToList();

            Assert.Equal(new[] { "1", "1", "0+0+1", "0+0+1" }, guests.Select(g => g.ToString()));
        }

        [Fact]
        public void Cleanings_sort_spring_joint_departure_then_by_order_with_arrival_and_dry_clean_last()
        {
            var types = new[]
            {
                null,
                new CleaningType { Id = 1, SystemCode = CleaningType.SysDryClean },
                new CleaningType { Id = 5 },
                new CleaningType { Id = 7, SortOrder = 2 },
                new CleaningType { Id = 4, SortOrder = 3 },
                new CleaningType { Id = 6, SortOrder = 1 },
                new CleaningType { Id = 3 },
                new CleaningType { Id = 2, SystemCode = CleaningType.SysSpringClean }
            };

            var sorted = types.OrderBy(t => t, new CleaningTypeComparer(Suite)).Select(t => t?.Id);

            // Expected order: spring clean (2), joint (3), departure (4), then by SortOrder 1 (6)
            // and 2 (7), then arrival (5), dry clean (1), and null last. Id 4's SortOrder of 3 is
            // outranked by its departure role.
            Assert.Equal(new long?[] { 2, 3, 4, 6, 7, 5, 1, null }, sorted);
        }

        [Fact]
        public void Cleaning_ids_sort_by_the_same_priority_and_keep_the_rest_in_place()
        {
            // The expected order puts 2 first and 1 last, the places the spring-clean and
            // dry-clean types with those ids take in the previous test. Ids 8 and 7 have no
            // priority and keep their input order, which relies on OrderBy being a stable sort.
            var sorted = new long[] { 1, 8, 5, 4, 7, 3, 2 }.OrderBy(id => id, new CleaningTypeIdsComparer(Suite, 1, 2));

            Assert.Equal(new long[] { 2, 3, 4, 8, 7, 5, 1 }, sorted);
        }
    }
}
