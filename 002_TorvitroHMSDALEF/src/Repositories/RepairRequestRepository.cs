/*
 * Reads repair requests that match a filter. GetByFilter starts from the inherited Data query and
 * adds one Where clause for each filter field that is set, so a request is returned only if it
 * meets every set criterion. Null fields and empty id lists add no condition. Nothing is read
 * until ToList, which runs the combined query once.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Torvitro.HMS.BL.Contracts.RepairRequests;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class RepairRequestRepository : TorvitroRepository<RepairRequest>, IRepairRequestRepository
    {
        public RepairRequestRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
        public List<RepairRequest> GetByFilter(RepairRequestFilter filter)
        {
            var query = Data;
            if (filter.PropertyId != null)
            {
                query = query.Where(r => r.PropertyId == filter.PropertyId);
            }
            // StartRepairOnDateFrom is inclusive and StartRepairOnDateTo exclusive, so consecutive ranges such as
            // 1-10 and 10-20 never return the same request twice.
            if (filter.StartRepairOnDateFrom != null)
            {
                query = query.Where(r => r.StartDate >= filter.StartRepairOnDateFrom.Value);
            }
            if (filter.StartRepairOnDateTo != null)
            {
                query = query.Where(r => r.StartDate < filter.StartRepairOnDateTo.Value);
            }
            if (filter.HasRepairOnDateFrom != null)
            {
                // HasRepairOnDateFrom and HasRepairOnDateTo keep requests whose period overlaps
                // the range, with both bounds inclusive. TruncateTime drops the time of day, so a
                // request ending at 15:00 on day 10 still matches a From of day 10.
                query = query.Where(a => DbFunctions.TruncateTime(a.EndDate) >= filter.HasRepairOnDateFrom.Value);
            }
            if (filter.HasRepairOnDateTo != null)
            {
                query = query.Where(a => DbFunctions.TruncateTime(a.StartDate) <= filter.HasRepairOnDateTo.Value);
            }
            if (filter.Status != null)
            {
                query = query.Where(r => r.Status == filter.Status);
            }
            if (filter.RepairTypeIds != null && filter.RepairTypeIds.Any())
            {
                // When type ids are given, requests with no RepairTypeId are always excluded.
                query = query.Where(r => r.RepairTypeId != null && filter.RepairTypeIds.Contains(r.RepairTypeId.Value));
            }
            if (filter.OutOfOrderTypes != null && filter.OutOfOrderTypes.Any())
            {
                query = query.Where(a => filter.OutOfOrderTypes.Contains(a.OutOfOrderType));
            }
            if (filter.AssignedUserId != null)
            {
                // An AssignedUserId of -1 returns only requests with no assigned user. Any other
                // id matches requests where that user is either the assigned user or the
                // co-assigned user.
                query = filter.AssignedUserId == -1 ? query.Where(r => r.AssignedUserId == null) : query.Where(r => r.AssignedUserId == filter.AssignedUserId.Value || r.CoAssignedUserId == filter.AssignedUserId.Value);
            }
            if (filter.LocationIds != null && filter.LocationIds.Any())
            {
                // Location and room type filters go through the request's Room, so they compare
                // the room's LocationId or RoomTypeId rather than a field on the request.
                query = query.Where(r => filter.LocationIds.Contains(r.Room.LocationId));
            }
            if (filter.RoomIds != null && filter.RoomIds.Any())
            {
                query = query.Where(r => filter.RoomIds.Contains(r.RoomId));
            }
            if (filter.RoomTypeIds != null && filter.RoomTypeIds.Any())
            {
                query = query.Where(r => filter.RoomTypeIds.Contains(r.Room.RoomTypeId));
            }
            if (filter.RepairRequestIds != null && filter.RepairRequestIds.Any())
            {
                query = query.Where(r => filter.RepairRequestIds.Contains(r.Id));
            }
            if (filter.Deleted != null)
            {
                // Deleted true keeps only rows with a DeletedDate, and false keeps only rows
                // without one. Leaving Deleted null returns both.
                query = filter.Deleted == true ? query.Where(r => r.DeletedDate != null) : query.Where(r => r.DeletedDate == null);
            }
            return query.ToList();
        }
    }
}
