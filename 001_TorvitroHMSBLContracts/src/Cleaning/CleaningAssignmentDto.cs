/*
 * Carries one room's cleaning assignment as a serializable data contract, with guest, reservation,
 * scheduling, inspection and refusal details alongside the room and assignment keys. Identity is
 * narrowed to the pair of RoomId and CleaningAssignmentId: the equality overrides and the hash
 * code both read only those two values, so the rest of the data never affects comparisons.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Cleaning {
    [DataContract]
    public class CleaningAssignmentDto {
    
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public long? CleaningTypeId { get; set; }

        [DataMember]
        public long? AssignedUserId { get; set; }

        [DataMember]
        public long? InspectedUserId { get; set; }

        [DataMember]
        public long? CleaningAssignmentId { get; set; }

        [DataMember]
        public long[] PackageIds { get; set; }

        [DataMember]
        public string CleaningStatus { get; set; }

        [DataMember]
        public DateTime? GuestArrivalDate { get; set; }

        [DataMember]
        public DateTime? GuestDepartureDate { get; set; }

        [DataMember]
        public StayChargeUnit StayChargeUnit { get; set; }

        [DataMember]
        public string GuestFirstName { get; set; }

        [DataMember]
        public string GuestMiddleName { get; set; }

        [DataMember]
        public string GuestLastName { get; set; }

        [DataMember]
        public string GuestTags { get; set; }

        [DataMember]
        public GuestsLayout GuestLayout { get; set; }

        [DataMember]
        public string ReservationTags { get; set; }
    
        [DataMember]
        public decimal? Points { get; set; }

        [DataMember]
        public bool? InspectionRequired { get; set; }

        [DataMember]
        public bool? IsVisuallyOccupied { get; set; }

        [DataMember]
        public DateTime? StartedDate { get; set; }

        [DataMember]
        public DateTime? CompleteDate { get; set; }

        [DataMember]
        public long? SharedBookingId { get; set; }

        [DataMember]
        public long? ReservationId { get; set; }

        [DataMember]
        public string ReservationGenericNo { get; set; }

        [DataMember]
        public int? CleaningScore { get; set; }

        [DataMember]
        public string CleaningNotes { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public long? CleaningRefusalTypeId { get; set; }

        [DataMember]
        public DateTime? CleaningRefusalDate { get; set; }
    
        /// <summary>
        /// Compares only the room and assignment keys; the lifted comparison of nullable ids treats
        /// two null ids as equal, so two unsaved assignments for the same room count as the same.
        /// There is no null check on other, so it is meant to be reached through the object
        /// override below.
        /// </summary>
        protected bool Equals(CleaningAssignmentDto other)
        {
            return RoomId == other.RoomId && CleaningAssignmentId == other.CleaningAssignmentId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // An exact type match rather than an is-test means a derived instance never equals a
            // base instance, which keeps equality symmetric.
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((CleaningAssignmentDto)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields Equals reads, so equal objects share a hash. A null id
            // hashes to 0, so RoomId 5 with no assignment id gives 5 * 397 ^ 0 = 1985.
            return (RoomId.GetHashCode() * 397) ^ CleaningAssignmentId.GetHashCode();
        }

        /// <summary>
        /// Like the guest and status fields above, these members are serialized but take no part in
        /// Equals or GetHashCode.
        /// </summary>
        [DataMember]
        public bool MarkDirty { get; set; }
        
        [DataMember]
        public RoomState RoomState { get; set; }
        
        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public string RoomTags { get; set; }
    }
}
