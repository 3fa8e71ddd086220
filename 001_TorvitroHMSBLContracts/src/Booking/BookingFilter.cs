/*
 * Booking search criteria sent as a data contract and built on TagFilter. It holds optional date
 * ranges, identifiers, text fields, status and cancellation-reason lists, include flags, paging
 * values and a sort mode. Only DataMember properties cross the wire. The same set appears in the
 * indented JSON that ToString returns, because Json.NET honors DataContract opt-in.
 * ExternalIdFilter, declared alongside, pairs a system id with a value.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Newtonsoft.Json;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    /// <summary>
    /// KnownType registers the nested OrderMode enum with the data contract serializer, so the
    /// Order member resolves when the filter is serialized.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BookingFilter.OrderMode))]
    public class BookingFilter : TagFilter
    {
        /// <summary>
        /// Each From/To pair is two independent nullable dates, so a caller can set one end, both
        /// or neither, and nothing here checks that From precedes To.
        /// </summary>
        [DataMember]
        public DateTime? ArrivalDateFrom { get; set; }
        [DataMember]
        public DateTime? ArrivalDateTo { get; set; }
        [DataMember]
        public DateTime? BookingDateFrom { get; set; }
        [DataMember]
        public DateTime? BookingDateTo { get; set; }
        [DataMember]
        public DateTime? DepartureDateFrom { get; set; }
        [DataMember]
        public DateTime? DepartureDateTo { get; set; }
        [DataMember]
        public DateTime? CreatedDateFrom { get; set; }
        [DataMember]
        public DateTime? CreatedDateTo { get; set; }
        [DataMember]
        public DateTime? ModifiedDateFrom { get; set; }
        [DataMember]
        public DateTime? ModifiedDateTo { get; set; }
        [DataMember]
        public OpenDateRange DepositDueDate { get; set; }
        [DataMember]
        public bool UnpaidOnly { get; set; }

        [DataMember]
        public long? PropertyId { get; set; }
        [DataMember]
        public long? QuotaId { get; set; }
        [DataMember]
        public string Query { get; set; }
        [DataMember]
        public string RoomNo { get; set; }
        [DataMember]
        public bool IncludeRevenue { get; set; }
        [DataMember]
        public string GenericNo { get; set; }
        [DataMember]
        public string[] GenericNos { get; set; }
        [DataMember]
        public long? SharedBookingId { get; set; }
        [DataMember]
        public long? ReservationId { get; set; }
        [DataMember]
        public long[] ReservationIds { get; set; }
        [DataMember]
        public string CrsAccount { get; set; }
        [DataMember]
        public long? ChannelId { get; set; }
        [DataMember]
        public ReservationStatus[] Statuses { get; set; }
        [DataMember]
        public bool ForceLateBookings { get; set; }
        [DataMember]
        public long? GuestTagId { get; set; }
        [DataMember]
        public string[] GuestPhones { get; set; }
        [DataMember]
        public string GuestPhone { get; set; }
        [DataMember]
        public string GuestEmail { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public bool HasAgents { get; set; }
        [DataMember]
        public bool TrackEntries { get; set; }
        [DataMember]
        public bool OnlyBoundToProfiles { get; set; }
        [DataMember]
        public bool OnlyWithRoomAssigned { get; set; }
        /// <summary>
        /// The Include flags default to false, so a new filter asks for none of these extras until
        /// they are set.
        /// </summary>
        [DataMember]
        public bool IncludeGuestProfile { get; set; }
        [DataMember]
        public bool IncludeGuestPhones { get; set; }
        [DataMember]
        public bool IncludeCustomFields { get; set; }
        [DataMember]
        public bool IncludeDocumentData { get; set; }
        [DataMember]
        public Guid? ReferralId { get; set; }
        /// <summary>
        /// Skip and Limit are nullable, so unset paging stays distinguishable from an explicit
        /// zero.
        /// </summary>
        [DataMember]
        public int? Skip { get; set; }
        [DataMember]
        public int? Limit { get; set; }
        /// <summary>
        /// Returns indented JSON of the DataMember properties only. The nested ExternalIdFilter has
        /// no DataContract, so it contributes all its public properties.
        /// </summary>
        public override string ToString() => JsonConvert.SerializeObject(this, Formatting.Indented);
        [DataMember]
        public StayChargeUnit StayChargeUnit { get; set; }
        [DataMember]
        public ExternalIdFilter ExternalId { get; set; }
        [DataMember]
        public bool IncludeGuestCompletedVisitsCount { get; set; }
        [DataMember]
        public long[] CancellationReasonIds { get; set; }
        [DataMember]
        public long[] ReservationsIds { get; set; }
        [DataMember]
        public string KeyCardNo { get; set; }
        [DataMember]
        public OrderMode Order { get; set; }

        /// <summary>
        /// ById is the first member and therefore the zero value, so a new filter's Order is ById
        /// until set.
        /// </summary>
        public enum OrderMode
        {
            ById,
            ByDepartureDateDesc
        }
    }

    public class ExternalIdFilter
    {
        public string SystemId { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Concatenation treats null as empty: SystemId "crs" with Value "42" gives "crs: 42", and
        /// both null give ": ".
        /// </summary>
        public override string ToString() => SystemId + ": " + Value;
    }
}
