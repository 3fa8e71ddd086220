/*
 * Overrides single-document lookup so that a store document comes back with its Items collection
 * loaded in the same query.
 */
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class StoreDocumentRepository : TorvitroRepository<StoreDocument>, IStoreDocumentRepository
    {
        public override StoreDocument Get(long id)
        {
            // FirstOrDefault returns null when no document has this id, so callers must handle a
            // missing document.
            var item = Data.Include(d => d.Items)
                                .FirstOrDefault(d => d.Id == id);
            return item;
        }

        public StoreDocumentRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
