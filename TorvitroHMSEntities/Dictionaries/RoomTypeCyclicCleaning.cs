using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Cleaning done on a given day of the stay of rooms of a room type.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RoomTypeCyclicCleaning : TorvitroEntity
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public long? CleaningId { get; set; }

        [DataMember]
        public virtual CleaningType Cleaning { get; set; }

        [DataMember]
        public int Day { get; set; }
    }
}
