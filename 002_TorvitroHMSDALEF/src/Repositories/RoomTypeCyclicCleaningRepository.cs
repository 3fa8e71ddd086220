/*
 * Handles RoomTypeCyclicCleaning entities by inheriting TorvitroRepository<RoomTypeCyclicCleaning>
 * for IRoomTypeCyclicCleaningRepository, with no members of its own.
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
    public class RoomTypeCyclicCleaningRepository : TorvitroRepository<RoomTypeCyclicCleaning>, IRoomTypeCyclicCleaningRepository
    {
        /// <summary>
        /// The base class receives all four dependencies exactly as passed in; nothing else happens
        /// when this repository is constructed.
        /// </summary>
        public RoomTypeCyclicCleaningRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
