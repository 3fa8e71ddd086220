/*
 * Describes a rate (tariff) as scalar settings, foreign-key ids paired with navigation properties,
 * and lists of dependent and referring rows. A rate can point at other rates in three ways:
 * through BaseRate and through the arrival and departure extra-hours rates. The UsedInExtraHours
 * lists hold the reverse side of the latter two. Prices sit in RateVariants, while
 * ApplicableRoomTypes and ApplicablePackages tie the rate to room types and packages through
 * separate link rows. IsReference = true lets the serializer write a shared or circular reference
 * once and point back to it, which these self-links need.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quirco.Common.Entities.Formulas;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Rate (tariff): its prices live in rate variants; stay charge unit, validity range and
    /// posting rules apply to all of them.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Rate : PropertySpecificDictionary
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateRange Range { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string StayChargeUnit { get; set; }

        [DataMember]
        public long MarketSegmentId { get; set; }

        [DataMember]
        public virtual MarketSegment MarketSegment { get; set; }

        [DataMember]
        public long CurrencyId { get; set; }

        [DataMember]
        public virtual Currency Currency { get; set; }

        [DataMember]
        public long StayTransactionCodeId { get; set; }

        [DataMember]
        public virtual TransactionCode StayTransactionCode { get; set; }

        /// <summary>
        /// Nullable, so a rate can stand without a base rate; BaseRateDiscountAmount and
        /// BaseRateDiscountUnits are stored next to it and keep their values even when no base rate
        /// is set.
        /// </summary>
        [DataMember]
        public long? BaseRateId { get; set; }

        [DataMember]
        public virtual Rate BaseRate { get; set; }

        [DataMember]
        public decimal BaseRateDiscountAmount { get; set; }

        [DataMember]
        public DiscountUnit BaseRateDiscountUnits { get; set; }

        /// <summary>
        /// Unlike the other rate links here, ModifierRateId has no navigation property, so only the
        /// id is available on this class.
        /// </summary>
        [DataMember]
        public long? ModifierRateId { get; set; }

        [DataMember]
        public long? ExtraHoursArrivalRateId { get; set; }

        [DataMember]
        public virtual Rate ExtraHoursArrivalRate { get; set; }

        [DataMember]
        public long? ExtraHoursDepartureRateId { get; set; }

        [DataMember]
        public virtual Rate ExtraHoursDepartureRate { get; set; }

        /// <summary>
        /// The hour and length-of-stay limits below are nullable, so an unset limit is kept apart
        /// from a zero.
        /// </summary>
        [DataMember]
        public int? MaxEarlyInHoursCount { get; set; }

        [DataMember]
        public int? MaxLateOutHoursCount { get; set; }

        [DataMember]
        public int? MinLos { get; set; }

        [DataMember]
        public int? MaxLos { get; set; }

        [DataMember]
        public bool IsNegotiated { get; set; }

        [DataMember]
        public bool IsAuxiliary { get; set; }

        [DataMember]
        public bool IsAreaBased { get; set; }

        [DataMember]
        public bool AllowComission { get; set; }

        [DataMember]
        public bool AllowDayUse { get; set; }

        [DataMember]
        public bool AllowReservationDiscount { get; set; }

        [DataMember]
        public bool ForceDefaultPackages { get; set; }

        [DataMember]
        public bool UseDailyPrices { get; set; }

        /// <summary>
        /// Nullable link to a DailyRate; RateRecord rows point to a DailyRate and carry its prices
        /// by date and room type.
        /// </summary>
        [DataMember]
        public long? DailyRateId { get; set; }

        [DataMember]
        public virtual DailyRate DailyRate { get; set; }

        [DataMember]
        public bool IgnoreDayTypeChange { get; set; }

        [DataMember]
        public bool IgnoreSeasonChange { get; set; }

        [DataMember]
        public bool IgnoreLoadSegmentChange { get; set; }

        [DataMember]
        public MonthlyPostingMode MonthlyPostingMode { get; set; }

        [DataMember]
        public decimal RoundTo { get; set; }

        [DataMember]
        public RoundingMode RoundingMode { get; set; }

        /// <summary>
        /// The lists below have no initializer, so each stays null until it is loaded or assigned.
        /// </summary>
        [DataMember]
        public virtual List<RateVariant> RateVariants { get; set; }

        [DataMember]
        public virtual List<RateStayPeriod> RateStayPeriods { get; set; }

        [DataMember]
        public virtual List<RateApplicableRoomType> ApplicableRoomTypes { get; set; }

        [DataMember]
        public virtual List<RateApplicablePackage> ApplicablePackages { get; set; }

        [DataMember]
        public virtual List<Rate> UsedInExtraHoursArrivalRate { get; set; }

        [DataMember]
        public virtual List<Rate> UsedInExtraHoursDepartureRate { get; set; }

        [DataMember]
        public virtual List<ReservationTimeline> UsedInReservationDailyData { get; set; }

        [DataMember]
        public virtual List<QuotaItem> UsedInQuotaItems { get; set; }

        [DataMember]
        public virtual List<ChannelRate> UsedInChannelRates { get; set; }
    }
}
