/*
 * Entity for a task that can concern a reservation, group booking, guest profile, company profile
 * or room, every one of these optional. It is typed by a TaskType, assigned to at most one user
 * and may point to another task and to a store document. Consumed materials, subscribers and
 * readers are child rows that carry the task's key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities.Tasks
{
    [DataContract(IsReference = true)]
    public class Task : TaggedEntity
    {
        /// <summary>
        /// Points to another row of this same table.
        /// </summary>
        [DataMember]
        public long? LinkedTaskId { get; set; }

        [DataMember]
        public Task LinkedTask { get; set; }

        [DataMember]
        public long? ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }

        [DataMember]
        public long? GroupBookingId { get; set; }

        [DataMember]
        public GroupBooking GroupBooking { get; set; }

        [DataMember]
        public long? GuestProfileId { get; set; }

        [DataMember]
        public GuestProfile GuestProfile { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long? TaskTypeId { get; set; }

        [DataMember]
        public TaskType TaskType { get; set; }

        /// <summary>
        /// Holds a TaskStatus code such as NEW or DONE, not its display name.
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string Summary { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public TaskPriority Priority { get; set; }

        [DataMember]
        public decimal Points { get; set; }

        /// <summary>
        /// Start, due and completion times are all optional.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public DateTime? CompletedDate { get; set; }

        [DataMember]
        public long? AssignedUserId { get; set; }

        [DataMember]
        public User AssignedUser { get; set; }

        [DataMember]
        public long? StoreDocumentId { get; set; }

        [DataMember]
        public StoreDocument StoreDocument { get; set; }

        /// <summary>
        /// Each row records one material with the quantity this task consumed.
        /// </summary>
        [DataMember]
        public List<TaskConsumableMaterial> ConsumableMaterials { get; set; }

        /// <summary>
        /// Subscribers and readers are both plain task-user pairs of the same shape.
        /// </summary>
        [DataMember]
        public List<TaskSubscriber> Subscribers { get; set; }

        [DataMember]
        public List<TaskReader> Readers { get; set; }
    }
}
