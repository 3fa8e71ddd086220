/*
 * Finds the overbooking limit records for one property whose date ranges overlap a requested
 * range, optionally limited to certain room types. The results are ordered with the most recently
 * created first.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL.Merging;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.DAL.Repositories;

namespace Torvitro.HMS.DAL.EF.Repositories {
    public class PropertyManagementOverbookingLimitCalendarRepository : TorvitroRepository<PropertyManagementOverbookingLimitCalendar>, IPropertyManagementOverbookingLimitCalendarRepository {
        public List<PropertyManagementOverbookingLimitCalendar> GetOverbookingLimit(long propertyId, DateRange dateRange, long[] roomTypeIds) {
            // The overlap test is strict: a record that ends exactly when the requested range
            // starts, or starts exactly when it ends, is excluded.
            var respc = Data.Where(pc => pc.PropertyId == propertyId && pc.DateRange.DateTimeTo > dateRange.DateTimeFrom && pc.DateRange.DateTimeFrom < dateRange.DateTimeTo);

            // A null roomTypeIds means all room types, while an empty array matches no records.
            if (roomTypeIds != null) {
                respc = respc.Where(pc => roomTypeIds.Contains(pc.RoomTypeId));
            }

            // With the newest record first, a caller that takes the first match per room type gets
            // the latest limit.
            return respc.OrderByDescending(pc => pc.CreatedDate).ToList();
        }


        public PropertyManagementOverbookingLimitCalendarRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator) {
        }
    }
}
