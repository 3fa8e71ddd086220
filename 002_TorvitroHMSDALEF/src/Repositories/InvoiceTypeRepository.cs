/*
 * Returns all invoice types in SortOrder order for the dictionary base.
 */
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;
using System.Collections.Generic;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class InvoiceTypeRepository : TorvitroDictionaryRepository<InvoiceType>, IInvoiceTypeRepository
    {
        /// <summary>
        /// Reads every InvoiceTypeTransactionCodes row into the context first, ignoring the list
        /// itself, so those rows are already present in the context when the invoice types are
        /// materialized; the types then come back sorted by SortOrder ascending.
        /// </summary>
        protected override IEnumerable<InvoiceType> GetAllInternal()
        {
            ((TorvitroContext)Context).InvoiceTypeTransactionCodes.ToList();
            return Data.OrderBy(a => a.SortOrder).ToList();
        }

        public InvoiceTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
