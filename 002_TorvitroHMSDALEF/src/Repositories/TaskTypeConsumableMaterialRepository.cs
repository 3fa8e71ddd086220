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
    /// Repository for links between task types and consumable materials. It is built on
    /// TorvitroRepository, not the dictionary base, and adds nothing.
    /// </summary>
    public class TaskTypeConsumableMaterialRepository : TorvitroRepository<TaskTypeConsumableMaterial>, ITaskTypeConsumableMaterialRepository
    {
        #region Конструкторы

        /// <summary>
        /// All four dependencies go to the base; the container must be able to resolve each one.
        /// </summary>
        public TaskTypeConsumableMaterialRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
