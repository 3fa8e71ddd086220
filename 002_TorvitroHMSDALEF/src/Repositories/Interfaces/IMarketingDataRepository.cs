/*
 * Declares MarketingData storage access, plus a single lookup by account id together with its
 * AccountType.
 */
using Quirco.Common.DAL;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IMarketingDataRepository : IRepository<MarketingData>
    {
        MarketingData GetByAccountId(long accountId, AccountType type);
    }
}
