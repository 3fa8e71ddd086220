/*
 * Gives StandardFolioPocket entities their IStandardFolioPocketRepository implementation through
 * ReadonlyPropertySpecificDictionaryRepository<StandardFolioPocket>, adding no queries of its own.
 */
using System.Linq.Expressions;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using System.Data.Entity;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class StandardFolioPocketRepository : ReadonlyPropertySpecificDictionaryRepository<StandardFolioPocket>, IStandardFolioPocketRepository
    {
        /// <summary>
        /// The constructor keeps no state and runs no checks; it forwards the unit of work, merger,
        /// context factory and number generator to the base class.
        /// </summary>
        public StandardFolioPocketRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
