/*
 * Gives TaxTransactionDefinition entities the generic TorvitroRepository behaviour under the
 * ITaxTransactionDefinitionRepository contract and adds no members; the constructor just forwards
 * its four dependencies to the base.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TaxTransactionDefinitionRepository : TorvitroRepository<TaxTransactionDefinition>, ITaxTransactionDefinitionRepository
    {
        public TaxTransactionDefinitionRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
