/*
 * Provides room data access for a property. It loads rooms with their parent and child links,
 * filters them by extension number, key card, ids, room type and location, and builds two derived
 * views. The swap-data view lists each room without a shared booking as free, then appends
 * occupied rows built from in-house reservation timelines joined to rooms by shared booking id.
 * The status view gives each top-level room a state of occupied, repair, hold or free, then
 * filters by cleaning status, state and tags in memory. Queries start from the base repository's
 * Data, and other sets are reached by casting Context to TorvitroContext.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Rooms;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class RoomRepository : ReadonlyPropertySpecificDictionaryRepository<Room>, IRoomRepository
    {
        public RoomRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        /// <summary>
        /// When avoidCache is true, the room is queried directly with ChildRooms and ParentRoom
        /// eagerly loaded, and null is returned if no room has the id; otherwise the base
        /// implementation is used.
        /// </summary>
        public override Room Get(long id, bool avoidCache)
        {
            if (avoidCache)
            {
                return Data.Include(r => r.ChildRooms)
                    .Include(r => r.ParentRoom).FirstOrDefault(r => r.Id == id);
            }

            return base.Get(id, avoidCache);
        }
        /// <summary>
        /// Iterates RoomAccessAreas on the same context before materialising all rooms into a list,
        /// then sorts that list in memory.
        /// </summary>
        protected override IEnumerable<Room> GetAllInternal()
        {
            ((TorvitroContext)Context).RoomAccessAreas.Iterate();
            var source = Data.ToList();

            // Groups each child under its parent. The first key is the parent's SortOrder for a
            // child and its own SortOrder for a top-level room. The second key puts the parent
            // (-1) before its children. For a parent with SortOrder 5 and children with 1 and 2,
            // the keys are (5,-1), (5,1) and (5,2).
            return source.OrderBy(r => r.ParentRoom?.SortOrder ?? r.SortOrder)
                .ThenBy(r => r.ParentRoom != null ? r.SortOrder : -1);
        }

        /// <summary>
        /// A null or empty ExtensionNumber or KeyCardId skips that condition, but PropertyId is
        /// always applied and RoomType is eagerly loaded.
        /// </summary>
        public List<Room> GetByFilter(RoomFilter roomFilter)
        {
            IQueryable<Room> query = Data;

            if (!string.IsNullOrEmpty(roomFilter.ExtensionNumber))
            {
                query = query.Where(r => r.ExtensionNumber == roomFilter.ExtensionNumber);
            }

            if (!string.IsNullOrEmpty(roomFilter.KeyCardId))
            {
                // A room matches when any of its key cards carries the given CardId.
                query = query.Where(r => r.KeyCards.Any(card => card.CardId == roomFilter.KeyCardId));
            }

            return query.Where(r => r.PropertyId == roomFilter.PropertyId).Include(r => r.RoomType).ToList();
        }

        /// <summary>
        /// Loads the room and every room whose ParentRoomId equals the id in one query, so the
        /// child rows are also read into the context. Only the room with the id itself is returned,
        /// or null if it is absent.
        /// </summary>
        public Room GetByIdWithChildren(long roomId)
        {
            return Data.Include(r => r.ParentRoom).Include(r => r.AccessAreas)
                .Where(r => r.Id == roomId || r.ParentRoomId == roomId).ToList().FirstOrDefault(r => r.Id == roomId);
        }

        /// <summary>
        /// A null or empty list applies no condition, and non-empty lists combine with AND. If all
        /// three are null or empty, every room in Data is returned.
        /// </summary>
        public List<Room> GetByFilter(List<long> roomIds,List<long> roomTypeIds, List<long> locationIds)
        {
            IQueryable<Room> query = Data;

            if (locationIds != null && locationIds.Any())
            {
                query = query.Where(r => locationIds.Contains(r.LocationId));
            }
            if (roomTypeIds != null && roomTypeIds.Any())
            {
                query = query.Where(r => roomTypeIds.Contains(r.RoomTypeId));
            }
            if (roomIds != null && roomIds.Any())
            {
                query = query.Where(r => roomIds.Contains(r.Id));
            }

            return query.ToList();
        }

        public Room GetBySharedBooking(long sharedBookingId)
        {
            return Data.FirstOrDefault(r => r.SharedBookingId == sharedBookingId);
        }

        public List<RoomDatabaseSwapData> GetDatabaseSwapData(long propertyId)
        {
            // Single throws when no property has this id, so the method fails instead of returning
            // an empty list.
            DateTime propertyDate = ((TorvitroContext)Context).Properties.Where(a => a.Id == propertyId).Select(a => a.CurrentDate).Single();

            // Starts with one free row per room of the property that has no shared booking;
            // occupied rows are appended after these.
            List<RoomDatabaseSwapData> results = Data.Where(a => a.PropertyId == propertyId && a.SharedBookingId == null).Select(room => new RoomDatabaseSwapData
            {
                ExtensionNumber = room.ExtensionNumber,
                RoomNo = room.Code,
                IsOccupied = false
            }).ToList();

            string inStatus = ReservationStatus.InHouse.Code;

            DbSet<Room> rooms = ((TorvitroContext)Context).Rooms;
            // Selects in-house reservation timelines whose end date, with the time cut off, is on
            // or after the property's current date. It joins them to the property's rooms on
            // shared booking id and orders the result by room and then by reservation.
            var list = ((TorvitroContext)Context).ReservationTimelines.Where(a => DbFunctions.TruncateTime(a.DateRange.DateTimeTo) >= propertyDate && a.Reservation.Status == inStatus)
                .Join(rooms.Where(r => r.PropertyId == propertyId), a => a.SharedTimeline.SharedBookingId, r => r.SharedBookingId, (rt, room) => new
                {
                    RoomId = room.Id,
                    RoomNo = room.Code,
                    ExtensionNumber = room.ExtensionNumber,
                    ReservationId = rt.ReservationId,
                    ReservationGenericNo = rt.Reservation.GenericNo,
                    MainGuestLastName = rt.Reservation.MainGuest.LastName,
                    MainGuestFirstName = rt.Reservation.MainGuest.FirstName,
                    MainGuestMiddleName = rt.Reservation.MainGuest.MiddleName
                }).OrderBy(a => a.RoomId).ThenBy(a => a.ReservationId).ToList();

            var dictionary = new Dictionary<long, RoomDatabaseSwapData>();

            foreach (var r in list)
            {
                // Only the first row per room is kept. Because of the ordering, the lowest
                // ReservationId supplies the guest name and reservation number.
                if (!dictionary.ContainsKey(r.RoomId))
                {
                    var w = new RoomDatabaseSwapData
                    {
                        ExtensionNumber = r.ExtensionNumber,
                        RoomNo = r.RoomNo,
                        IsOccupied = true,
                        MainGuestFullname = NamesFormatter.GetFullName(r.MainGuestLastName, r.MainGuestFirstName,
                            r.MainGuestMiddleName),
                        ReservationGenericNo = r.ReservationGenericNo
                    };

                    dictionary.Add(r.RoomId, w);
                    results.Add(w);
                }
            }

            return results;

        }

        /// <summary>
        /// Returns the ids of reservations settled in this room whose status is one of the in-house
        /// states; the list is empty when there are none.
        /// </summary>
        public List<long> GetSettledReservationsIds(long roomId)
        {
            return Context.Set<Reservation>().Where(r => r.SettledInRoomId == roomId && ReservationStatus.InHouseStates.Contains(r.Status)).Select(r => r.Id).ToList();
        }

        public async Task<List<RoomInfo>> GetRoomCurrentStatus(RoomFilter filter)
        {
            var context = (TorvitroContext)Context;

            DateTime currentPropertyDateTime = DateTimeHelper.GetPropertyTime(filter.PropertyId, context);

            var property = await GetOneActiveAsync<Property>(filter.PropertyId);

            var currentRepairs = property.GetCurrentActiveRepairRooms(currentPropertyDateTime);

            // Only top-level rooms are listed; child rooms affect the result only through a
            // parent's ChildRooms.
            IQueryable<Room> query = context.Rooms.Where(a => a.ParentRoomId == null);

            if (filter.KeyCardId != null)
            {
                query = query.Where(r => r.KeyCards.Any(card => card.CardId == filter.KeyCardId));
            }

            var filteredRooms = query.Where(r => r.PropertyId == filter.PropertyId).Include(r => r.RoomType)
                .Include(a => a.ParentRoom).Include(a => a.ChildRooms).ToList();

            List<RoomInfo> roomList = filteredRooms.Select(r =>
            {
                var info = new RoomInfo
                {
                    RoomId = r.Id,
                    RoomTypeId = r.RoomTypeId,
                    CleaningStatus = r.CleaningStatus,
                    Code = r.Code,
                    Name = r.Name,
                    CleaningTypeId = r.CleaningTypeId,
                    IsVisuallyOccupied = r.IsVisuallyOccupied,
                    RoomState = RoomState.Free,
                    SortOrder = r.SortOrder,
                    LocationId = r.LocationId,
                    SerializedTags = r.SerializedTags,
                    TimesUsed = r.TimesUsed
                };

                // Order of precedence is occupied, then repair, then hold, then free. A room whose
                // child has a shared booking is Occupied even if it is also under repair.
                if (r.SharedBookingId.HasValue
                    || (r.ParentRoom?.SharedBookingId.HasValue ?? false)
                    || (r.ChildRooms?.Any(cr => cr.SharedBookingId.HasValue) ?? false))
                {
                    info.RoomState = RoomState.Occupied;
                }
                else if (currentRepairs.ContainsKey(r.Id)
                    || currentRepairs.ContainsKey(r.ParentRoomId.GetValueOrDefault())
                    || (r.ChildRooms?.Any(cr => currentRepairs.ContainsKey(cr.Id)) ?? false))
                {
                    info.RoomState = RoomState.Repair;
                }
                else if (r.IsHolded)
                {
                    info.RoomState = RoomState.Hold;
                }

                return info;
            }).ToList();

            // Cleaning status, state and tag filters run on the computed list, after RoomState has
            // been set, so they cannot be pushed into the database query.
            if (filter.CleaningStatuses != null && filter.CleaningStatuses.Count > 0)
            {
                string[] cleaningStatuses = filter.CleaningStatuses.Select(s => s.Code).ToArray();
                roomList = roomList.Where(r => cleaningStatuses.Any(s => r.CleaningStatus == s)).ToList();
            }
            if (filter.RoomState != null)
            {
                roomList = roomList.Where(r => r.RoomState == filter.RoomState).ToList();
            }
            if (filter.TagIds != null && filter.TagIds.Any())
            {
                // Each tag id is wrapped in slashes so that an id does not match inside a longer
                // one. For example, "/1/" is not found in "/12/", but it is found in "/1/12/".
                var strings = filter.TagIds.Select(tagId => "/" + tagId + "/").ToArray();
                // A room with null SerializedTags matches no tag.
                return roomList.Where(a => a.SerializedTags != null && strings.Any(s => a.SerializedTags.Contains(s))).ToList();
            }
            return roomList;
        }
    }
}
