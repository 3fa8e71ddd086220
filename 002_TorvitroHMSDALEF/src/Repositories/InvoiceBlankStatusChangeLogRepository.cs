using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Invoice blank status change log storage; it adds no queries of its own and uses
    /// TorvitroRepository, which receives these constructor services.
    /// </summary>
    public class InvoiceBlankStatusChangeLogRepository : TorvitroRepository<InvoiceBlankStatusChangeLog>, IInvoiceBlankStatusChangeLogRepository
    {
        public InvoiceBlankStatusChangeLogRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
