/*
 * Dated link of a transaction code to a tax definition within a tax schema;
 * TransactionCode.GetTaxDefinitions reads these records.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TransactionCodeTax : TorvitroEntity
    {
        [DataMember]
        public long TransactionCodeId { get; set; }

        [DataMember]
        public virtual TransactionCode TransactionCode { get; set; }

        [DataMember]
        public long TaxSchemaId { get; set; }

        [DataMember]
        public virtual TaxSchema TaxSchema { get; set; }

        /// <summary>
        /// May be null; GetTaxDefinitions passes such nulls through in its result.
        /// </summary>
        [DataMember]
        public long? TaxDefinitionId { get; set; }

        [DataMember]
        public virtual TaxDefinition TaxDefinition { get; set; }

        /// <summary>
        /// Null matches any date, but only while no dated record in the same schema applies.
        /// </summary>
        [DataMember]
        public DateTime? ApplicableFrom { get; set; }
    }
}
