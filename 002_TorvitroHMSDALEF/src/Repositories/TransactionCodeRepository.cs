/*
 * Serves TransactionCode dictionary entries through the read-only dictionary base. Its full load
 * first reads every tax, account-type, reservation-status and group-booking-status link row
 * through the repository's context. It then returns the codes sorted by SortOrder as a list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TransactionCodeRepository : ReadonlyPropertySpecificDictionaryRepository<TransactionCode>, ITransactionCodeRepository
    {
        public TransactionCodeRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }


        protected override IEnumerable<TransactionCode> GetAllInternal()
        {
            // Each of the four link sets is read whole through the same Context before the codes
            // are queried, so those rows are already tracked when the codes load.
            var allTCTax = Context.Set<TransactionCodeTax>().ToList();
            var allTCAT = Context.Set<TransactionCodeAccountType>().ToList();
            var allTrCStat = Context.Set<TransactionCodeReservationStatus>().ToList();
            var allTCBook = Context.Set<TransactionCodeGroupBookingStatus>().ToList();

            return this.Data.OrderBy(a => a.SortOrder).ToList();
        }
    }
}
