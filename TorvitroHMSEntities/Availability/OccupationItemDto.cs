/*
 * Carries an occupation record's keys, kind, count, gender and period. Value equality and a hash
 * built from six of the compared fields let separate copies match, for example in hash sets or as
 * dictionary keys.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Availability
{
    /// <summary>
    /// An occupation record (<see cref="OccupationMatrix"/>) as sent with availability data.
    /// Two records are equal when all their values are.
    /// </summary>
    [DataContract]
    public class OccupationItemDto
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public long? SharedBookingId { get; set; }

        [DataMember]
        public long? RepairRequestId { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        [DataMember]
        public bool? Guaranteed { get; set; }

        [DataMember]
        public string Kind { get; set; }

        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public long? ModifiedUserId { get; set; }

        /// <summary>
        /// Compares every field except Room, ModifiedDate and ModifiedUserId, so a new change stamp
        /// or a loaded room alone does not make two records differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for null or any other type, so such input returns false
            // instead of throwing.
            var other = obj as OccupationItemDto;
            // Nullable fields compare equal when both are null; the static Equals on DateRange is
            // true for two nulls and otherwise calls the first range's Equals.
            return other != null && Id == other.Id && PropertyId == other.PropertyId && RoomTypeId == other.RoomTypeId
                   && RoomId == other.RoomId && QuotaId == other.QuotaId && SharedBookingId == other.SharedBookingId
                   && RepairRequestId == other.RepairRequestId && WaitListId == other.WaitListId && Guaranteed == other.Guaranteed
                   && Kind == other.Kind && Count == other.Count && Gender == other.Gender && Equals(DateRange, other.DateRange);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow rather than throw in a checked
            // build.
            unchecked
            {
                // Example: Id 1 and RoomTypeId 2 give 1, then 1 * 397 = 397, and 397 XOR 2 = 399.
                var hash = Id.GetHashCode();
                hash = (hash * 397) ^ RoomTypeId.GetHashCode();
                // A null RoomId hashes to 0, as does a null Kind or DateRange below.
                hash = (hash * 397) ^ RoomId.GetHashCode();
                hash = (hash * 397) ^ (Kind != null ? Kind.GetHashCode() : 0);
                hash = (hash * 397) ^ Count;
                // All six hashed values are among those Equals compares, so records it finds equal
                // get the same hash as long as DateRange's own Equals and GetHashCode agree.
                hash = (hash * 397) ^ (DateRange != null ? DateRange.GetHashCode() : 0);
                return hash;
            }
        }
    }
}
