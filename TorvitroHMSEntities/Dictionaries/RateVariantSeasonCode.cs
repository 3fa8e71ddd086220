/*
 * Link row tying one RateVariant to one SeasonCode, by id and navigation property; the variant's
 * SeasonCodes list is formed from these rows.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class RateVariantSeasonCode : TorvitroEntity
    {
        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant RateVariant { get; set; }

        [DataMember]
        public long SeasonCodeId { get; set; }

        [DataMember]
        public virtual SeasonCode SeasonCode { get; set; }
    }
}
