/*
 * Read-only property-specific dictionary repository contract for tags that adds a lookup by a tag
 * group's system code.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITagRepository : IReadonlyPropertySpecificDictionaryRepository<Tag>
    {
        List<Tag> GetByTagGroupSystemCode(string systemCode);
    }
}
