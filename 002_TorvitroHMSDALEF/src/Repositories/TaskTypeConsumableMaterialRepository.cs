using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.DAL.Repositories.Unity;
using Torvitro.HMS.DAL.EF.Contexts;
using Jalbebex.Common.DAL;
using Jalbebex.Common.DAL.EF;
using Jalbebex.Common.DAL.Merging;
using Microsoft.Practices.Unity;
using Torvitro.HMS.BL.Contracts.Processing;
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
