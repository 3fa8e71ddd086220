/*
 * Records a span during which a room was held for a shared booking, from DateStart to an optional
 * DateEnd. NewRoomId and NewRoom can name a second room. The two user ids are bare nullable longs
 * with no user object beside them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class RoomStayHistory : TaggedEntity
    {
        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long SharedBookingId { get; set; }

        [DataMember]
        public SharedBooking SharedBooking { get; set; }

        [DataMember]
        public DateTime DateStart { get; set; }

        [DataMember]
        public DateTime? DateEnd { get; set; }

        [DataMember]
        public long? NewRoomId { get; set; }

        [DataMember]
        public Room NewRoom { get; set; }

        [DataMember]
        public long? SettledInUserId { get; set; }

        [DataMember]
        public long? SettledOutUserId { get; set; }
    }
}
