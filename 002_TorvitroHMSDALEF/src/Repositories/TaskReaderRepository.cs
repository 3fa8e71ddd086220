/*
 * Data access for task readers. It uses the general TorvitroRepository base rather than a
 * dictionary base and adds no behaviour.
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
    /// The entity type is written fully qualified because the Tasks namespace is not imported here.
    /// </summary>
    public class TaskReaderRepository : TorvitroRepository<Torvitro.HMS.Entities.Tasks.TaskReader>, ITaskReaderRepository
    {
        #region Конструкторы

        /// <summary>
        /// Dependencies are forwarded unchanged to TorvitroRepository.
        /// </summary>
        public TaskReaderRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion
    }
}
