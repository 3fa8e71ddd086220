using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Property audit log item storage; it adds no queries of its own and relies fully on
    /// TorvitroRepository, which receives these services.
    /// </summary>
    public class PropertyAuditLogItemRepository : TorvitroRepository<PropertyAuditLogItem>, IPropertyAuditLogItemRepository
    {
        public PropertyAuditLogItemRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
