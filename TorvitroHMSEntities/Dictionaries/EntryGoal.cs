/*
 * Entry goal dictionary entry that may point to one visa type; VisaTypeId is nullable, so the link
 * is optional.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class EntryGoal : PropertySpecificDictionary
    {
        [DataMember]
        public long? VisaTypeId { get; set; }

        [DataMember]
        public virtual VisaType VisaType { get; set; }
    }
}
