/*
 * Returns the load segments that match a filter. Each criterion that is set narrows the query, the
 * criteria combine with AND, and the database is queried once at ToList. With no criteria set,
 * every segment is returned.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Torvitro.HMS.BL.Contracts.RevenueManagement;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories {
    [DontLogChanges]
    public class PropertyCalendarLoadSegmentRepository: TorvitroRepository<PropertyCalendarLoadSegment>, IPropertyCalendarLoadSegmentRepository {
        public List<PropertyCalendarLoadSegment> FindLoadSegments(PropertyCalendarLoadSegmentsFilter filter) {
            var segments = Data;

            if (filter.DateRange != null) {
                // The range includes its start but not its end, so a range from day 1 to day 3
                // covers days 1 and 2.
                segments = segments.Where(l => filter.DateRange.DateTimeFrom <= l.Date && l.Date < filter.DateRange.DateTimeTo);
            }

            if (filter.AnalysisDateRange != null) {
                segments = segments.Where(l => filter.AnalysisDateRange.DateTimeFrom <= l.AnalysisDate && l.AnalysisDate < filter.AnalysisDateRange.DateTimeTo);
            }

            // A null Status skips this filter, but an empty Status collection matches no segments.
            if(filter.Status != null) {
                segments = segments.Where(l => filter.Status.Contains(l.Status));
            }

            return segments.ToList();
        }


        public PropertyCalendarLoadSegmentRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator) {
        }
    }
}
