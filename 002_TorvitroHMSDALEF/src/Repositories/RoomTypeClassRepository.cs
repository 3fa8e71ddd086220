/*
 * Implements IRoomTypeClassRepository by inheriting
 * ReadonlyPropertySpecificDictionaryRepository<RoomTypeClass> unchanged, declaring only a
 * constructor.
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
    public class RoomTypeClassRepository : ReadonlyPropertySpecificDictionaryRepository<RoomTypeClass>, IRoomTypeClassRepository
    {
        /// <summary>
        /// Forwards the unit of work, merger, context factory and number generator to the base
        /// constructor without reading or storing any of them itself.
        /// </summary>
        public RoomTypeClassRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
