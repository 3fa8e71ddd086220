/*
 * Holds optional criteria for searching quotas: property, text query, a specific quota id, a
 * record count and a date range; a null field leaves that criterion unset.
 */
using Torvitro.HMS.Entities.Shared;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Clients
{
    [DataContract]
    public class QuotaFilter
    {
        [DataMember]
        public long? PropertyId { get; set; }

        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public int? RecordCount { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }
    }
}
