/*
 * Repository for PropertyCalendar entries, the per-property calendar rows that carry a date range,
 * a day type or season code and a room type. It offers two query methods. One takes a property and
 * an optional date window, and the other takes a PropertyCalendarFilter object. In both, each
 * supplied criterion narrows a single IQueryable, which runs once at the end, newest-created
 * first.
 */
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PropertyCalendars;
using Torvitro.HMS.DAL.Repositories;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
    public class PropertyCalendarRepository : TorvitroRepository<PropertyCalendar>, IPropertyCalendarRepository
    {
        public PropertyCalendarRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        /// <summary>
        /// Keeps entries whose range overlaps the window. An entry ending exactly on dateFrom is
        /// excluded because the test is strict (&gt;). An entry starting on dateTo is kept (&lt;=).
        /// For example, with dateFrom at 10 Jan, an entry ending 10 Jan drops out.
        /// </summary>
        public List<PropertyCalendar> GetByFilter(long propertyId, DateTime? dateFrom, DateTime? dateTo)
        {
            var query = Data.Where(pc => pc.PropertyId == propertyId);

            if (dateFrom.HasValue)                            
                query = query.Where(pc => pc.Range.DateTimeTo > dateFrom);
            
            if (dateTo.HasValue)
                query = query.Where(pc => pc.Range.DateTimeFrom <= dateTo);

            return query.OrderByDescending(pc => pc.CreatedDate).ToList();
        }

        /// <summary>
        /// Each filter field left null adds no condition, so an empty filter returns every calendar
        /// row. A null filter object throws NullReferenceException on the first property access.
        /// </summary>
        public List<PropertyCalendar> GetByFilter(PropertyCalendarFilter filter)
        {
            IQueryable<PropertyCalendar> query = Data;

            if (filter.PropertyId != null)
                query = query.Where(pc => pc.PropertyId == filter.PropertyId);

            if (filter.FilterByDayType != null)
            {
                // false keeps only season-code rows and true keeps only day-type rows. A null
                // FilterByDayType skips this branch, so both kinds of row remain.
                if(!filter.FilterByDayType.Value)
                    query = query.Where(pc => pc.SeasonCodeId != null);
                else
                    query = query.Where(pc => pc.DayTypeId != null);
            }

             if (filter.DayTypeId != null)
                query = query.Where(pc => pc.DayTypeId == filter.DayTypeId.Value);

            if (filter.SeasonCodeId != null)
                query = query.Where(pc => pc.SeasonCodeId == filter.SeasonCodeId.Value);

            if (filter.RoomTypeId != null)
                query = query.Where(pc => pc.RoomTypeId == filter.RoomTypeId.Value);

            // Sorting by CreatedDate descending puts the most recently created entries first for
            // every combination of criteria.
            return query.OrderByDescending(d => d.CreatedDate).ToList();
        }
    }
}
