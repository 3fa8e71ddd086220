/*
 * Gives repository access to invoice blanks using only the base repository's behaviour, and marks
 * the class with the DontLogChanges attribute.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
    public class InvoiceBlankRepository : TorvitroRepository<InvoiceBlank>, IInvoiceBlankRepository
    {
        public InvoiceBlankRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
