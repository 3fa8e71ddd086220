using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
	/// <summary>
	/// ReleaseState is a known type so the nullable enum filter serializes.
	/// </summary>
	[DataContract]
    [KnownType(typeof(ReleaseState))]
	public class ServiceItemReleaseFactFilter
	{
        [DataMember]
        public long? PropertyId { get; set; }

        [DataMember]
        public DateTime? TargetDate { get; set; }

        [DataMember]
        public long? PointOfSaleId { get; set; }

        [DataMember]
        public string FolioGenericNo { get; set; }

        [DataMember]
        public long? ServiceItemId { get; set; }

        [DataMember]
        public long[] TransactionIds { get; set; }

        [DataMember]
        public ReleaseState? ReleaseState { get; set; }

        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public string KeyCardId { get; set; }

        [DataMember]
        public string TransactionNotes { get; set; }

        /// <summary>
        /// Not a DataMember, so this filter value never crosses the service boundary.
        /// </summary>
        public KeyValuePair<long, string>? CustomFieldValue { get; set; }
	}
}
