using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Seating arrangement of an event room type and the times to set it up and clear it.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RoomTypeSeating : TorvitroEntity
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int GuestsCount { get; set; }

        [DataMember]
        public int AssemblyTimeMinutes { get; set; }

        [DataMember]
        public int DisassemblyTimeMinutes { get; set; }
    }
}
