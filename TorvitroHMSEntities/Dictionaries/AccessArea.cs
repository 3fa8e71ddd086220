using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Access area of the key-lock system (door group a key card can open).
    /// </summary>
    [DataContract(IsReference = true)]
    public class AccessArea : PropertySpecificDictionary
    {
        [DataMember]
        public string LockCode { get; set; }
    }
}
