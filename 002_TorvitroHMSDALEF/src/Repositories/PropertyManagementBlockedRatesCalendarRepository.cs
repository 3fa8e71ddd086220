using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Storage for blocked rates calendar entries; it adds no queries of its own, and the
    /// constructor hands its four services straight to TorvitroRepository.
    /// </summary>
    public class PropertyManagementBlockedRatesCalendarRepository : TorvitroRepository<PropertyManagementBlockedRatesCalendar>, IPropertyManagementBlockedRatesCalendarRepository
    {
        public PropertyManagementBlockedRatesCalendarRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
