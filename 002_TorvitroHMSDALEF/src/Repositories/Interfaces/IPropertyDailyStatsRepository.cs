/*
 * Declares PropertyDailyStats storage access, plus a query that returns the last stats list for
 * one property id.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Cache;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IPropertyDailyStatsRepository : IRepository<PropertyDailyStats>
    {
        System.Collections.Generic.List<PropertyDailyStats> GetLastStats(long propertyId);
    }
}
