/*
 * Entity for a shared booking within one property, optionally bound to a quota and one of its
 * items, with a flag for syncing with a group booking and lists of its shared timelines,
 * occupation items, room history and occupied rooms.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class SharedBooking : TaggedEntity, IPropertySpecificEntity
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        [DataMember]
        public long? QuotaItemId { get; set; }

        [DataMember]
        public bool SyncWithGroupBooking { get; set; }

        [DataMember]
        public List<SharedTimeline> SharedTimelines { get; set; }

        [DataMember]
        public List<OccupationMatrix> OccupationItems { get; set; }

        [DataMember]
        public List<RoomStayHistory> HistoryRooms { get; set; }

        [DataMember]
        public List<Room> OccupiedRooms { get; set; }

        /// <summary>
        /// Places the booking on another item of its quota.
        /// </summary>
        public void RebindToQuotaItem(QuotaItem quotaItem)
        {
            // Only the key changes: QuotaId and the Quota object are left as they are, and a null
            // quotaItem throws NullReferenceException.
            QuotaItemId = quotaItem.Id;
        }
    }
}
