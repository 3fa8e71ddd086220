/*
 * Describes a room: its type, location, optional exposure, parent and component rooms, cleaning
 * and lock data, hold state and the rows that refer to it. Occupancy is read from two fields,
 * SharedBookingId and IsVisuallyOccupied. GetBusyComponents checks them on the room and its direct
 * child rooms, and GetBusyReason turns that result into a list of room codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Room : PropertySpecificDictionary
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public long LocationId { get; set; }

        [DataMember]
        public virtual Location Location { get; set; }

        [DataMember]
        public long? ExposureId { get; set; }

        [DataMember]
        public virtual Exposure Exposure { get; set; }

        /// <summary>
        /// A room may be split into component rooms: ParentRoom points up and ChildRooms points
        /// down, and only one level of ChildRooms is checked when finding busy components.
        /// </summary>
        [DataMember]
        public long? ParentRoomId { get; set; }

        [DataMember]
        public virtual Room ParentRoom { get; set; }

        [DataMember]
        public virtual List<Room> ChildRooms { get; set; }

        [DataMember]
        public long? CleaningTypeId { get; set; }

        [DataMember]
        public long? SharedBookingId { get; set; }

        [DataMember]
        public virtual SharedBooking SharedBooking { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string ExtensionNumber { get; set; }

        [DataMember]
        public string LockCode { get; set; }

        [DataMember]
        public int? StandardGuestCount { get; set; }

        [DataMember]
        public int? MaxGuestCount { get; set; }

        [DataMember]
        public decimal? Area { get; set; }

        [DataMember]
        public int TimesUsed { get; set; }

        [DataMember]
        public string CleaningStatus { get; set; }

        [DataMember]
        public DateTime? DryCleanDate { get; set; }

        [DataMember]
        public DateTime? SpringCleanDate { get; set; }

        /// <summary>
        /// IsHolded is stored, while CurrentHoldStatus below is excluded from the database mapping
        /// and stays null unless code sets it.
        /// </summary>
        [DataMember]
        public bool IsHolded { get; set; }

        /// <summary>
        /// Who put the room on hold, when and why; null while it is not held.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public RoomHoldStatus CurrentHoldStatus { get; set; }

        /// <summary>
        /// Nullable; GetBusyComponents treats only true as occupied, so null counts the same as
        /// false.
        /// </summary>
        [DataMember]
        public bool? IsVisuallyOccupied { get; set; }

        [DataMember]
        public virtual List<RoomAccessArea> AccessAreas { get; set; }

        [DataMember]
        public virtual List<ReservationTimeline> ReservationTimelines { get; set; }

        [DataMember]
        public virtual List<CleaningAssignment> CleaningAssignments { get; set; }

        [DataMember]
        public virtual List<RepairRequest> RepairRequests { get; set; }

        [DataMember]
        public virtual List<OccupationMatrix> OccupationItems { get; set; }

        [DataMember]
        public virtual List<ReservationKeyCard> KeyCards { get; set; }

        /// <summary>
        /// The room and its component rooms that are occupied (have a shared booking); with
        /// includeVisuallyOccupied, also those marked occupied by sight.
        /// </summary>
        public IEnumerable<Room> GetBusyComponents(bool includeVisuallyOccupied = false)
        {
            // The room itself comes first, then its direct children; a null ChildRooms, for
            // example when it has not been loaded, is read as no children.
            var rooms = new[] { this }.Concat(ChildRooms ?? Enumerable.Empty<Room>());
            // A room is busy if it has a shared booking id or, when the flag is set, if it is
            // marked occupied by sight. Example: room A with no booking but IsVisuallyOccupied
            // true, and child B with SharedBookingId 5, gives [B] by default and [A, B] with true.
            // ToList fixes the result at call time.
            return rooms.Where(r => r.SharedBookingId.HasValue || (includeVisuallyOccupied && r.IsVisuallyOccupied == true)).ToList();
        }

        /// <summary>
        /// Codes of the busy rooms, for display.
        /// </summary>
        public string GetBusyReason()
        {
            // Always includes rooms occupied by sight and joins their codes with a comma and a
            // space; when no room is busy the result is an empty string.
            return string.Join(", ", GetBusyComponents(true).Select(r => r.Code));
        }
    }
}
