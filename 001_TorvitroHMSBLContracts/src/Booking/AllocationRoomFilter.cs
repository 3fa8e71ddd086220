/*
 * Room-allocation filter sent as a data contract. It adds location ids, an optional exposure id,
 * start and end room number ids, and clean and free flags to TagFilter's criteria, and it only
 * carries values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Clients;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class AllocationRoomFilter : TagFilter
    {
        [DataMember]
        public List<long> LocationIds { get; set; }
        [DataMember]
        public long? ExposureId { get; set; }
        [DataMember]
        public long? StartRoomNumberId { get; set; }
        [DataMember]
        public long? EndRoomNumberId { get; set; }
        [DataMember]
        public bool OnlyClean { get; set; }
        [DataMember]
        public bool OnlyFree { get; set; }
    }
}
