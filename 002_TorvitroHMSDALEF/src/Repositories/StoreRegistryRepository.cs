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
    /// Stock records use TorvitroRepository instead of the dictionary base. So they get the general
    /// repository behaviour rather than the dictionary-specific one.
    /// </summary>
    public class StoreRegistryRepository : TorvitroRepository<StoreRegistry>, IStoreRegistryRepository
    {
        #region Конструкторы

        /// <summary>
        /// Dependencies go to the base constructor unchanged; nothing else is set up here.
        /// </summary>
        public StoreRegistryRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
