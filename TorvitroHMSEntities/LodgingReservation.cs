/*
 * Booking of a hall room within a group booking. It holds the room, an optional seating, a rate,
 * discount and event type, a guest count, and the event period with assembly start, disassembly
 * end and their minute counts. It also holds the price in its currency and in local currency, plus
 * notes. When a manual price is set, the original amounts, change reason, date and user are kept.
 * The hall's bill line, its ordered services and an unsaved unavailability reason travel with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Workflow;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class LodgingReservation : TaggedEntity
    {
        [DataMember]
        public long GroupBookingId { get; set; }

        [DataMember]
        public GroupBooking GroupBooking { get; set; }

        /// <summary>
        /// RoomId, SeatingId, RateId, DiscountId and EventTypeId are bare keys with no navigation
        /// properties here, unlike GroupBooking.
        /// </summary>
        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public long? SeatingId { get; set; }

        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public long? EventTypeId { get; set; }

        [DataMember]
        public int GuestsCount { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public DateTime AssemblyStart { get; set; }

        [DataMember]
        public DateTime DisassemblyEnd { get; set; }

        [DataMember]
        public int AssemblyTimeMinutes { get; set; }

        [DataMember]
        public int DisassemblyTimeMinutes { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public long CurrencyId { get; set; }

        /// <summary>
        /// The same price as Amount, expressed in local currency.
        /// </summary>
        [DataMember]
        public decimal LocalCurrencyAmount { get; set; }

        [DataMember]
        public string Notes { get; set; }

        /// <summary>The quoted amount while a manual price overrides it; null without an override.</summary>
        [DataMember]
        public decimal? OriginalAmount { get; set; }

        /// <summary>
        /// Local-currency companion of OriginalAmount; likewise null without a manual price.
        /// </summary>
        [DataMember]
        public decimal? OriginalLocalCurrencyAmount { get; set; }

        /// <summary>
        /// Reason, date and user of the manual price change; all null when none has been made.
        /// </summary>
        [DataMember]
        public long? RateChangeReasonId { get; set; }

        [DataMember]
        public DateTime? PriceModifiedDate { get; set; }

        [DataMember]
        public long? PriceModifiedUserId { get; set; }

        /// <summary>The bill line of the hall in the group's folio.</summary>
        [DataMember]
        public Transaction Transaction { get; set; }

        /// <summary>Services (equipment and the like) ordered with the hall.</summary>
        [DataMember]
        public ICollection<Service> Services { get; set; }

        /// <summary>Why the rate gives no price for the hall; not stored.</summary>
        [DataMember]
        [NotMapped]
        public string UnavailabilityReason { get; set; }
    }
}
