using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Stay length band of a rate: from MinStayLength to MaxStayLength nights (open when null).
    /// </summary>
    [DataContract(IsReference = true)]
    public class RateStayPeriod : TorvitroEntity
    {
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public virtual Rate Rate { get; set; }

        [DataMember]
        public int MinStayLength { get; set; }

        [DataMember]
        public int? MaxStayLength { get; set; }

        [DataMember]
        public virtual List<RateVariantRateStayPeriod> UsedInRateVariantRateStayPeriods { get; set; }
    }
}
