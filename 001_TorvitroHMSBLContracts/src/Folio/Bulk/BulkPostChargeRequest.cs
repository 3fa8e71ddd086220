/*
 * Bulk charge request: target folio ids, an optional property, transactions to add, an optional
 * pocket, a comment and posting timing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Folio.Bulk
{
    [DataContract]
    public class BulkPostChargeRequest
    {
        [DataMember]
        public long[] FolioIds { get; set; }
        [DataMember]
        public long? PropertyId { get; set; }
        [DataMember]
        public NotificationContainer Container { get; set; }
        [DataMember]
        public List<TransactionDetails> AddTransactionRequests { get; set; }
        [DataMember]
        public long? StandardFolioPocketId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// The initializer runs only on construction. DataContractSerializer skips constructors and
        /// initializers, so a deserialized request without this member reads false.
        /// </summary>
        [DataMember]
        public bool PostImmediately { get; set; } = true;
        [DataMember]
        public DateTime? ScheduledDate { get; set; }
    }
}
