/*
 * Link row between one Rate and one RoomType, by id and navigation property; it appears both in
 * Rate.ApplicableRoomTypes and in RoomType.UsedInRateApplicableRoomTypes.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateApplicableRoomType : TorvitroEntity
    {
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public virtual Rate Rate { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual RoomType RoomType { get; set; }
    }
}
