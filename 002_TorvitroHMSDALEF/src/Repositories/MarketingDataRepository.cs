/*
 * Looks up the marketing data on the folio of a guest profile or a company profile, chosen by
 * account type. Each query projects only the profile id and the folio's MarketingData, so the
 * whole profile entity is not loaded. An id that matches nothing returns null.
 */
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL.Merging;
using System.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories {
    public class MarketingDataRepository : TorvitroRepository<MarketingData>, IMarketingDataRepository {
        public MarketingData GetByAccountId(long accountId, AccountType type) {
            var context = (TorvitroContext)Context;
            if (type == AccountType.GuestProfile) {
                return context.GuestProfiles
                    .Select(gp => new { gp.Id, gp.Folio.MarketingData })
                    .FirstOrDefault(gp => gp.Id == accountId)?.MarketingData;
            }
            else if (type == AccountType.CompanyProfile) {
                return context.CompanyProfiles
                    .Select(gp => new { gp.Id, gp.Folio.MarketingData })
                    .FirstOrDefault(gp => gp.Id == accountId)?.MarketingData;
            }
            // Any other account type has no folio lookup here and returns null.
            return null;
        }

        public MarketingDataRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator) {
        }
    }
}
