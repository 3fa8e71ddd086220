/*
 * Property-specific repair type with an optional after-cleaning type id that has no navigation
 * property, a default out-of-order type code, and the repair requests that use it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RepairType : PropertySpecificDictionary
    {
        [DataMember]
        public long? AfterCleaningTypeId { get; set; }

        [DataMember]
        public string DefaultOutOfOrderType { get; set; }

        [DataMember]
        public virtual List<RepairRequest> UsedInRepairRequests { get; set; }
    }
}
