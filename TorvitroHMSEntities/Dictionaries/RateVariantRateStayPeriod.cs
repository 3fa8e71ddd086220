/*
 * Link row tying one RateVariant to one RateStayPeriod; it shows up both in
 * RateVariant.RateStayPeriods and in RateStayPeriod.UsedInRateVariantRateStayPeriods.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantRateStayPeriod : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public long RateStayPeriodId { get; set; }

        [DataMember]
        public virtual RateStayPeriod RateStayPeriod { get; set; }
    }
}
