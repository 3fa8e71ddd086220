/*
 * Queries reservation timelines through Entity Framework. It filters timelines by room, status and
 * dates, summarizes occupation and cleaning state per room, gathers guest genders and birthdays
 * for rooms of a parent room type, and groups back-to-back date ranges. The filter method adds one
 * Where per supplied criterion to an IQueryable and runs the query once at the end. Both
 * occupation methods reshape the groups from GetRoomOccupationTimelines, whose items carry a date
 * range in Item2 and room state in Item3.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public partial class ReservationTimelineRepository : TorvitroRepository<ReservationTimeline>, IReservationTimelineRepository
    {
        // ReSharper disable once SuggestBaseTypeForParameter
        public ReservationTimelineRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        public List<ReservationTimeline> GetTimelinesByFilter(TimelineFilter filter)
        {
            IQueryable<ReservationTimeline> queryable = Data.AsQueryable();

            // Drops timelines that start on or after the reservation's actual departure.
            // Reservations with no actual departure keep all their timelines.
            queryable = queryable.Where(t => t.Reservation.ActualDepartureDate == null || t.DateRange.DateTimeFrom < t.Reservation.ActualDepartureDate);

            // A null or empty list adds no room restriction. The same holds for the status list
            // below.
            if (filter.RoomIds != null && filter.RoomIds.Any())
            {
                queryable = queryable.Where(t => filter.RoomIds.Contains(t.SharedTimeline.RoomId.Value));
            }
            if (filter.ReservationStatuses != null && filter.ReservationStatuses.Any())
            {
                // Statuses are reduced to their codes so the query can compare them with the
                // stored Status values.
                var states = filter.ReservationStatuses.Select(s => s.Code).ToArray();
                queryable = queryable.Where(t => states.Contains(t.Reservation.Status));
            }
            if (filter.Date != null)
            {
                // Matches on the timeline's end, not its start. For a Date at midnight, a timeline
                // matches when its DateTimeTo falls in [Date, Date + 1 day).
                var dateTo = filter.Date.Value.AddDays(1d);
                queryable = queryable.Where(t => filter.Date.Value <= t.DateRange.DateTimeTo && t.DateRange.DateTimeTo < dateTo);
            }
            if (filter.DateRange != null)
            {
                // Together these form an overlap test: the timeline ends at or after the range
                // start and starts before the range end. A missing bound leaves that side open.
                if (filter.DateRange.DateTimeFrom != null)
                    queryable = queryable.Where(t => t.DateRange.DateTimeTo >= filter.DateRange.DateTimeFrom.Value);
                if (filter.DateRange.DateTimeTo != null)
                    queryable = queryable.Where(t => t.DateRange.DateTimeFrom < filter.DateRange.DateTimeTo.Value);
            }
            // Eagerly loads SharedTimeline so callers can read it after the query has run.
            return queryable.Include(a => a.SharedTimeline).ToList();
        }

        /// <summary>
        /// Holds a layout paired with a slice value. SliceValue can be set only through the typed
        /// setters, which box an int or a bool.
        /// </summary>
        private class SlicedLayout
        {
            public GuestsLayout Layout { get; set; }
            public object SliceValue { get; private set; }

            public int IntSliceValue { set => SliceValue = value; }
            public bool BoolSliceValue { set => SliceValue = value; }
        }

        public async Task<List<ShortTimelineInfo>> GetRoomOccupationTimelinesAsync(RoomFilter filter)
        {
            var timesGroups = await GetRoomOccupationTimelines(filter);
            return timesGroups.Select(gr =>
            {
                // DateTimeFrom and DateTimeTo come from the first item's range only. IsClean needs
                // every item to be explicitly true, so a null counts as not clean. A cleaning
                // status inherited from a parent takes precedence. Tags are returned only when
                // ReturnTags is true and are null otherwise.
                var t = gr.First().Item2;
                return new ShortTimelineInfo
                {
                    RoomId = gr.Key,
                    DateTimeFrom = t.DateTimeFrom,
                    DateTimeTo = t.DateTimeTo,
                    IsClean = gr.All(x => x.Item3.IsClean == true),
                    CleaningStatuses = gr.Select(x => x.Item3.CleaningStatusFromParent  ?? x.Item3.CleaningStatus)
                        .ToArray(),
                    TagIds = filter.ReturnTags == true ? gr.SelectMany(x => x.Item3.Tags).Distinct().ToArray() : null,
                };
            }).ToList();
        }

        public async Task<List<RoomOccupationInfo>> GetRoomOccupationInfoAsync(RoomFilter filter)
        {
            var unionTimelines = await GetRoomOccupationTimelines(filter);
            // Date is the latest end in the group. IsCleaned and IsRepaired read only the first
            // item, and a null clean flag becomes false.
            return unionTimelines.Select(gr => new RoomOccupationInfo
            {
                Date = gr.Max(x => x.Item2.DateTimeTo),
                IsCleaned = gr.First().Item3.IsClean ?? false,
                RoomId = gr.Key,
                IsRepaired = gr.First().Item3.RepairDateTimeFrom != null
            }).ToList();
        }

        public IEnumerable<RoomAgeGendersInfo> GetRoomsGuestsGendersAndAges(long roomTypeId, DateRange stayRange, long? excludeSharedBookingId)
        {
            // Matches active reservations in rooms whose room type has roomTypeId as its parent
            // and that have a room assigned. Ranges must strictly overlap stayRange, so ranges
            // that only touch at an end are excluded. Guests with no recorded sex are skipped.
            var roomGuests = Data
                .SelectMany(t => t.SharedTimeline.Timelines).Where(t =>
                    ReservationStatus.ActiveStates.Contains(t.Reservation.Status)
                    && t.SharedTimeline.Room.RoomType.ParentRoomTypeId == roomTypeId
                    && t.DateRange.DateTimeFrom < stayRange.DateTimeTo && t.DateRange.DateTimeTo > stayRange.DateTimeFrom && t.SharedTimeline.RoomId != null
                    && (excludeSharedBookingId == null || t.SharedTimeline.SharedBookingId != excludeSharedBookingId)
                )
                .SelectMany(t => t.Reservation.ReservationGuests.Where(rg => rg.Sex != null)
                    .Select(rg => new {t.SharedTimeline.RoomId, GuestGender = rg.Sex, Birthday = rg.BirthDate}));

            // Grouping runs in memory after ToList. Genders are de-duplicated, while Birthdays
            // keep one entry per guest row.
            return roomGuests.ToList()
                .GroupBy(r => r.RoomId)
                .Select(r => new RoomAgeGendersInfo
                {
                    RoomId = r.Key.Value,
                    Genders = r.Select(g => EntityEnum<Gender>.Parse(g.GuestGender)).Distinct().ToArray(),
                    Birthdays = r.Select(g => g.Birthday).ToArray()
                });
        }

        public DashboardIndicator GetDashboardIndicator(long propertyId, DateTime dateTime, DashboardIndicatorType indicatorType)
        {
            // Uses the no-slice variant.
            return GetDashboardIndicator(propertyId, dateTime, indicatorType, DashboardSlice.NoSlice);
        }

        /// <summary>
        /// Splits the slots into chains in which each slot starts exactly where the previous one
        /// ends. For example, 10–12, 12–14, 15–16 gives [[10–12, 12–14], [15–16]]. Overlapping
        /// slots also start a new chain. Empty input gives an empty list.
        /// </summary>
        public static List<List<DateRange>> GetDateRangeGroups(List<DateRange> slots)
        {
            List<List<DateRange>> result = new List<List<DateRange>>();
            List<DateRange> mergedSlots = null;
            DateRange previous = null;

            foreach (var slot in slots.OrderBy(slot => slot.DateTimeFrom))
            {
                if (previous == null || slot.DateTimeFrom != previous.DateTimeTo)
                {
                    // On the first slot previous is null, so a group is always created before
                    // mergedSlots is used.
                    result.Add(mergedSlots = new List<DateRange>());
                }

                mergedSlots.Add(slot);

                previous = slot;
            }

            return result;
        }
    }
}
