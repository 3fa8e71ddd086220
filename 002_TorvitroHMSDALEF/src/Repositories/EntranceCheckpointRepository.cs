/*
 * Searches entrance checkpoints by free text over the base repository's Data query.
 */
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class EntranceCheckpointRepository : TorvitroRepository<EntranceCheckpoint>, IEntranceCheckpointRepository
    {
        public EntranceCheckpoint[] Find(string query)
        {
            // A row matches when its code starts with the query or its name contains it anywhere,
            // so query "A1" finds code "A12" and any name with "A1" inside; all matches are
            // materialized into an array.
            return Data.Where(d => d.EntranceCheckpointCode.StartsWith(query) || d.Name.Contains(query)).ToArray();
        }

        public EntranceCheckpointRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
