/*
 * Holds optional criteria for listing invoice blanks: text query, invoice type, validity date,
 * accepted statuses, a limit and a starting blank id. A null value leaves that criterion unset.
 */
using Torvitro.HMS.Entities;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    [DataContract]
    public class InvoiceBlankFilter
    {
        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public long? InvoiceTypeId { get; set; }

        [DataMember]
        public DateTime? ValidTillDate { get; set; }

        [DataMember]
        public List<InvoiceBlankStatus> Statuses { get; set; }

        [DataMember]
        public int? Limit { get; set; }

        [DataMember]
        public long? StartBlankId { get; set; }
    }
}
