/*
 * Flat view of an invoice: its type, folio details, period, local-currency balance, status, audit
 * dates and users, printed date, and both its invoice items and its transactions.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Shared;
using System;
using System.Collections.Generic;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    /// <summary>
    /// Carries no data contract attributes, so a data contract serializer treats it as a plain type
    /// and includes all of its public read-write properties.
    /// </summary>
    public class InvoiceDto
    {
        public long Id { get; set; }
        public string GenericNo { get; set; }
        public long InvoiceTypeId { get; set; }
        public string TypeCode { get; set; }
        public string FolioGenericNo { get; set; }
        public string FolioName { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public decimal? LocalCurrencyBalance { get; set; }
        public string LocalCurrencyCode { get; set; }
        public long? LocalCurrencyId { get; set; }
        public string Status { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public DateTime? DeletedDate { get; set; }
        public bool Strict { get; set; }
        public long? CreatedUserId { get; set; }
        public long? ModifiedUserId { get; set; }
        public List<InvoiceTransaction> Items { get; set; }
        public List<Entities.Transaction> Transactions { get; set; }
        public FolioType FolioType { get; set; }
        public DateTime? PrintedDate { get; set; }
    }
}
