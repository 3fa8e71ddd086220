/*
 * Stores one occupation record for a property and room type over DateRange: Kind says what it
 * stands for and Count how many. It can also link to a room, quota, quota item, shared booking,
 * shared timeline, repair request or wait list. Each link is a key plus a navigation property, and
 * the nullable keys make every one of these optional.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Availability
{
    [DataContract(IsReference = true)]
    public class OccupationMatrix : TorvitroEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        /// <summary>
        /// RoomId may be null while RoomTypeId is required, so a record can exist without a
        /// specific room.
        /// </summary>
        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        /// <summary>
        /// QuotaItemId is kept apart from QuotaId, and OccupationItemDto carries only QuotaId.
        /// </summary>
        [DataMember]
        public long? QuotaItemId { get; set; }

        [DataMember]
        public QuotaItem QuotaItem { get; set; }

        [DataMember]
        public long? SharedBookingId { get; set; }

        [DataMember]
        public SharedBooking SharedBooking { get; set; }

        /// <summary>
        /// SharedTimelineId is not carried by OccupationItemDto either.
        /// </summary>
        [DataMember]
        public long? SharedTimelineId { get; set; }

        [DataMember]
        public SharedTimeline SharedTimeline { get; set; }

        [DataMember]
        public long? RepairRequestId { get; set; }

        [DataMember]
        public RepairRequest RepairRequest { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public string Gender { get; set; }

        /// <summary>One of the <see cref="OccupationMatrixKind"/> codes.</summary>
        [DataMember]
        public string Kind { get; set; }

        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        /// <summary>
        /// Three states: null leaves the guarantee unset, distinct from false.
        /// </summary>
        [DataMember]
        public bool? Guaranteed { get; set; }
    }
}
