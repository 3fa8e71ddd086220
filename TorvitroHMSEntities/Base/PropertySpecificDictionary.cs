using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Base
{
    /// <summary>
    /// Reference-list entry that belongs to one property (hotel).
    /// </summary>
    [DataContract(IsReference = true)]
    public abstract class PropertySpecificDictionary : DictionaryEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public virtual Property Property { get; set; }
    }
}
