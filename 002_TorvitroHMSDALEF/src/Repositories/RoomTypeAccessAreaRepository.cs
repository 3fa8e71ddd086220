/*
 * Gives RoomTypeAccessArea rows a repository behind IRoomTypeAccessAreaRepository, taking every
 * member from TorvitroRepository<RoomTypeAccessArea>.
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
    public class RoomTypeAccessAreaRepository : TorvitroRepository<RoomTypeAccessArea>, IRoomTypeAccessAreaRepository
    {
        /// <summary>
        /// Adds no setup of its own: the unit of work, merger, context factory and number generator
        /// are forwarded to the base class as they arrive.
        /// </summary>
        public RoomTypeAccessAreaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
