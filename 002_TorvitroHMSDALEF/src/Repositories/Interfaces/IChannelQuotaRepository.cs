/*
 * Declares ChannelQuota storage access with three list queries: one by a set of rate codes, one by
 * an optional quota id, and one by a ChannelQuotaFilter.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Channels;
using Torvitro.HMS.Entities.Channels;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IChannelQuotaRepository : IRepository<ChannelQuota>
    {
        List<ChannelQuota> GetQuotasWithRates(string[] rateCodes);

        List<ChannelQuota> GetChannelQuotas(long? quotaId);

        List<ChannelQuota> GetByFilter(ChannelQuotaFilter filter);
    }
}
