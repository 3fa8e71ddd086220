/*
 * Declares ExternalId storage access, plus a list query keyed by an EntityId<long> value.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Quirco.Common.Entities;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface IExternalIdRepository : IRepository<ExternalId>
    {
        List<ExternalId> GetForEntity(EntityId<long> entityId);
    }
}
