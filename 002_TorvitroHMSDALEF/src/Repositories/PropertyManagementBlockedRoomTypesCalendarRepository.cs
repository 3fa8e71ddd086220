using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Storage for blocked room types calendar entries; it adds no queries of its own, and the
    /// constructor hands its four services to TorvitroRepository.
    /// </summary>
    public class PropertyManagementBlockedRoomTypesCalendarRepository : TorvitroRepository<PropertyManagementBlockedRoomTypesCalendar>, IPropertyManagementBlockedRoomTypesCalendarRepository
    {
        public PropertyManagementBlockedRoomTypesCalendarRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
