/*
 * Selects which parts of a booking are synchronized: stay info, dates, layout and company.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public class SyncInfo
    {
        [DataMember]
        public bool SyncronizeStayInfo { get; set; }

        [DataMember]
        public bool SyncronizeDates { get; set; }

        [DataMember]
        public bool SyncronizeLayout { get; set; }

        /// <summary>
        /// Unlike the other flags, this one has no DataMember attribute.
        /// </summary>
        public bool SyncronizeCompany { get; set; }

        /// <summary>
        /// True if dates, stay info or layout need syncing. SyncronizeCompany is not considered.
        /// </summary>
        public bool IsAnyStayInfoSyncronizationRequired()
        {
            return SyncronizeDates || SyncronizeStayInfo || SyncronizeLayout;
        }
    }
}
