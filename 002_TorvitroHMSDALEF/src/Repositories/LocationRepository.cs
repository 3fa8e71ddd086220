/*
 * Read-only dictionary repository for Location entities that inherits the per-property lookups of
 * its generic base. Its one override loads every location, ordered by SortOrder, together with its
 * child locations.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class LocationRepository : ReadonlyPropertySpecificDictionaryRepository<Location>, ILocationRepository
    {
        /// <summary>
        /// Include eager-loads ChildLocations in the same query, so the hierarchy can be walked
        /// without more database trips. ToList runs the query at once.
        /// </summary>
        protected override IEnumerable<Location> GetAllInternal()
        {
            return Data.OrderBy(d => d.SortOrder).Include(a => a.ChildLocations).ToList();
        }
        public LocationRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
