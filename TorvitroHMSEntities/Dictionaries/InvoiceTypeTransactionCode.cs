/*
 * Join entity linking one invoice type to one transaction code; both keys are non-nullable, and
 * these rows make up InvoiceType.TransactionCodes.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class InvoiceTypeTransactionCode : TorvitroEntity
    {
        [DataMember]
        public long InvoiceTypeId { get; set; }

        [DataMember]
        public virtual InvoiceType InvoiceType { get; set; }

        [DataMember]
        public long TransactionCodeId { get; set; }

        [DataMember]
        public virtual TransactionCode TransactionCode { get; set; }
    }
}
