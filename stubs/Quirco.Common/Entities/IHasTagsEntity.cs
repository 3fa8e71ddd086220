// Stand-in for the Quirco framework (Quirco.Common): an object that carries tags, kept as one
// string (see Infrastructure.Tags.TagsStringSerializer).
namespace Quirco.Common.Entities
{
    public interface IHasTagsEntity
    {
        string SerializedTags { get; set; }
    }
}
