/*
 * Narrows the base repository to entity types that implement both the simple-dictionary and
 * stateful interfaces, and adds no behaviour of its own.
 */
namespace Torvitro.HMS.DAL.EF
{
    using Quirco.Common.DAL;
    using Quirco.Common.DAL.EF;
    using Quirco.Common.DAL.EF.Dictionaries;
    using Quirco.Common.DAL.Merging;
    using Quirco.Common.Entities.Dictionaries;
    using Quirco.Common.EF;

    public class TorvitroCachedRepository<T> : CachedRepository<T> where T : class, ISimpleDictionaryEntity, IStatefulEntity
    {
        /// <summary>
        /// Passes all four dependencies unchanged and in the same order to the base constructor.
        /// </summary>
        public TorvitroCachedRepository(
            IUnitOfWork context, 
            IEntityMerger merger, 
            IDbContextFactory contextFactory, 
            IGenericNumberGenerator genericNumberGenerator) : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
