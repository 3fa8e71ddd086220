using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Unity;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;
using Torvitro.HMS.Entities.Tasks;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// Repository for consumable materials attached to individual tasks. It uses the general
    /// TorvitroRepository base with no overrides.
    /// </summary>
    public class TaskConsumableMaterialRepository : TorvitroRepository<TaskConsumableMaterial>, ITaskConsumableMaterialRepository
    {
        #region Конструкторы

        /// <summary>
        /// Dependencies go to the base constructor unchanged, with no local state.
        /// </summary>
        public TaskConsumableMaterialRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
