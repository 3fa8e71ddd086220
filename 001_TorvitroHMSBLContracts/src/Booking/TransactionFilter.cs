/*
 * Data-contract set of transaction filter values: an optional property id, service item ids, an
 * open date range, a non-empty-variant flag and notes, with no logic of its own.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class TransactionFilter
    {
        [DataMember]
        public long? PropertyId { get; set; }
        [DataMember]
        public long[] ServiceItemsIds { get; set; }
        [DataMember]
        public OpenDateRange DateRange { get; set; }
        [DataMember]
        public bool ServiceItemVariantNonEmpty { get; set; }
        [DataMember]
        public string Notes { get; set; }
    }
}
