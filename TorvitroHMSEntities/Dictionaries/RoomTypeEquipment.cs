/*
 * Link record joining a room type to a service item, holding both foreign key ids and the
 * navigation objects.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Equipment (a service item) that a room type has.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RoomTypeEquipment : TorvitroEntity
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        /// <summary>
        /// IsReference on the class lets this back-reference serialize once instead of repeating
        /// the room type.
        /// </summary>
        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public long ServiceItemId { get; set; }

        [DataMember]
        public virtual ServiceItem ServiceItem { get; set; }
    }
}
