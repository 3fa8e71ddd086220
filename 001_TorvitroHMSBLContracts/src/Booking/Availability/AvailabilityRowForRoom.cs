/*
 * Extends an availability row with per-room detail: the room id, arrival and departure times,
 * occupants' genders and ages, neighbour dates, shared bookings, occupation items and a repair
 * request. Assigning OccupationItems also rebuilds OccupationComment from those items, so the
 * comment matches the latest assignment unless it is set directly afterwards. Equality and hashing
 * depend only on RoomId and the exact runtime type, so rows for the same room compare equal
 * whatever their dates or occupancy.
 */
using System;
using Torvitro.HMS.Entities;
using System.Runtime.Serialization;
using Checkpoint.Crm.Core;
using System.Linq;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.BL.Contracts.Booking.Availability
{
    [DataContract]
    [KnownType(typeof(Gender))]
    public class AvailabilityRowForRoom : AvailabilityRow
    {
        public AvailabilityRowForRoom(long roomId, AvailabilityResource resource, AvailabilityInformationItem[] items)
            : base(resource, items)
        {
            RoomId = roomId;
        }        

        [DataMember]
        public long RoomId { get; set; }
        [DataMember]
        public DateTime? ArrivalDateTime { get; set; }
        [DataMember]
        public DateTime? DepartureFactDateTime { get; set; }
        [DataMember]
        public DateTime? DepartureDateTime { get; set; }
        [DataMember]
        public Gender[] Genders { get; set; }
        [DataMember]
        public int[] Ages { get; set; }
        [DataMember]
        public DateTime? NeighbourArrivalDate { get; set; }
        [DataMember]
        public DateTime? NeighbourDepartureDate { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public bool IsOccupied { get; set; }
        [DataMember]
        public long[] SharedBookingIds { get; set; }
        [DataMember]
        public string OccupationComment { get; set; }
        [DataMember]
        public bool HasRepairInPreviousTimeline { get; set; }
        [DataMember]
        public OccupationItemRepairRequestDto RepairRequestDto { get; set; }
        /// <summary>
        /// Neither this field nor OccupationItems is a DataMember, so the serializer skips the
        /// items, and only their text reaches the other side through OccupationComment.
        /// </summary>
        private OccupationItemDto[] _occupationItems;

        public OccupationItemDto[] OccupationItems
        {
            get
            {
                return _occupationItems;
            }
            set
            {
                 _occupationItems = value;
                 // Each item is rendered with ToString and the results are joined by newlines, so
                 // items "A" and "B" give "A\nB". Assigning null throws, because Select enumerates
                 // the value.
                 OccupationComment = string.Join("\n", value.Select(r => r.ToString()));
            }
        }

        protected bool Equals(AvailabilityRowForRoom other)
        {
            return RoomId == other.RoomId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((AvailabilityRowForRoom) obj);
        }

        public override int GetHashCode()
        {
            return RoomId.GetHashCode();
        }

        public override string ToString()
        {
            // A null SharedBookingIds prints "-". Otherwise the ids are comma-joined, so {3, 7}
            // prints "3,7".
            return $"RoomId: {RoomId}; ArrivalAt: {ArrivalDateTime}; DepartureAt: {DepartureDateTime}; IsOccupied: {IsOccupied}; SharedBookingIds: {(SharedBookingIds == null ? "-" : string.Join(",", SharedBookingIds))};";
        }

        
    }
}
