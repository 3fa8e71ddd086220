/*
 * Record of one operation run on an external device. It can be linked to a transaction, an invoice
 * and a fiscal printer, each through a nullable foreign key and its navigation property. It also
 * keeps the start time, the device serial and document numbers, the fiscal error text and a
 * customer contact. IsReference keeps one shared object, such as a transaction reached twice, as a
 * single instance when serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ExternalDeviceOperation : TaggedEntity
    {
        [DataMember]
        public long? TransactionId { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public long? InvoiceId { get; set; }

        [DataMember]
        public Invoice Invoice { get; set; }

        [DataMember]
        public long? FiscalPrinterId { get; set; }

        [DataMember]
        public FiscalPrinter FiscalPrinter { get; set; }

        /// <summary>
        /// The starting and completing users are kept only as Ids, with no navigation properties.
        /// </summary>
        [DataMember]
        public long? StartedUserId { get; set; }

        [DataMember]
        public long? CompletedUserId { get; set; }

        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public string DeviceSerialNo { get; set; }

        [DataMember]
        public string DocumentNo { get; set; }

        [DataMember]
        public string FiscalError { get; set; }

        [DataMember]
        public string CustomerContact { get; set; }
    }
}
