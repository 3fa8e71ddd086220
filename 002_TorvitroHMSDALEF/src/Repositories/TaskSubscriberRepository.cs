/*
 * Data access for task subscribers. It relies wholly on the general TorvitroRepository base and
 * declares nothing beyond a forwarding constructor.
 */
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Unity;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    /// <summary>
    /// The entity type is fully qualified because only the Dictionaries namespace is imported.
    /// Every ITaskSubscriberRepository member therefore comes from the base class.
    /// </summary>
    public class TaskSubscriberRepository : TorvitroRepository<Torvitro.HMS.Entities.Tasks.TaskSubscriber>, ITaskSubscriberRepository
    {
        #region Конструкторы

        /// <summary>
        /// All dependencies are passed unchanged to TorvitroRepository.
        /// </summary>
        public TaskSubscriberRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
