/*
 * Serves TransactionType entries through ReadonlyPropertySpecificDictionaryRepository under
 * ITransactionTypeRepository with no overrides, so loading follows the base class; the constructor
 * only passes its four dependencies along.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TransactionTypeRepository : ReadonlyPropertySpecificDictionaryRepository<TransactionType>, ITransactionTypeRepository
    {
        public TransactionTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
