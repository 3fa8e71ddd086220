/*
 * Read-only property-specific dictionary repository contract for tag groups that adds a lookup by
 * entity type ids.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITagGroupRepository : IReadonlyPropertySpecificDictionaryRepository<TagGroup>
    {
        List<TagGroup> GetByEntityTypeIds(IEnumerable<long> entityTypeIds);
    }
}
