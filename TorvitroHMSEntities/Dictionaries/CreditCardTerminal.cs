/*
 * A card terminal entry that must belong to one business unit and may be bound to a workstation.
 * LogicalNo is its integer number.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class CreditCardTerminal : PropertySpecificDictionary
    {
        [DataMember]
        public long BusinessUnitId { get; set; }

        [DataMember]
        public virtual BusinessUnit BusinessUnit { get; set; }

        [DataMember]
        public long? WorkstationId { get; set; }

        [DataMember]
        public virtual Workstation Workstation { get; set; }

        [DataMember]
        public int LogicalNo { get; set; }
    }
}
