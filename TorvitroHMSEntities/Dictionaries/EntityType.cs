using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Stored entity type, named by the full name of its class.
    /// </summary>
    [DataContract(IsReference = true)]
    public class EntityType : PropertySpecificDictionary
    {
        [DataMember]
        public string Description { get; set; }
    }
}
