/*
 * Links one property room type to the matching room type in an external sales channel, keeping the
 * channel's own id, name and description for it. IsReference serialization keeps a shared Channel
 * or RoomType as one referenced object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities.Channels
{
    [DataContract(IsReference = true)]
    public class ChannelRoomType : TaggedEntity
    {
        [DataMember]
        public long ChannelId { get; set; }

        [DataMember]
        public Channel Channel { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }
    }
}
