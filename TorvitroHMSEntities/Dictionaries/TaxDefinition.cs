/*
 * Tax definition entry with system codes for VAT included and VAT added, and the tax transactions
 * it posts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TaxDefinition : PropertySpecificDictionary
    {
        public const string SysVatIncluded = "VATINCL";

        public const string SysVatAdded = "VATADD";

        [DataMember]
        public virtual List<TaxTransactionDefinition> TaxTransactionDefinitions { get; set; }
    }
}
