using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers
{
    /// <summary>
    /// Holds a tags string on its own, so tags can be edited for something that is not an entity
    /// (a filter, a batch request field); the edited string is read back from SerializedTags.
    /// </summary>
    public class TagsWrapper : IHasTagsEntity
    {
        public TagsWrapper(string serializedTags)
        {
            SerializedTags = serializedTags;
        }

        public string SerializedTags { get; set; }
    }
}
