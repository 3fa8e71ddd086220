/*
 * Link row tying one RateVariant to one DayType, by id and navigation property; a variant's
 * DayTypes list holds one such row per day type.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantDayType : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public long DayTypeId { get; set; }

        [DataMember]
        public virtual DayType DayType { get; set; }
    }
}
