// Stand-in for the Quirco framework (Quirco.Common): tags are stored as their ids between slashes,
// "/3/17/", so one tag is found with Contains("/17/"). No tags give null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Common.Infrastructure.Tags
{
    public class TagsStringSerializer : ITagsStringSerializer
    {
        public string Serialize(IEnumerable<long> tagIds)
        {
            var ids = (tagIds ?? Enumerable.Empty<long>()).Distinct().ToList();
            return ids.Count == 0 ? null : "/" + string.Join("/", ids) + "/";
        }

        public IEnumerable<long> Deserialize(string serializedTags)
        {
            if (string.IsNullOrEmpty(serializedTags))
                return Enumerable.Empty<long>();
            return serializedTags.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
        }
    }
}
