using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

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
