using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Quota item storage; it adds no queries of its own, and all behaviour comes from
    /// TorvitroRepository.
    /// </summary>
    public class QuotaItemRepository : TorvitroRepository<QuotaItem>, IQuotaItemRepository
    {
        public QuotaItemRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
