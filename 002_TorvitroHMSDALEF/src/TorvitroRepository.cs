using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.EF.ConflictResolver;
using Quirco.Common.DAL.Merging;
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

        /// <summary>
        /// The unit of work as the hotel context, so repositories reach its sets directly.
        /// </summary>
        protected new TorvitroContext Context => (TorvitroContext)base.Context;
    }
}
