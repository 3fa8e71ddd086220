using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.EF.ConflictResolver;
using Jalbebex.Common.DAL.Merging;
using Jalbebex.Common.DAL.Security;
using Jalbebex.Common.EF;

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
