/*
 * Asks for a new invoice of a given type in a property, optionally built from chosen transactions
 * and a starting blank.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    [DataContract]
    public class CreateNewInvoiceRequest
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public long InvoiceTypeId { get; set; }

        [DataMember]
        public Transaction[] SelectedTransactions { get; set; }

        [DataMember]
        public bool DisableAutoincludeTransactions { get; set; }

        /// <summary>
        /// Defaults to true in code. A deserializer that skips constructors, such as
        /// DataContractSerializer, leaves it false when the value is absent.
        /// </summary>
        [DataMember]
        public bool RecalculateLocalCurrencyAmount { get; set; } = true;

        [DataMember]
        public long? StartingBlankId { get; set; }
    }
}
