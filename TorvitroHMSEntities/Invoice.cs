/*
 * Invoice issued on a folio. It records its type, an optional blank it was printed on, an optional
 * invoice it was based on, a period, a status code, payment state, and the amount in its currency
 * with a local-currency balance. It also holds its line items and linked transactions.
 * InvoiceComparer gives one ordering for invoices whether or not they are saved yet.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class Invoice : TaggedEntity
    {
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long InvoiceTypeId { get; set; }

        [DataMember]
        public InvoiceType InvoiceType { get; set; }

        [DataMember]
        public long? InvoiceBlankId { get; set; }

        [DataMember]
        public InvoiceBlank InvoiceBlank { get; set; }

        [DataMember]
        public long? BasedOnInvoiceId { get; set; }

        /// <summary>
        /// Refers to another Invoice; null when the invoice was not based on one.
        /// </summary>
        [DataMember]
        public Invoice BasedOnInvoice { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        /// <summary>
        /// Holds an InvoiceStatus code such as "NEW", not its display name.
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public bool Strict { get; set; }

        [DataMember]
        public bool IsPayed { get; set; }

        [DataMember]
        public DateTime? PayTill { get; set; }

        [DataMember]
        public DateTime? DeletedDate { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public decimal? Amount { get; set; }

        [DataMember]
        public long? CurrencyId { get; set; }

        [DataMember]
        public Currency Currency { get; set; }

        [DataMember]
        public DateTime? CurrencyConversionDate { get; set; }

        [DataMember]
        public long? LocalCurrencyId { get; set; }

        [DataMember]
        public Currency LocalCurrency { get; set; }

        [DataMember]
        public decimal? LocalCurrencyBalance { get; set; }

        [DataMember]
        public List<InvoiceTransaction> Items { get; set; }

        [DataMember]
        public List<Transaction> Transactions { get; set; }

        [DataMember]
        public long? TaxSchemaId { get; set; }

        /// <summary>
        /// Orders invoices by creation: no invoice first, then saved ones by key, then unsaved ones
        /// by creation time.
        /// </summary>
        public static IComparer<Invoice> InvoiceComparer { get; } = Comparer<Invoice>.Create((x, y) =>
        {
            // The same instance, including two nulls, compares equal.
            if (ReferenceEquals(x, y)) return 0;
            // A null invoice sorts before any invoice.
            if (x == null) return -1;
            if (y == null) return 1;
            // Unsaved invoices go after all saved ones, whatever their key or date.
            if (x.IsNew != y.IsNew) return x.IsNew ? 1 : -1;
            // Example: saved Id 7, then saved Id 12, then unsaved created 10:00, then unsaved
            // created 10:05.
            return x.IsNew ? x.CreatedDate.CompareTo(y.CreatedDate) : x.Id.CompareTo(y.Id);
        });
    }
}
