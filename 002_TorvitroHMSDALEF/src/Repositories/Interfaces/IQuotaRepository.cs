using Quirco.Common.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IQuotaRepository : IRepository<Quota>
    {
        List<Quota> GetQuotasByFilter(QuotaFilter filter);

        List<Quota> GetQuotasEffectiveOnDate(long propertyId, DateTime date);

        Quota GetShortQuotaInfo(long quotaId);
    }
}
