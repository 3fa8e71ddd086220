using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Credit card operation storage; it adds no queries of its own and relies fully on
    /// TorvitroRepository, which receives these services.
    /// </summary>
    public class CreditCardOperationRepository : TorvitroRepository<CreditCardOperation>, ICreditCardOperationRepository
    {
        public CreditCardOperationRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
