using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Storage for quota item service item variants; it adds no queries of its own, and all
    /// behaviour comes from TorvitroRepository.
    /// </summary>
    public class QuotaItemServiceItemVariantRepository : TorvitroRepository<QuotaItemServiceItemVariant>, IQuotaItemServiceItemVariantRepository
    {
        public QuotaItemServiceItemVariantRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
