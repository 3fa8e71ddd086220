/*
 * Two folio tax requests: one asks for the tax on an invoice transaction under a folio tax schema,
 * and the other names a new tax schema.
 */
using System.Runtime.Serialization;
using System.Web;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Folio
{
    [DataContract]
    public class CalculateTransactionTaxRequest
    {
        [DataMember]
        public InvoiceTransaction Transaction { get; set; }

        [DataMember]
        public long FolioTaxSchemaId { get; set; }
    }

    [DataContract]
    public class ChangeTaxSchemaRequest
    { 
        [DataMember] 
        public long NewTaxSchema { get; set; }
    }
}
