/*
 * Link row tying one RateVariant to one LoadSegment, by id and navigation property; the variant's
 * LoadSegments list is built from these rows.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantLoadSegment : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public long LoadSegmentId { get; set; }

        [DataMember]
        public virtual LoadSegment LoadSegment { get; set; }
    }
}
