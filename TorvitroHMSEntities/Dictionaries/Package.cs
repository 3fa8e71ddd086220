/*
 * Package entry with an optional currency, an optional correction transaction code, a day count, a
 * periodic flag, and its PackageItem lines, each of which points back through PackageId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Set of services sold together with the stay.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Package : PropertySpecificDictionary
    {
        [DataMember]
        public long? CurrencyId { get; set; }

        [DataMember]
        public virtual Currency Currency { get; set; }

        /// <summary>
        /// Only the id is held; no navigation property is declared for this transaction code.
        /// </summary>
        [DataMember]
        public long? CorrectionTransactionCodeId { get; set; }

        [DataMember]
        public int NumDays { get; set; }

        [DataMember]
        public bool IsPeriodic { get; set; }

        [DataMember]
        public virtual List<PackageItem> PackageItems { get; set; }
    }
}
