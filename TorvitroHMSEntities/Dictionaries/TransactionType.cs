/*
 * Transaction type entry with system codes for built-in types, an optional group, and the
 * transaction codes and auto-transfer instructions that refer to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TransactionType : PropertySpecificDictionary
    {
        /// <summary>
        /// Codes of the built-in transaction types.
        /// </summary>
        public const string SysStay = "STAY";

        public const string SysLodgeStay = "LODGSTAY";

        public const string SysTax = "TAX";

        public const string SysCreditCard = "CCARD";

        public const string SysRestorant = "REST";

        public const string SysSpecial = "SPECIAL";

        /// <summary>
        /// Nullable, so a type need not belong to any TransactionTypeGroup.
        /// </summary>
        [DataMember]
        public long? TransactionTypeGroupId { get; set; }

        [DataMember]
        public virtual TransactionTypeGroup TransactionTypeGroup { get; set; }

        [DataMember]
        public virtual List<TransactionCode> TransactionCodes { get; set; }

        [DataMember]
        public virtual List<AutoTransferInstruction> UsedInAutoTransferInstructions { get; set; }
    }
}
