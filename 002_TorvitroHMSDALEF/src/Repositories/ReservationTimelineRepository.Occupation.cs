/*
 * Reads reservation timelines for room occupation views and for the dashboard, using only
 * timelines that have a room. GetRoomOccupationTimelines runs one query that returns each
 * overlapping active timeline with its date range and a snapshot of its room's cleaning status,
 * tags and earliest overlapping repair. It then sorts and groups these rows by room in memory.
 * GetDashboardIndicator narrows a property's timelines to one calendar day according to the
 * indicator type. It counts distinct shared timelines as rooms and adds up guest layouts,
 * optionally split by a slice key.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public partial class ReservationTimelineRepository
    {
        /// <summary>
        /// State of the room a timeline occupies: its cleaning status (and its parent room's), its
        /// tags, and the start of a repair overlapping the timeline.
        /// </summary>
        private class RoomOccupationState
        {
            /// <summary>
            /// Null when the room has no cleaning status; otherwise true only when that status
            /// equals the clean code.
            /// </summary>
            public bool? IsClean { get; set; }
            public string CleaningStatus { get; set; }
            /// <summary>
            /// Cleaning status of the parent room; null when there is no parent room or the parent
            /// has no status.
            /// </summary>
            public string CleaningStatusFromParent { get; set; }
            public string SerializedTags { get; set; }
            /// <summary>
            /// Earliest start among the non-deleted repair requests that overlap the timeline; null
            /// when there are none.
            /// </summary>
            public DateTime? RepairDateTimeFrom { get; set; }

            /// <summary>
            /// Splits on '/', skips empty pieces and parses each piece as a long, so "/3/17/" gives
            /// 3 and 17 and a null string gives nothing. The sequence is lazy, so parsing runs on
            /// each enumeration, and a non-numeric piece makes long.Parse throw at that point.
            /// </summary>
            public IEnumerable<long> Tags =>
                (SerializedTags ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse);
        }

        /// <summary>
        /// Timelines of active reservations that have a room of the filter's property and overlap
        /// DateFrom..DateTo, grouped by room and ordered by start within each room.
        /// </summary>
        private async Task<List<IGrouping<long, Tuple<ReservationTimeline, DateRange, RoomOccupationState>>>> GetRoomOccupationTimelines(RoomFilter filter)
        {
            // The projection compares each room's cleaning status against this code to fill
            // IsClean.
            var clean = CleaningStatus.Clean.Code;
            // Overlap uses strict bounds on both ends. With DateFrom 10:00 and DateTo 12:00, a
            // timeline from 08:00 to 10:00 is left out and one from 09:00 to 11:00 is kept. The
            // whole projection runs in this single query, including parent room and repair
            // requests, and the cast to DateTime? lets Min return null for an empty repair set.
            var rows = await Data
                .Where(t => t.RoomId != null
                            && t.Room.PropertyId == filter.PropertyId
                            && ReservationStatus.ActiveStates.Contains(t.Reservation.Status)
                            && t.DateRange.DateTimeFrom < filter.DateTo
                            && t.DateRange.DateTimeTo > filter.DateFrom)
                .Select(t => new
                {
                    Timeline = t,
                    Range = t.DateRange,
                    State = new RoomOccupationState
                    {
                        IsClean = t.Room.CleaningStatus == null ? (bool?)null : t.Room.CleaningStatus == clean,
                        CleaningStatus = t.Room.CleaningStatus,
                        CleaningStatusFromParent = t.Room.ParentRoom.CleaningStatus,
                        SerializedTags = t.Room.SerializedTags,
                        RepairDateTimeFrom = t.Room.RepairRequests
                            .Where(r => r.DeletedDate == null && r.StartDate < t.DateRange.DateTimeTo && r.EndDate > t.DateRange.DateTimeFrom)
                            .Min(r => (DateTime?)r.StartDate)
                    }
                })
                .ToListAsync();
            // Sorting before GroupBy matters: LINQ to Objects keeps source order within each
            // group, so each room's timelines come ordered by start. Groups appear in the order of
            // each room's earliest timeline. RoomId.Value cannot be null here because the query
            // kept only timelines with a room.
            return rows
                .OrderBy(r => r.Range.DateTimeFrom)
                .Select(r => Tuple.Create(r.Timeline, r.Range, r.State))
                .GroupBy(r => r.Item1.RoomId.Value)
                .ToList();
        }

        /// <summary>
        /// Counts rooms and sums guest layouts of the timelines an indicator covers on the given
        /// day: in house, arriving, departing, arriving tomorrow, or reserved or in house. With a
        /// slice, the guest totals are also broken down by room type or by guarantee.
        /// </summary>
        public DashboardIndicator GetDashboardIndicator(long propertyId, DateTime dateTime, DashboardIndicatorType indicatorType, DashboardSlice slice)
        {
            // Truncating to midnight makes [day, nextDay) the whole calendar day: 5 March 14:30
            // gives 5 March 00:00 up to 6 March 00:00.
            var day = dateTime.Date;
            var nextDay = day.AddDays(1);
            // This stays an unexecuted query: each case below narrows it, and it is then run
            // twice, once for layouts and once for the room count.
            var timelines = Data.Where(t => t.RoomId != null && t.Room.PropertyId == propertyId);
            switch (indicatorType)
            {
                case DashboardIndicatorType.RoomInfoInhouse:
                    // In-house timelines overlapping any part of the day; with strict bounds, a
                    // timeline that ends exactly at the day's midnight is excluded.
                    timelines = timelines.Where(t => ReservationStatus.InHouseStates.Contains(t.Reservation.Status) && t.DateRange.DateTimeFrom < nextDay && t.DateRange.DateTimeTo > day);
                    break;
                case DashboardIndicatorType.RoomInfoReservedOrInhouse:
                    // Same day overlap as above, for status Reservation or any in-house state.
                    timelines = timelines.Where(t => (t.Reservation.Status == ReservationStatus.Reservation.Code || ReservationStatus.InHouseStates.Contains(t.Reservation.Status)) && t.DateRange.DateTimeFrom < nextDay && t.DateRange.DateTimeTo > day);
                    break;
                case DashboardIndicatorType.RoomInfoArrivingToday:
                    // Reservations still in status Reservation whose arrival falls within the day;
                    // the timeline's own dates are not checked.
                    timelines = timelines.Where(t => t.Reservation.Status == ReservationStatus.Reservation.Code && t.Reservation.ArrivalDate >= day && t.Reservation.ArrivalDate < nextDay);
                    break;
                case DashboardIndicatorType.GuestInfoTomorrow:
                    // The window is the following calendar day: for 5 March, arrivals from 6 March
                    // 00:00 up to but not including 7 March 00:00.
                    var afterTomorrow = nextDay.AddDays(1);
                    timelines = timelines.Where(t => t.Reservation.Status == ReservationStatus.Reservation.Code && t.Reservation.ArrivalDate >= nextDay && t.Reservation.ArrivalDate < afterTomorrow);
                    break;
                case DashboardIndicatorType.RoomInfoDepartureToday:
                    // In-house reservations whose departure falls within the day.
                    timelines = timelines.Where(t => ReservationStatus.InHouseStates.Contains(t.Reservation.Status) && t.Reservation.DepartureDate >= day && t.Reservation.DepartureDate < nextDay);
                    break;
                default:
                    // Any other indicator type throws instead of yielding an empty indicator.
                    throw new NotSupportedException(string.Format("Indicator {0} is not computed from reservation timelines", indicatorType));
            }

            // Each branch loads layouts with one slice key: the shared timeline's room type id as
            // an int, whether the reservation has a guarantee kind, or no key at all.
            var layouts = slice == DashboardSlice.RoomType
                ? timelines.Select(t => new SlicedLayout { Layout = t.Layout, IntSliceValue = (int)t.SharedTimeline.RoomTypeId }).ToList()
                : slice == DashboardSlice.ReservationIsGuaranteed
                    ? timelines.Select(t => new SlicedLayout { Layout = t.Layout, BoolSliceValue = t.Reservation.GuaranteeKindId != null }).ToList()
                    : timelines.Select(t => new SlicedLayout { Layout = t.Layout }).ToList();

            // Rooms are counted as distinct shared timeline ids, so two timelines of one shared
            // timeline count once, while each timeline's layout is still added below.
            var indicator = new DashboardIndicator(indicatorType, timelines.Select(t => t.SharedTimelineId).Distinct().Count()) { Slice = slice };
            foreach (var layout in layouts)
            {
                indicator.GuestLayout.AddLayout(layout.Layout);
                // Rows without a slice value only add to the overall guest layout.
                if (layout.SliceValue != null)
                {
                    // For a key not seen yet, TryGetValue leaves count at 0. Two rows of room type
                    // 7 with 2 and 3 guests therefore end at 5.
                    indicator.SlicedData.TryGetValue(layout.SliceValue, out var count);
                    indicator.SlicedData[layout.SliceValue] = count + layout.Layout.GetTotalGuestsCount();
                }
            }
            return indicator;
        }
    }
}
