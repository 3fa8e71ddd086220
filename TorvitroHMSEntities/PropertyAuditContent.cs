/*
 * Records one step of a property's night audit for an audit date. A step is tied to a reservation,
 * group booking or room, or, when none of these is set, is named by AuditActionType. It carries
 * the step's status, duration and last message. LogItems holds PropertyAuditLogItem rows, each
 * linking this step to one audit run.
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
    public class PropertyAuditContent : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        /// <summary>
        /// Date of the audit this step belongs to.
        /// </summary>
        [DataMember]
        public DateTime AuditDate { get; set; }

        [DataMember]
        public PropertyAuditStatus PropertyAuditStatus { get; set; }

        /// <summary>
        /// All three target ids are nullable; when none is set, AuditActionType identifies the
        /// step.
        /// </summary>
        [DataMember]
        public long? ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }

        [DataMember]
        public long? GroupBookingId { get; set; }

        [DataMember]
        public GroupBooking GroupBooking { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public List<PropertyAuditLogItem> LogItems { get; set; }

        /// <summary>The step, for a step that concerns no room, reservation or group.</summary>
        [DataMember]
        public AuditActionType AuditActionType { get; set; }

        /// <summary>
        /// Nullable, so a step can be stored without a measured run time.
        /// </summary>
        [DataMember]
        public TimeSpan? Duration { get; set; }

        /// <summary>Text of the step's latest log entry.</summary>
        [DataMember]
        public string LastMessage { get; set; }
    }
}
