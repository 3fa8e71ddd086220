/*
 * Implements IRoomAccessAreaRepository for RoomAccessArea entities through
 * TorvitroRepository<RoomAccessArea> alone, declaring nothing but a constructor.
 */
using System.Linq.Expressions;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using System.Data.Entity;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class RoomAccessAreaRepository : TorvitroRepository<RoomAccessArea>, IRoomAccessAreaRepository
    {
        /// <summary>
        /// Each of the four dependencies goes to the base constructor as given, so the caller that
        /// builds this repository decides all of them.
        /// </summary>
        public RoomAccessAreaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
