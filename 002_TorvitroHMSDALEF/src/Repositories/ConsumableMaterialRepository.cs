/*
 * Data access for consumable materials, built entirely on the shared read-only dictionary base.
 * The class adds no queries of its own and only hands its dependencies to that base.
 */
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Unity;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;
using Torvitro.HMS.Entities.Store;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// IConsumableMaterialRepository is met purely through members inherited from the base class.
    /// </summary>
    public class ConsumableMaterialRepository : ReadonlyPropertySpecificDictionaryRepository<ConsumableMaterial>, IConsumableMaterialRepository
    {
        #region Конструкторы

        /// <summary>
        /// All four dependencies go to the base constructor unchanged and in the same order.
        /// </summary>
        public ConsumableMaterialRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
