/*
 * Link row tying one RoomType to one AccessArea, by id and navigation property; a room type's
 * AccessAreas list is made of these rows.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RoomTypeAccessArea : TorvitroEntity
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public long AccessAreaId { get; set; }

        [DataMember]
        public virtual AccessArea AccessArea { get; set; }
    }
}
