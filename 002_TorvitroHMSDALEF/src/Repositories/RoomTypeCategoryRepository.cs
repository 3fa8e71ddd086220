/*
 * Serves RoomTypeCategory through ReadonlyPropertySpecificDictionaryRepository<RoomTypeCategory>,
 * which supplies all of its behaviour for IRoomTypeCategoryRepository.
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
    public class RoomTypeCategoryRepository : ReadonlyPropertySpecificDictionaryRepository<RoomTypeCategory>, IRoomTypeCategoryRepository
    {
        /// <summary>
        /// No state is kept here; the four dependencies pass unchanged to
        /// ReadonlyPropertySpecificDictionaryRepository, which is where every query this class
        /// answers is defined.
        /// </summary>
        public RoomTypeCategoryRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
