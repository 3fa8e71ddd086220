// Stand-in for the Quirco framework (Quirco.Common): what is written to, or read from, a room key card.
using System;
using System.Runtime.Serialization;

namespace Quirco.Common.DeviceIntergration.KeyCard
{
    [DataContract]
    public class KeyCardInfo
    {
        [DataMember]
        public string CardId { get; set; }

        [DataMember]
        public int CardIndex { get; set; }

        [DataMember]
        public string RoomNo { get; set; }

        /// <summary>Lock numbers of the room's parts, for rooms made of several locked parts.</summary>
        [DataMember]
        public string[] RoomComponentsNo { get; set; }

        /// <summary>Lock codes of the extra doors the card opens.</summary>
        [DataMember]
        public string[] AccessAreas { get; set; }

        [DataMember]
        public DateTime? DateTimeFrom { get; set; }

        [DataMember]
        public DateTime? DateTimeTo { get; set; }

        [DataMember]
        public string GuestName { get; set; }

        [DataMember]
        public string ExtraData { get; set; }

        [DataMember]
        public string Token { get; set; }

        /// <summary>One line for the user: room, guest and validity.</summary>
        public string GetCardDescription()
        {
            return $"{RoomNo} {GuestName} {DateTimeFrom:g} - {DateTimeTo:g}".Trim();
        }
    }
}
