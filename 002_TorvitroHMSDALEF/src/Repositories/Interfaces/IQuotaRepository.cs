/*
 * Declares Quota storage access: a list driven by a QuotaFilter, the quotas of one property
 * effective on a date, and a short-info load by quota id.
 */
using System.Collections.Generic;
using System;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IQuotaRepository : IRepository<Quota>
    {
        List<Quota> GetQuotasByFilter(QuotaFilter filter);

        List<Quota> GetQuotasEffectiveOnDate(long propertyId, DateTime date);

        Quota GetShortQuotaInfo(long quotaId);
    }
}
