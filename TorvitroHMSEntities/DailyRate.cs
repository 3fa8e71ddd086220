using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Prices of a rate set day by day (per date and room type) instead of through its variants;
    /// may be bound to a quota.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DailyRate : TorvitroEntity
    {
        [DataMember]
        public long? RateId { get; set; }

        [DataMember]
        public virtual Rate Rate { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public virtual Quota Quota { get; set; }

        [DataMember]
        public virtual List<RateRecord> RateRecords { get; set; }
    }
}
