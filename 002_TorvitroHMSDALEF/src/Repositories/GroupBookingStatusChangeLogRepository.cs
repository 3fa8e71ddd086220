using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Group booking status change log storage; it adds no queries of its own and uses
    /// TorvitroRepository, which receives these constructor services.
    /// </summary>
    public class GroupBookingStatusChangeLogRepository : TorvitroRepository<GroupBookingStatusChangeLog>, IGroupBookingStatusChangeLogRepository
    {
        public GroupBookingStatusChangeLogRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
