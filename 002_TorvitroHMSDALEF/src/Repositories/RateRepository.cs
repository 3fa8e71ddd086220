/*
 * Read-only dictionary repository for Rate entities, built on the property-specific base. Its
 * override loads the rate's applicable packages, applicable room types and variants into the
 * context before reading the rates in SortOrder. It provides a default-rate lookup and sets a
 * one-minute cache update wait time.
 */
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Infrastructure.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class RateRepository : ReadonlyPropertySpecificDictionaryRepository<Rate>, IRateRepository
    {
        protected override IEnumerable<Rate> GetAllInternal()
        {
            // The cast throws InvalidCastException if Context is not a TorvitroContext.
            var context = ((TorvitroContext) Context);
            // These sets are loaded into the context before the rates are read, so the related
            // rows are already present when the rates are materialised.
            context.RateApplicablePackages.ToList(); // ovime se pakuju direktno
            context.RateApplicableRoomTypes.ToList();
            context.RateVariants.Iterate();
            return Data.OrderBy(a=>a.SortOrder).ToList();
        }
        public Rate GetDefaultRate(long propertyId)
        {
            // GetAllActive orders by SortOrder, so the default is the lowest-sorted active,
            // undeleted rate of the property, or null if there is none.
            return GetAllActive(propertyId).FirstOrDefault();
            }

        protected override TimeSpan CacheUpdateWaitTime()
        {
            // Overrides the base cache update wait time with one minute for rates.
            return TimeSpan.FromMinutes(1);
        }

        public RateRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
