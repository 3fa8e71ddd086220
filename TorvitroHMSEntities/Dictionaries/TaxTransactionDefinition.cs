/*
 * Ties a tax definition to the transaction code its tax is posted with, plus posting type, order
 * and formula.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Tax transaction posted with a transaction code; Formula gives its amount.
    /// </summary>
    [DataContract(IsReference = true)]
    public class TaxTransactionDefinition : TorvitroEntity
    {
        [DataMember]
        public long TaxDefinitionId { get; set; }

        [DataMember]
        public virtual TaxDefinition TaxDefinition { get; set; }

        [DataMember]
        public long TransactionCodeId { get; set; }

        [DataMember]
        public virtual TransactionCode TransactionCode { get; set; }

        [DataMember]
        public TaxPostingType PostingType { get; set; }

        /// <summary>
        /// Ordering number among tax transactions; nothing in this class sorts by it.
        /// </summary>
        [DataMember]
        public int CalculationOrder { get; set; }

        /// <summary>
        /// Stored as text; this class does not evaluate it.
        /// </summary>
        [DataMember]
        public string Formula { get; set; }
    }
}
