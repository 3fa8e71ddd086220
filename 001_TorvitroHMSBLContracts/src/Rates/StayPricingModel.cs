/*
 * Data contract for the result of a stay pricing: the date ranges of the stay, the pricing per
 * rate, and an optional default rate id.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using StayDateRange = Torvitro.HMS.Entities.Shared.StayDateRange;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public class StayPricingModel
    {
        [DataMember]
        public StayDateRange[] DateRanges { get; set; }

        [DataMember]
        public List<RoomPricingByRate> Rates { get; set; }

        [DataMember]
        public long? DefaultRateId { get; set; }
    }
}
