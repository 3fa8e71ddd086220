/*
 * Tests dashboard indicators computed by ReservationTimelineRepository over list-backed timelines
 * for property 1, at 09:00 on 10 March 2024. Each timeline is built by Stay from a shared timeline
 * id, a status and arrival and departure days. The tests check room counts, guest layout totals
 * and slices by room type or by guarantee for in-house guests and for the day's movements, and
 * that an unsupported indicator type throws.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.DAL.EF.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.DALEF
{
    public class DashboardIndicatorTests
    {
        private static readonly DateTime Today = new DateTime(2024, 3, 10);

        /// <summary>
        /// Arrival is at 14:00 on fromDay and departure at 12:00 on toDay; the room id is 100 plus
        /// the shared timeline id, and each layout has the given adults and 1 in the second field.
        /// </summary>
        private static ReservationTimeline Stay(long sharedTimelineId, string status, int fromDay, int toDay, int adults, long roomTypeId = 7, long propertyId = 1, long? guarantee = null) => new ReservationTimeline
        {
            RoomId = 100 + sharedTimelineId, Room = new Room { PropertyId = propertyId },
            Reservation = new Reservation { Status = status, ArrivalDate = new DateTime(2024, 3, fromDay, 14, 0, 0), DepartureDate = new DateTime(2024, 3, toDay, 12, 0, 0), GuaranteeKindId = guarantee },
            DateRange = new DateRange(new DateTime(2024, 3, fromDay, 14, 0, 0), new DateTime(2024, 3, toDay, 12, 0, 0)),
            Layout = new GuestsLayout(adults, 1, 0, 0, 0, 0), SharedTimelineId = sharedTimelineId, SharedTimeline = new SharedTimeline { RoomTypeId = roomTypeId }
        };

        /// <summary>
        /// The repository's other dependencies are null, and the query runs for property 1 at 09:00
        /// today.
        /// </summary>
        private static DashboardIndicator Indicator(DashboardIndicatorType type, DashboardSlice slice, params ReservationTimeline[] timelines) =>
            new ReservationTimelineRepository(new ListTorvitroContext().With(timelines), null, null, null).GetDashboardIndicator(1, Today.AddHours(9), type, slice);

        [Fact]
        public void In_house_rooms_count_shared_timelines_and_slice_guests_by_room_type()
        {
            // An in-house stay with no room is left out of the in-house figures.
            var unplaced = Stay(6, "IN", 9, 11, 1);
            unplaced.RoomId = null;

            var indicator = Indicator(DashboardIndicatorType.RoomInfoInhouse, DashboardSlice.RoomType,
                Stay(1, "IN", 9, 11, 2), Stay(1, "IN", 9, 11, 1), Stay(2, "TMPOUT", 10, 12, 1, roomTypeId: 8),
                Stay(3, "RES", 10, 12, 1), Stay(4, "IN", 9, 11, 1, propertyId: 2), Stay(5, "IN", 11, 12, 1), unplaced);

            // Shared timelines 1 and 2 count as two rooms; a RES stay, another property, an
            // arrival on the 11th and the unplaced stay are excluded.
            Assert.Equal(2, indicator.RoomCount);
            // Adults 2+1+1 = 4 and the second field 1+1+1 = 3 over the three counted stays.
            Assert.Equal(new GuestsLayout(4, 3, 0, 0, 0, 0), indicator.GuestLayout);
            // Each slice sums both fields: room type 7 gets 3+2 = 5 from timeline 1, and type 8
            // gets 1+1 = 2.
            Assert.Equal(new Dictionary<object, int> { [7] = 5, [8] = 2 }, indicator.SlicedData);
        }

        [Fact]
        public void Movements_of_the_day_pick_reservations_by_status_and_date()
        {
            var timelines = new[] { Stay(1, "RES", 10, 12, 1, guarantee: 3), Stay(2, "RES", 11, 12, 1), Stay(3, "IN", 8, 10, 1), Stay(4, "IN", 9, 11, 1), Stay(5, "RES", 10, 12, 1) };

            // Timelines 1 and 5 arrive today as RES, so 2 rooms; the guaranteed stay and the other
            // each add 2 guests to their slice.
            var arriving = Indicator(DashboardIndicatorType.RoomInfoArrivingToday, DashboardSlice.ReservationIsGuaranteed, timelines);
            Assert.Equal(2, arriving.RoomCount);
            Assert.Equal(new Dictionary<object, int> { [true] = 2, [false] = 2 }, arriving.SlicedData);
            // Only timeline 2 arrives tomorrow, and only timeline 3 is IN and leaving today.
            Assert.Equal(1, Indicator(DashboardIndicatorType.GuestInfoTomorrow, DashboardSlice.NoSlice, timelines).RoomCount);
            Assert.Equal(1, Indicator(DashboardIndicatorType.RoomInfoDepartureToday, DashboardSlice.NoSlice, timelines).RoomCount);
            Assert.Equal(4, Indicator(DashboardIndicatorType.RoomInfoReservedOrInhouse, DashboardSlice.NoSlice, timelines).RoomCount);
            // Indicator types the repository does not handle throw NotSupportedException.
            Assert.Throws<NotSupportedException>(() => Indicator(DashboardIndicatorType.TotalLivingRoomCount, DashboardSlice.NoSlice, timelines));
        }
    }
}
