using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class CreditLimitRepository : ReadonlyPropertySpecificDictionaryRepository<CreditLimit>, ICreditLimitRepository
    {
        /// <summary>
        /// The folio pocket limits are read into the context first so that the base load can use
        /// the already tracked rows instead of querying per item.
        /// </summary>
        protected override IEnumerable<CreditLimit> GetAllInternal()
        {
            //HMSPROD-126: 
            // Trying to read these with a table join caused very high CPU load. Eventually, we may address this by reading the entire table with one query.
            // Still, reading some data with one query, and iterating over an IEnumerable should be better than having multiple queries in InternalGetAll. 
            Context.Set<StandardFolioPocketCreditLimit>().Iterate();

            return base.GetAllInternal();
        }

        public CreditLimitRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
