/*
 * Tax schema entry; transaction code tax records and folios refer to it, and SysDefaultCode names
 * the built-in schema.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TaxSchema : PropertySpecificDictionary
    {
        public const string SysDefaultCode = "DEFAULT";

        [DataMember]
        public virtual List<TransactionCodeTax> UsedInTransactionCodeTaxes { get; set; }

        [DataMember]
        public virtual List<Folio> UsedInFolios { get; set; }
    }
}
