/*
 * Records one cleaning job for a room on a date, with its cleaning type, the assigned user and
 * optional links to a shared booking and a store document. Nullable StartedDate and CompleteDate
 * stay null until those moments are recorded. Score and notes describe the result. Implementing
 * IPropertySpecificEntity ties the record to PropertyId.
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
    public class CleaningAssignment : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long CleaningTypeId { get; set; }

        [DataMember]
        public CleaningType CleaningType { get; set; }

        /// <summary>
        /// A nullable AssignedUserId lets an assignment exist with nobody assigned yet.
        /// </summary>
        [DataMember]
        public long? AssignedUserId { get; set; }

        [DataMember]
        public User AssignedUser { get; set; }

        /// <summary>
        /// Only the inspector's id is carried; no User navigation goes with it.
        /// </summary>
        [DataMember]
        public long? InspectedUserId { get; set; }

        [DataMember]
        public long? SharedBookingId { get; set; }

        [DataMember]
        public SharedBooking SharedBooking { get; set; }

        /// <summary>
        /// The store document link is optional, so a cleaning can exist without one.
        /// </summary>
        [DataMember]
        public long? StoreDocumentId { get; set; }

        [DataMember]
        public Store.StoreDocument StoreDocument { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public DateTime? StartedDate { get; set; }

        [DataMember]
        public DateTime? CompleteDate { get; set; }

        [DataMember]
        public int CleaningScore { get; set; }

        [DataMember]
        public string CleaningNotes { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
