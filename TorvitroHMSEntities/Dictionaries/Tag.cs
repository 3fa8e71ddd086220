/*
 * Tag entry belonging to exactly one tag group, with an optional icon kept as raw bytes.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Tag : PropertySpecificDictionary
    {
        [DataMember]
        public long TagGroupId { get; set; }

        [DataMember]
        public virtual TagGroup TagGroup { get; set; }

        [DataMember]
        public byte[] Icon { get; set; }
    }
}
