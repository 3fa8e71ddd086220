/*
 * Collects criteria for finding invoices: generic number, active state, open date ranges on
 * invoice, arrival, departure, modification and creation dates, plus lists of types and statuses.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Invoice
{
    [DataContract]
    public class InvoiceFilter
    {
        [DataMember]
        public string GenericNo { get; set; }

        /// <summary>
        /// Starts as true when the filter is built in code, so it stays set unless cleared. A
        /// constructor-skipping deserializer leaves it false when the value is omitted.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; } = true;

        [DataMember]
        public OpenDateRange InvoiceDateRange { get; set; }

        [DataMember]
        public OpenDateRange ArrivalDateRange { get; set; }

        [DataMember]
        public OpenDateRange DepartureDateRange { get; set; }

        [DataMember]
        public OpenDateRange ModifiedDateRange { get; set; }

        [DataMember]
        public OpenDateRange CreatedDateRange { get; set; }

        [DataMember]
        public List<long> InvoiceTypeIds { get; set; }

        [DataMember]
        public List<string> InvoiceStatuses { get; set; }
    }
}
