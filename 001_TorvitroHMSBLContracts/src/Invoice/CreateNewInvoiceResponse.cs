/*
 * Returns a newly created invoice together with a folio, which is typed only through the IHasFolio
 * interface.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    [DataContract]
    public class CreateNewInvoiceResponse
    {
        [DataMember]
        public IHasFolio Folio { get; set; }

        [DataMember]
        public Entities.Invoice NewInvoice { get; set; }
    }
}
