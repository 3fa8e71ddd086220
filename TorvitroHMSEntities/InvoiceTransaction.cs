/*
 * One line of an invoice. It carries an optional transaction code, a name, a date, a count, the
 * amount in its own and in local currency, the included tax, a tax schema, the folio it came from,
 * and the users who created and last changed it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class InvoiceTransaction : TaggedEntity
    {
        [DataMember]
        public long InvoiceId { get; set; }

        [DataMember]
        public Invoice Invoice { get; set; }

        [DataMember]
        public long? TransactionCodeId { get; set; }

        [DataMember]
        public TransactionCode TransactionCode { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public decimal Count { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public long CurrencyId { get; set; }

        [DataMember]
        public Currency Currency { get; set; }

        /// <summary>
        /// The same line expressed in the LocalCurrencyId currency, next to Amount in the
        /// CurrencyId currency.
        /// </summary>
        [DataMember]
        public decimal LocalCurrencyAmount { get; set; }

        [DataMember]
        public long LocalCurrencyId { get; set; }

        [DataMember]
        public Currency LocalCurrency { get; set; }

        [DataMember]
        public decimal IncludedTaxAmount { get; set; }

        /// <summary>
        /// A bare key with no navigation property, so the source folio must be looked up
        /// separately.
        /// </summary>
        [DataMember]
        public long? SourceFolioId { get; set; }

        [DataMember]
        public long? TaxSchemaId { get; set; }

        /// <summary>
        /// Users are navigation properties only; no matching key property is declared here.
        /// </summary>
        [DataMember]
        public User CreatedUser { get; set; }

        [DataMember]
        public User ModifiedUser { get; set; }
    }
}
