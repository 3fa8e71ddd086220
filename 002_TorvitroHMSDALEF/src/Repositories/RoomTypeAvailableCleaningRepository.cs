/*
 * Backs IRoomTypeAvailableCleaningRepository with TorvitroRepository<RoomTypeAvailableCleaning>,
 * adding no queries or overrides of its own.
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
    public class RoomTypeAvailableCleaningRepository : TorvitroRepository<RoomTypeAvailableCleaning>, IRoomTypeAvailableCleaningRepository
    {
        /// <summary>
        /// The constructor only hands its four arguments on to the base constructor, so changing
        /// behaviour here means changing the base class or overriding one of its members.
        /// </summary>
        public RoomTypeAvailableCleaningRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
