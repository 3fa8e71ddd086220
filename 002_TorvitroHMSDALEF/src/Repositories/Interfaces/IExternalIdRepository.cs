using Quirco.Common.DAL;
using Quirco.Common.Entities;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IExternalIdRepository : IRepository<ExternalId>
    {
        List<ExternalId> GetForEntity(EntityId<long> entityId);
    }
}
