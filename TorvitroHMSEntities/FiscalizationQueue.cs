/*
 * Queue entry asking for one transaction to be fiscalized at a property, optionally by a given
 * workstation. Status, Error, ProcessedAt, RetriesCount and Message record the progress and
 * outcome of its attempts. PropertyId is the property that IPropertySpecificEntity ties the entry
 * to.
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
    public class FiscalizationQueue : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public long? WorkstationId { get; set; }

        [DataMember]
        public Workstation Workstation { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public FiscalizationQueueStatus Status { get; set; }

        [DataMember]
        public string Error { get; set; }

        /// <summary>
        /// When the last fiscalization attempt was made.
        /// </summary>
        [DataMember]
        public DateTime? ProcessedAt { get; set; }

        /// <summary>
        /// A plain counter; nothing in this class changes it, so the processing code must increase
        /// it.
        /// </summary>
        [DataMember]
        public int RetriesCount { get; set; }

        /// <summary>
        /// The fiscal device's answer to the last attempt.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
