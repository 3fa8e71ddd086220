/*
 * Records one night-audit run of a property for a hotel date: the user who ran it, its overall
 * status and message, its attempt number and its duration. Items holds the per-step entries of the
 * run, each of which points at a PropertyAuditContent step.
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
    public class PropertyAuditLog : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        /// <summary>
        /// Nullable, so a run can be stored without a user.
        /// </summary>
        [DataMember]
        public long? UserId { get; set; }

        [DataMember]
        public User User { get; set; }

        /// <summary>
        /// The hotel date the run audits; AttemptNo counts the runs made for this same date.
        /// </summary>
        [DataMember]
        public DateTime HotelDate { get; set; }

        [DataMember]
        public List<PropertyAuditLogItem> Items { get; set; }

        [DataMember]
        public PropertyAuditStatus PropertyAuditStatus { get; set; }

        /// <summary>Outcome text of the run, the error when it failed.</summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>Which run for the hotel date this is, counting from 1.</summary>
        [DataMember]
        public int AttemptNo { get; set; }

        [DataMember]
        public TimeSpan? Duration { get; set; }
    }
}
