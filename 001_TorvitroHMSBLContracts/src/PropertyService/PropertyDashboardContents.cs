/*
 * Holds the dashboard indicators for one property at one report time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public class PropertyDashboardContents
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public DateTime ReportDateTime { get; set; }

        /// <summary>
        /// This is a HashSet, so duplicate indicators are dropped according to DashboardIndicator's
        /// equality.
        /// </summary>
        [DataMember]
        public HashSet<DashboardIndicator> Data { get; set; }
        /// <summary>
        /// Sets only the property id and the report time; Data stays null until it is assigned.
        /// </summary>
        public PropertyDashboardContents(long propertyId, DateTime reportDateTime) {
            PropertyId = propertyId;
            ReportDateTime = reportDateTime;
        }

        public PropertyDashboardContents() { }
    }
}
