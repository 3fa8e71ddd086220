/*
 * Holds one priced period of a reservation's stay. Required ids link it to the reservation, a
 * shared timeline, a rate and a property audit log, and optional ids link it to a room, rate
 * variant, discount and manual rate change reason. Each price is kept as an amount with its
 * currency and again in local currency, and an Original* set keeps the same four values beside
 * them. IsAfterCheckout has no DataMember, so it is not serialized and is worked out on each read.
 * It is false when Reservation is not loaded or has no actual departure; with a departure at 11:00
 * on the third day, a period starting at 14:00 that day counts as after checkout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.EF;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class ReservationTimeline : TaggedEntity, IHasDeletedFlag
    {
        [DataMember]
        public long ReservationId { get; set; }

        [DataMember]
        public Reservation Reservation { get; set; }

        [DataMember]
        public long SharedTimelineId { get; set; }

        [DataMember]
        public SharedTimeline SharedTimeline { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public Room Room { get; set; }

        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public Rate Rate { get; set; }

        [DataMember]
        public long? RateVariantId { get; set; }

        [DataMember]
        public RateVariant RateVariant { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public Discount Discount { get; set; }

        [DataMember]
        public long? RateChangeReasonId { get; set; }

        [DataMember]
        public ManualRateChangeReason RateChangeReason { get; set; }

        [DataMember]
        public long PropertyAuditLogId { get; set; }

        [DataMember]
        public PropertyAuditLog PropertyAuditLog { get; set; }

        /// <summary>
        /// DateRange is the span of the period that IsAfterCheckout compares with the actual
        /// departure. Date is a separate DateTime and is not derived from DateRange here.
        /// </summary>
        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public StayDateRangeType StayType { get; set; }

        [DataMember]
        public GuestsLayout Layout { get; set; }

        [DataMember]
        public Fraction PaymentShareFraction { get; set; }

        [DataMember]
        public decimal PaymentsShareCoefficient { get; set; }

        [DataMember]
        public decimal StayPriceAmount { get; set; }

        /// <summary>
        /// StayPriceCurrencyId is nullable and has no object beside it, while the local-currency id
        /// is required and comes with the StayPriceLocalCurrency object.
        /// </summary>
        [DataMember]
        public long? StayPriceCurrencyId { get; set; }

        [DataMember]
        public decimal StayPriceLocalCurrencyAmount { get; set; }

        [DataMember]
        public long StayPriceLocalCurrencyId { get; set; }

        [DataMember]
        public Currency StayPriceLocalCurrency { get; set; }

        /// <summary>
        /// The Original* members mirror the four stay-price members. In this set both currency ids
        /// are nullable, including the local one.
        /// </summary>
        [DataMember]
        public decimal OriginalStayPriceAmount { get; set; }

        [DataMember]
        public long? OriginalStayPriceCurrencyId { get; set; }

        [DataMember]
        public decimal OriginalStayPriceLocalCurrencyAmount { get; set; }

        [DataMember]
        public long? OriginalStayPriceLocalCurrencyId { get; set; }

        /// <summary>
        /// PriceModifiedDate and PriceModifiedUserId are both nullable; the user is kept only as an
        /// id, with no user object beside it.
        /// </summary>
        [DataMember]
        public DateTime? PriceModifiedDate { get; set; }

        [DataMember]
        public long? PriceModifiedUserId { get; set; }

        [DataMember]
        public decimal? ComissionLimit { get; set; }

        [DataMember]
        public bool IsProcessed { get; set; }

        [DataMember]
        public int StayNight { get; set; }

        [DataMember]
        public int OrderInAll { get; set; }

        [DataMember]
        public int OrderInRegular { get; set; }

        /// <summary>
        /// None of the three lists has an initializer, so each is null until whoever builds or
        /// loads the period fills it.
        /// </summary>
        [DataMember]
        public List<ReservationTimelinePackage> Packages { get; set; }

        [DataMember]
        public List<Service> ServiceItems { get; set; }

        [DataMember]
        public List<Transaction> StayTransactions { get; set; }

        /// <summary>
        /// NotMapped keeps IsDeleted out of the database mapping, while DataMember still sends it
        /// with the serialized object. The flag therefore exists only in memory and in serialized
        /// copies.
        /// </summary>
        [DataMember]
        [NotMapped]
        public bool IsDeleted { get; set; }

        /// <summary>The period starts after the guest has checked out (an early departure).</summary>
        public bool IsAfterCheckout => Reservation?.ActualDepartureDate != null && DateRange.DateTimeFrom >= Reservation.ActualDepartureDate.Value;

        /// <summary>The stay price of a period can be set by hand until the period is posted.</summary>
        public bool StayPriceCanBeChanged()
        {
            // A period loaded from storage starts with IsDeleted false because the flag is not
            // stored, so in that case IsProcessed alone decides whether the price can be edited.
            return !IsProcessed && !IsDeleted;
        }
    }
}
