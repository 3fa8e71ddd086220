/*
 * Returns the daily stats rows of one property whose EndDate is null, treating these as still
 * open. The result is a list, so several open rows are all returned, and a property with none gets
 * an empty list.
 */
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Cache;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{

    [DontLogChanges]
    public class PropertyDailyStatsRepository : TorvitroRepository<PropertyDailyStats>, IPropertyDailyStatsRepository
    {
        public System.Collections.Generic.List<PropertyDailyStats> GetLastStats(long propertyId)
        {
            return Data.Where(a => a.PropertyId == propertyId && a.EndDate == null).ToList();
        }

        public PropertyDailyStatsRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
