/*
 * Describes one key card issued for a reservation as a serializable data contract. IsReference =
 * true makes the serializer write an object that several members share only once and then refer
 * back to it, so the card can carry its Reservation, Room, RoomType, ExternalDevice and Account
 * objects even when they point back to one another. Each link is held both as an id and as an
 * object, and the nullable ids mark links that are optional.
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
    public class ReservationKeyCard : TaggedEntity
    {
        [DataMember]
        public long ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long? RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        [DataMember]
        public long? ExternalDeviceId { get; set; }

        [DataMember]
        public ExternalDevice ExternalDevice { get; set; }

        [DataMember]
        public long? AccountId { get; set; }

        [DataMember]
        public Account Account { get; set; }

        [DataMember]
        public string CardId { get; set; }

        [DataMember]
        public int CardIndex { get; set; }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string AccessAreas { get; set; }

        /// <summary>
        /// StartDateTime and EndDateTime are not nullable, so a card on which they were never set
        /// reports DateTime.MinValue for both.
        /// </summary>
        [DataMember]
        public DateTime StartDateTime { get; set; }

        [DataMember]
        public DateTime EndDateTime { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }
}
