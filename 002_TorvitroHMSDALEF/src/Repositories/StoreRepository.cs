/*
 * Data access for stores, built on the same read-only dictionary base as the other dictionary
 * repositories, with nothing overridden.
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
    /// IStoreRepository is satisfied only by inherited members.
    /// </summary>
    public class StoreRepository : ReadonlyPropertySpecificDictionaryRepository<Store>, IStoreRepository
    {
        #region Конструкторы

        /// <summary>
        /// Dependencies are forwarded unchanged to the base constructor.
        /// </summary>
        public StoreRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
