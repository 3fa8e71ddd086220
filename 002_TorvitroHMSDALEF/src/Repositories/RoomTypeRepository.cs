/*
 * Reads room types for the rest of the program: the full list comes back ordered so each child
 * type follows its parent, with cleaning and access-area rows read into the same context and each
 * type's count of live rooms filled in, while two narrower lookups filter by id, repair-request
 * flag or room-type class.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class RoomTypeRepository : ReadonlyPropertySpecificDictionaryRepository<RoomType>, IRoomTypeRepository
    {
        public RoomTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        protected override IEnumerable<RoomType> GetAllInternal()
        {
            // Sorting runs in memory after ToList: roots sort by their own SortOrder with 0 as
            // tie-break, children by their parent's SortOrder then their own, so roots C(1) and
            // A(2) plus child B(5) of A come out C, A, B.
            List<RoomType> retVal =
                Data.Include(rt => rt.RoomTypeClass).ToList().OrderBy(rt => rt.ParentRoomType == null ? rt.SortOrder : rt.ParentRoomType.SortOrder).ThenBy(rt => rt.ParentRoomType == null ? 0 : rt.SortOrder)
                    .ToList();

            var ctx = (TorvitroContext) Context;
            // Context must be a TorvitroContext or the cast throws; these three sets are iterated
            // only to read their rows into that context, not to use them here.
            ctx.RoomTypeAvailableCleanings.Iterate();
            ctx.RoomTypeCyclingCleanings.Iterate();
            ctx.RoomTypeAccessAreas.Iterate();

            // Counting runs in the database over rooms that are active and not deleted; a type
            // with no such rooms has no key below, so its RoomCount is left as it was.
            var roomsByTypeDic =
                ctx.Rooms.Where(r => r.DeletedDate == null && r.IsActive)
                    .GroupBy(r => r.RoomTypeId)
                    .Select(r => new
                        {
                            RoomTypeId = r.Key,
                            RoomsCount = r.Count()
                        }).ToDictionary(r=>r.RoomTypeId, r=>r.RoomsCount);
            foreach (RoomType r in retVal)
            {
                int count;
                if (roomsByTypeDic.TryGetValue(r.Id, out count))
                {
                    r.RoomCount = count;
                }
            }
            return retVal;
        }

        public List<RoomType> GetByIds(List<long> roomTypeIds, bool? canHaveRepairRequest)
        {
            // A null canHaveRepairRequest skips this test, and a null or empty id list skips the
            // id filter, so passing both as null returns every room type in Data.
            var q = Data.Where(rt => (canHaveRepairRequest == null || rt.CanHaveRepairRequest == canHaveRepairRequest));

            if (roomTypeIds != null && roomTypeIds.Any())
            {
                q = q.Where(r => roomTypeIds.Contains(r.Id));
            }

        
            return q.ToList();
        }

        public List<RoomType> GetReservableRoomTypes(long propertyId)
        {
            var roomTypes = GetAllActive(propertyId);

            // Drops types whose class carries the SysHouse system code; a room type with a null
            // RoomTypeClass would throw here.
            return roomTypes.Where(a => a.RoomTypeClass.SystemCode != RoomTypeClass.SysHouse).ToList();
        }
    }
}
