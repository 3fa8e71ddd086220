/*
 * Returns the external identifier records attached to one entity, identified by its type name plus
 * its numeric id.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class ExternalIdRepository : TorvitroRepository<ExternalId>, IExternalIdRepository
    {
        public List<ExternalId> GetForEntity(EntityId<long> entityId)
        {
            string typeName = entityId.TypeName;
            // Both EntityType and EntityId must match, because the same numeric id can belong to
            // entities of different types; the list is empty when nothing is attached.
            return Data.Where(d => d.EntityType == typeName && d.EntityId == entityId.Id).ToList();
        }

        public ExternalIdRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
