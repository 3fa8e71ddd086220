/*
 * Serves TaxDefinition dictionary entries through the read-only dictionary base. Its full-load
 * override returns each definition with its tax transaction definitions eagerly included, sorted
 * by SortOrder.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TaxDefinitionRepository : ReadonlyPropertySpecificDictionaryRepository<TaxDefinition>, ITaxDefinitionRepository
    {
        public TaxDefinitionRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        protected override IEnumerable<TaxDefinition> GetAllInternal()
        {
            // ToList executes the query inside this method, so the included collections are
            // already filled when the list is returned.
            return this.Data
                .Include(a => a.TaxTransactionDefinitions)
                .OrderBy(x => x.SortOrder)
                .ToList();

        }
    }
}
