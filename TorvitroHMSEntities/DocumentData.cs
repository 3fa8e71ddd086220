/*
 * Identity document details: type, series and number, issue, expiry and registration dates, issuer
 * text and authority organ, on a TaggedEntity base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class DocumentData : TaggedEntity
    {
        /// <summary>
        /// Nullable, so a document may have no type.
        /// </summary>
        [DataMember]
        public long? DocumentTypeId { get; set; }

        [DataMember]
        public DocumentType DocumentType { get; set; }

        [DataMember]
        public string DocumentSeries { get; set; }

        [DataMember]
        public string DocumentNumber { get; set; }

        [DataMember]
        public DateTime? IssueDate { get; set; }

        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public DateTime? RegistrationDate { get; set; }

        [DataMember]
        public string IssuerInfo { get; set; }

        [DataMember]
        public long? AuthorityOrganId { get; set; }

        [DataMember]
        public AuthorityOrgan AuthorityOrgan { get; set; }

        /// <summary>
        /// Separate text field, set independently of AuthorityOrganId and the AuthorityOrgan
        /// navigation.
        /// </summary>
        [DataMember]
        public string AuthorityOrganCode { get; set; }
    }
}
