using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
    /// <summary>
    /// Filters log records for one entity, with an optional date range and paging.
    /// </summary>
    [DataContract]
    public class HiLevelLogRequest
    {
        [DataMember]
        public string EntityType { get; set; }

        /// <summary>
        /// A string, so ids of any key type can be passed.
        /// </summary>
        [DataMember]
        public string EntityId { get; set; }

        /// <summary>
        /// Start date
        /// </summary>
        [DataMember]
        public DateTime? DateFrom { get; set; }

        /// <summary>
        /// End date
        /// </summary>
        [DataMember]
        public DateTime? DateTo { get; set; }

        /// <summary>
        /// Количество записей для пропуска
        /// </summary>
        [DataMember]
        public int? Skip { get; set; }

        /// <summary>
        /// Количество выбираемых записей
        /// </summary>
        [DataMember]
        public int? Limit { get; set; }
    }
}
