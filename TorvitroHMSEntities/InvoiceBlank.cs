/*
 * Numbered blank of an invoice type. It tracks its status, expiry, use date, the folio it was used
 * on and the invoices printed on it. SetStatus changes Status together with an entry in
 * StatusChangeLog, so the history follows each real change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class InvoiceBlank : TaggedEntity
    {
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long InvoiceTypeId { get; set; }

        [DataMember]
        public InvoiceType InvoiceType { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public DateTime? ValidUntil { get; set; }

        [DataMember]
        public DateTime? DateUsed { get; set; }

        /// <summary>
        /// The attribute binds this key to the Folio navigation property, whose name does not match
        /// the key by Entity Framework convention.
        /// </summary>
        [DataMember]
        [ForeignKey("Folio")]
        public long? UsedOnFolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public List<Invoice> Invoices { get; set; }

        [DataMember]
        public List<InvoiceBlankStatusChangeLog> StatusChangeLog { get; set; }

        /// <summary>
        /// Moves the blank to <paramref name="status"/> and records the change (with the invoice
        /// it happened for, if any) in <see cref="StatusChangeLog"/>.
        /// </summary>
        public void SetStatus(InvoiceBlankStatus status, Invoice invoice, DateTime date)
        {
            // The string form of the status is what Status stores and compares.
            var newStatus = (string)status;
            // Setting the current status again does nothing and writes no log entry.
            if (Status == newStatus)
                return;

            // A null log list is created here before the first entry is added.
            if (StatusChangeLog == null)
                StatusChangeLog = new List<InvoiceBlankStatusChangeLog>();
            // Both key and navigation are set for the blank and the invoice. InvoiceId stays null
            // when no invoice is given. The one date fills the property, created and modified
            // dates alike.
            StatusChangeLog.Add(new InvoiceBlankStatusChangeLog
            {
                InvoiceBlank = this,
                InvoiceBlankId = Id,
                Invoice = invoice,
                InvoiceId = invoice?.Id,
                PreviousStatus = Status,
                NewStatus = newStatus,
                PropertyDate = date,
                CreatedDate = date,
                ModifiedDate = date
            });
            // Status is updated only after the entry is built, so PreviousStatus keeps the old
            // value.
            Status = newStatus;
        }
    }
}
