using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Storage for calendar entries holding the number of days to release a reservation; it adds
    /// nothing beyond TorvitroRepository, which gets all four constructor services.
    /// </summary>
    public class PropertyManagementNumDaysToReleaseReservationCalendarRepository : TorvitroRepository<PropertyManagementNumDaysToReleaseReservationCalendar>, IPropertyManagementNumDaysToReleaseReservationCalendarRepository
    {
        public PropertyManagementNumDaysToReleaseReservationCalendarRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
