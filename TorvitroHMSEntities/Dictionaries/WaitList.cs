/*
 * Wait list entry carrying a single integer Value.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class WaitList : PropertySpecificDictionary
    {
        [DataMember]
        public int Value { get; set; }
    }
}
