using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.EF.ConflictResolver;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.Security;
using Quirco.Common.EF;

namespace Torvitro.HMS.DAL.EF
{
    /// <summary>
    /// Conflict-resolving repository restricted to stateful entities with long keys; the
    /// constructor only forwards its dependencies to the base.
    /// </summary>
    public class TorvitroRepository<T> : ConflictResolvingRepository<T>
        where T : class, IEntity<long>, IStatefulEntity
    {
        public TorvitroRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
