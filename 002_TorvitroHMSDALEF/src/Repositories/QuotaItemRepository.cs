using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;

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
