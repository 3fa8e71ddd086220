/*
 * Wraps an invoice entity to create or update, along with an optional list of selected
 * transactions.
 */
using Torvitro.HMS.Entities;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    [DataContract]
    public class CreateUpdateInvoiceRequest
    {
        [DataMember]
        public Entities.Invoice Invoice { get; set; }

        [DataMember]
        public List<Transaction> SelectedTransactions { get; set; }

        /// <summary>
        /// Stores both arguments as given; if the list is omitted, SelectedTransactions is null
        /// rather than an empty list.
        /// </summary>
        public CreateUpdateInvoiceRequest(Entities.Invoice invoice, List<Transaction> selectedTransactions = null)
        {
            Invoice = invoice;
            SelectedTransactions = selectedTransactions;
        }
    }
}
