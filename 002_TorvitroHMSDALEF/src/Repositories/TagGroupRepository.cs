/*
 * Serves TagGroup dictionary entries through the read-only dictionary base. Its full-load override
 * returns each group with its entity-type links and tags, sorted by SortOrder. A second lookup
 * filters the result of GetAll in memory by entity type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class TagGroupRepository : ReadonlyPropertySpecificDictionaryRepository<TagGroup>, ITagGroupRepository
    {
        public TagGroupRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        protected override IEnumerable<TagGroup> GetAllInternal()
        {
            // Both Include calls load the collections in the same query, and ToList runs that
            // query here, so callers get materialized groups rather than a deferred query.
            return this.Data
                .Include(a => a.TagGroupEntityTypes)
                .Include(a => a.Tags)
                .OrderBy(x => x.SortOrder)
                .ToList();
        }

        public List<TagGroup> GetByEntityTypeIds(IEnumerable<long> entityTypeIds)
        {
            // A group matches only if its links cover every requested id, so an empty id list
            // returns every group. For example, ids {1, 2} match a group linked to 1, 2 and 3, but
            // not a group linked only to 1.
            return GetAll().Where(tg => entityTypeIds.All(id => tg.TagGroupEntityTypes.Select(tget => tget.EntityTypeId).Contains(id))).ToList();
        }
    }
}
