/*
 * Gives TransactionCodeAccountType link rows the generic TorvitroRepository behaviour under
 * ITransactionCodeAccountTypeRepository and adds no members; the constructor just forwards the
 * unit of work, merger, context factory and number generator.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TransactionCodeAccountTypeRepository : TorvitroRepository<TransactionCodeAccountType>, ITransactionCodeAccountTypeRepository
    {
        public TransactionCodeAccountTypeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
