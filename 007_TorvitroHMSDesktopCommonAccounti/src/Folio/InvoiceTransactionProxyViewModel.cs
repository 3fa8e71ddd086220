/*
 * Wraps an invoice line as a folio transaction row. The constructor converts the
 * InvoiceTransaction into a new Transaction entity tied to the owning invoice. It then hands that
 * entity, the tax schema and the invoice view model to the TransactionViewModel base. The row
 * refuses every permission check and supplies its own invoice ordering key.
 */
using System;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    public class InvoiceTransactionProxyViewModel : TransactionViewModel
    {
        public InvoiceTransactionProxyViewModel(InvoiceViewModel invoice, long taxSchemaId,
            InvoiceTransaction model, ViewModelContext context)
            : base(taxSchemaId, ConvertToTransaction(invoice.Model, model), context, invoice)
        {
            if (invoice == null)
                throw new ArgumentNullException(nameof(invoice), "Invoice cannot be null for non-strict transactions");
        }

        /// <summary>
        /// Copies amounts, currencies, name, quantity and audit fields. A missing line date falls
        /// back to the start of the invoice date range, a missing transaction code becomes 0, and
        /// the fiscal state is always Non.
        /// </summary>
        private static Transaction ConvertToTransaction(Entities.Invoice invoice, InvoiceTransaction invoiceTransaction)
        {
            return new Transaction
            {
                Amount = invoiceTransaction.Amount,
                LocalCurrencyAmount = invoiceTransaction.LocalCurrencyAmount,
                TransactionCurrencyId = invoiceTransaction.CurrencyId,
                Name = invoiceTransaction.Name,
                LocalCurrencyId = invoiceTransaction.LocalCurrencyId,
                Invoice = invoice,
                InvoiceId = invoice.Id,
                Quantity = invoiceTransaction.Count,
                CreatedUser = invoiceTransaction.CreatedUser,
                CreatedDate = invoiceTransaction.CreatedDate,
                ScheduledDate = invoiceTransaction.Date ?? invoice.DateRange.DateTimeFrom,
                ModifiedDate = invoiceTransaction.ModifiedDate,
                ModifiedUser = invoiceTransaction.ModifiedUser,
                FiscalState = FiscalState.Non,
                IncludedTaxAmount = invoiceTransaction.IncludedTaxAmount,
                IsDeleted = invoiceTransaction.IsDeleted,
                TransactionCodeId = invoiceTransaction.TransactionCodeId ?? 0
            };
        }

        public override bool HasPermission(Permission permission)
        {
            // Returns false for every permission asked, so any check made through this method
            // refuses actions on the row.
            return false;
        }

        public decimal LocalCurrencyAmount { get; set; }

        public override long InvoiceOrderIndex
        {
            get
            {
                // Negated so that a larger Id, or a later creation time for an unsaved invoice,
                // gives a smaller key. For example, Id 42 gives -42, and the same invoice from the
                // root folio gives -1000042.
                var orderIndex = Model.Invoice.IsNew ? -Model.Invoice.CreatedDate.Ticks : -Model.Invoice.Id;
                if (Invoice.FromRootFolio)
                    orderIndex -= 1000000L;

                return orderIndex;
            }
        }
    }
}
