/*
 * One status change of an invoice blank, adding to StatusChangeLog the blank and, when there is
 * one, the invoice involved. InvoiceBlank.SetStatus creates these entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class InvoiceBlankStatusChangeLog : StatusChangeLog
    {
        [DataMember]
        public long InvoiceBlankId { get; set; }

        [DataMember]
        public InvoiceBlank InvoiceBlank { get; set; }

        [DataMember]
        public long? InvoiceId { get; set; }

        [DataMember]
        public Invoice Invoice { get; set; }
    }
}
