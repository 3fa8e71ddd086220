/*
 * Serializable filter for cleaning information that extends TagFilter with id lists for room
 * states, room types, locations and cleaning types, a status array, optional hotel date, property,
 * room, assignment and assigned user, and flags for assigned-only and inspection.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Cleaning
{
    [DataContract]
    public class CleaningInfoFilter : TagFilter
    {
        [DataMember]
        public List<long> RoomStateIds { get; set; }

        [DataMember]
        public List<long> RoomTypeIds { get; set; }

        [DataMember]
        public List<long> LocationIds { get; set; }

        [DataMember]
        public List<long> CleaningTypeIds { get; set; }

        [DataMember]
        public System.DateTime? HotelDate { get; set; }

        [DataMember]
        public long? PropertyId { get; set; }

        /// <summary>
        /// Both flags are plain bools, so an unset flag reads as false.
        /// </summary>
        [DataMember]
        public bool OnlyAssigned { get; set; }

        [DataMember]
        public CleaningStatus[] CleaningStatuses { get; set; }

        [DataMember]
        public long? AssignmentId { get; set; }

        [DataMember]
        public long? AssignedToUser { get; set; }

        [DataMember]
        public bool IncludeInspection { get; set; }

        [DataMember]
        public long? RoomId { get; set; }
    }
}
