/*
 * Lists a property's management calendar entries with the newest created first, optionally keeping
 * only entries whose date range overlaps the filter's range.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class PropertyManagementCalendarRepository : TorvitroRepository<PropertyManagementCalendar>, IPropertyManagementCalendarRepository
    {
        public List<PropertyManagementCalendar> GetByFilter(PropertyManagementCalendarFilter filter)
        {
            var result = Data.Where(pc => pc.PropertyId == filter.PropertyId);
            if (filter.DateRange != null)
            {
                // Overlap test: an entry that ends exactly at the filter's start is excluded,
                // while one that starts exactly at the filter's end is included. Without a
                // DateRange, every entry of the property is returned.
                result = result.Where(pc => pc.DateRange.DateTimeTo > filter.DateRange.DateTimeFrom && pc.DateRange.DateTimeFrom <= filter.DateRange.DateTimeTo);
            }

            return result.OrderByDescending(pc => pc.CreatedDate).ToList();
        }

        public PropertyManagementCalendarRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
