/*
 * Data contract of optional criteria for searching service item release entries: property, dates,
 * point of sale, folio, item, transactions, release state, free text, key card, notes,
 * reservation, variant, supplement time range and quantity. Nullable members and null arrays or
 * lists can be left unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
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
        /// This member has no DataMember attribute, so it is not carried when the filter is
        /// serialized.
        /// </summary>
        public KeyValuePair<long, string>? CustomFieldValue { get; set; }

        [DataMember]
        public DateTime? DateFrom { get; set; }

        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public DateTime? ReferenceDate { get; set; }

        /// <summary>
        /// DateRangeMode and OrderedServicesDatesType are not nullable, so they take their default
        /// value when unset.
        /// </summary>
        [DataMember]
        public DateRangeMode DateRangeMode { get; set; }

        [DataMember]
        public List<string> FolioNumbers { get; set; }

        [DataMember]
        public bool IncludeCancelled { get; set; }

        [DataMember]
        public long? ReservationId { get; set; }

        [DataMember]
        public long? ServiceItemVariantId { get; set; }

        [DataMember]
        public OpenDateRange SupplementDateTimeRange { get; set; }

        [DataMember]
        public decimal? Quantity { get; set; }

        [DataMember]
        public OrderedServicesDatesType OrderedServicesDatesType { get; set; }

        [DataMember]
        public bool? HasNoTimeline { get; set; }
	}
}
