/*
 * Link record tying a tag group to an entity type; TagGroup.TagGroupEntityTypes holds these links.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TagGroupEntityType : TorvitroEntity
    {
        [DataMember]
        public long TagGroupId { get; set; }

        [DataMember]
        public virtual TagGroup TagGroup { get; set; }

        [DataMember]
        public long EntityTypeId { get; set; }

        [DataMember]
        public virtual EntityType EntityType { get; set; }
    }
}
