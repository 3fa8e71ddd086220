/*
 * Finds the discount tier that a given amount reaches, reading the Data query of a read-only
 * dictionary repository base.
 */
using Torvitro.HMS.Entities.Dictionaries;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class DiscountRepository : ReadonlyPropertySpecificDictionaryRepository<Discount>, IDiscountRepository
    {
        public Discount GetDiscountByDiscountAmount(decimal amount)
        {
            // Sorts by DiscountAmount descending and takes the first entry not above amount, which
            // is the largest tier reached: with tiers 5, 10 and 20 and amount 12 it returns the 10
            // tier; below every tier it returns null.
            var discount = Data.OrderByDescending(d => d.DiscountAmount)
                .FirstOrDefault(d => d.DiscountAmount <= amount);
            return discount;
        }

        public DiscountRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
