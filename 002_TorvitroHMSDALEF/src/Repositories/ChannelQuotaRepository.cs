/*
 * Queries channel quotas from the repository's Data set for channel synchronisation. Each method
 * adds filters to the query, eager-loads related data with Include and materialises the result
 * into a List, so callers can read the included navigation data from the returned objects. Only
 * GetChannelQuotas and GetByFilter restrict results to active quotas on active channels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.BL.Contracts.Channels;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class ChannelQuotaRepository : TorvitroRepository<ChannelQuota>, IChannelQuotaRepository
    {
        public List<ChannelQuota> GetQuotasWithRates(string[] rateCodes)
        {
            // Selects a quota when its channel (not the quota itself) has a rate whose code is in
            // rateCodes. An empty array matches nothing, and this query applies no IsActive check.
            return Data.Where(quota => quota.Channel.Rates.Any(r => rateCodes.Contains(r.Rate.Code)))
                    .Include(q => q.Rates)
                    .Include(q => q.Channel.Rates)
                    .Include(q => q.Channel.RoomTypes)
                    .ToList();
        }
        
        public List<ChannelQuota> GetChannelQuotas(long? quotaId)
        {
            // Returns only active quotas on active channels that carry a non-empty ExternalId.
            return Data
                .Where(quota => quota.QuotaId == quotaId 
                    && quota.IsActive && !string.IsNullOrEmpty(quota.ExternalId) && quota.Channel.IsActive)
                .Include(q => q.Rates)
                .Include(q => q.Channel.Rates)
                .Include(q => q.Channel.RoomTypes)
                .ToList();
        }

        public List<ChannelQuota> GetByFilter(ChannelQuotaFilter filter)
        {
            // Each non-empty filter field adds another AND condition. Null or empty fields are
            // skipped, so an empty filter returns every active quota.
            IQueryable<ChannelQuota> query = Data;
            if (!string.IsNullOrEmpty(filter.ChannelType))
            {
                query = query.Where(q => q.Channel.TypeName == filter.ChannelType);
            }
            if (!string.IsNullOrEmpty(filter.ChannelName))
            {
                query = query.Where(q => q.Channel.Name == filter.ChannelName);
            }
            if (!string.IsNullOrEmpty(filter.QuotaId))
            {
                // filter.QuotaId is compared with ExternalId, not with the QuotaId column.
                query = query.Where(q => q.ExternalId == filter.QuotaId);
            }
            // Only Channel is included here, unlike the other methods, which also load rates and
            // room types.
            return query.Where(q => q.IsActive && q.Channel.IsActive)
                .Include(q => q.Channel)
                .ToList();
        }

        public ChannelQuotaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
