/*
 * Link row between a room type and a cleaning type that also carries settings for that pair, so
 * the same cleaning type can differ between room types in availability, inspection, points and
 * minutes.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Cleaning type allowed for rooms of a room type, with its duration and points.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RoomTypeAvailableCleaning : TorvitroEntity
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }

        [DataMember]
        public long CleaningTypeId { get; set; }

        [DataMember]
        public virtual CleaningType CleaningType { get; set; }

        /// <summary>
        /// A row can exist for a cleaning type while this flag marks it unavailable for the room
        /// type.
        /// </summary>
        [DataMember]
        public bool IsAvailable { get; set; }

        [DataMember]
        public bool RequiresInspection { get; set; }

        [DataMember]
        public decimal? Points { get; set; }

        [DataMember]
        public int? CleaningTimeMinutes { get; set; }
    }
}
