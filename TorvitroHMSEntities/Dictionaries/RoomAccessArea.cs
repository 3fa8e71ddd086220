/*
 * Link row tying one Room to one AccessArea, by id and navigation property; a room's AccessAreas
 * list is made of these rows.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RoomAccessArea : TorvitroEntity
    {
        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public virtual Room Room { get; set; }

        [DataMember]
        public long AccessAreaId { get; set; }

        [DataMember]
        public virtual AccessArea AccessArea { get; set; }
    }
}
