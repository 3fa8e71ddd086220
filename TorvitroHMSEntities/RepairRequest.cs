/*
 * Describes a repair of one room of a property. It records the repair type, the assigned and
 * co-assigned users, planned start and end dates, and status and out-of-order type strings. It
 * also holds a priority, a description and notes. Further fields give a cleaning type linked to
 * follow the repair, occupation matrix rows through OccupationItems, and nullable completion and
 * deletion dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class RepairRequest : TaggedEntity, IPropertySpecificEntity
    {
        /// <summary>
        /// A Guid kept alongside the numeric Id, as Reservation also has.
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long? RepairTypeId { get; set; }

        [DataMember]
        public RepairType RepairType { get; set; }

        [DataMember]
        public long? AssignedUserId { get; set; }

        [DataMember]
        public User AssignedUser { get; set; }

        [DataMember]
        public long? CoAssignedUserId { get; set; }

        [DataMember]
        public User CoAssignedUser { get; set; }

        [DataMember]
        public long? AfterCleaningTypeId { get; set; }

        [DataMember]
        public CleaningType AfterCleaningType { get; set; }

        /// <summary>
        /// Planned start and end are required, while the actual completion moment is kept in the
        /// nullable CompleteFactDateTime.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public DateTime? CompleteFactDateTime { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string OutOfOrderType { get; set; }

        [DataMember]
        public RepairRequestPriority Priority { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime? DeletedDate { get; set; }

        [DataMember]
        public List<OccupationMatrix> OccupationItems { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public DateTime? CompleteDate { get; set; }
    }
}
