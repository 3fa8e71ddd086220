/*
 * Folio operation response that also returns the created invoice. The model, save flag and
 * transactions go to FolioOperationResponse, and transactions may be omitted, which gives an empty
 * array.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class CreateInvoiceResponse : FolioOperationResponse
    {
        [DataMember]
        public Entities.Invoice Invoice { get; set; }

        public CreateInvoiceResponse(IHasFolio model, Entities.Invoice invoice, bool dataSaved = false, params Transaction[] transactions) : base(model, dataSaved, transactions)
        {
            Invoice = invoice;
        }

        public CreateInvoiceResponse()
        { }
    }
}
