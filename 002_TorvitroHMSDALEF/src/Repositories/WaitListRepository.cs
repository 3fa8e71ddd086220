/*
 * Data access for wait lists, built on the read-only dictionary base with no overrides or extra
 * queries.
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
    /// IWaitListRepository is satisfied only by members inherited from the base.
    /// </summary>
    public class WaitListRepository : ReadonlyPropertySpecificDictionaryRepository<WaitList>, IWaitListRepository
    {
        #region Конструкторы

        /// <summary>
        /// Dependencies are forwarded unchanged to the base constructor.
        /// </summary>
        public WaitListRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        #endregion

    }
}
