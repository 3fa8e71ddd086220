using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities.Base
{
    /// <summary>
    /// Entity that carries tags, stored as one serialized string.
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class TaggedEntity : TorvitroEntity, IHasTagsEntity
    {
        [DataMember]
        public string SerializedTags { get; set; }
    }
}
