// Stand-in for the Quirco framework (Quirco.Common): converts tag ids to and from their stored string.
using System.Collections.Generic;

namespace Quirco.Common.Infrastructure.Tags
{
    public interface ITagsStringSerializer
    {
        string Serialize(IEnumerable<long> tagIds);

        IEnumerable<long> Deserialize(string serializedTags);
    }
}
