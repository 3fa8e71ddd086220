/*
 * Money-valued counterpart of the dashboard indicator, with a decimal total and decimal amounts
 * per slice.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService {
    [DataContract]
    public class MoneyDashboardIndicator {
        [DataMember]
        public DashboardIndicatorType IndicatorType { get; set; }

        [DataMember]
        public DashboardSlice Slice { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public Dictionary<object, decimal> SlicedData { get; set; }
    }
}
