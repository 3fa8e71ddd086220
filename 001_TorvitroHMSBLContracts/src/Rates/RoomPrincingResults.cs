/*
 * Data contracts for the results of room pricing. Rates are grouped as one entry per rate id, and
 * each entry holds its results per room type. A room type entry holds stay totals, an availability
 * flag with a reason, the packages, and a per-day breakdown made of DailyPricingInfo items.
 * DailyPricingInfo can rescale its stay prices by a multiplier, rounding each one by its
 * currency's rules, or set them to zero.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Quirco.Common.Entities.Formulas;
using StayDateRange = Torvitro.HMS.Entities.Shared.StayDateRange;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    /// <summary>
    /// Pricing for one rate, with one Details entry per room type.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("RateId={RateId}")]
    public class RoomPricingByRate
    {
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public bool IsPrioritized { get; set; }

        [DataMember]
        public List<RoomPricingForRoomType> Details { get; set; }
    }

    /// <summary>
    /// Pricing of one room type under a rate. The totals are nullable so that no price can be told
    /// apart from a zero price; when Allowed is false, Reason and UnavailabilityReasonDetails give
    /// the cause.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("RoomTypeId={RoomTypeId}")]
    [KnownType(typeof(UnavailabilityReason))]
    public class RoomPricingForRoomType
    {
        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public DailyPricingInfo[] PricesByDays { get; set; }

        [DataMember]
        public Price? FirstDayPrice { get; set; }

        [DataMember]
        public Price? TotalStayPrice { get; set; }

        [DataMember]
        public Price? TotalStayPriceBeforeDiscount { get; set; }

        [DataMember]
        public Price? FirstDayLocalPrice { get; set; }

        [DataMember]
        public Price? TotalStayLocalPrice { get; set; }

        [DataMember]
        public Price? TotalStayLocalPriceBeforeDiscount { get; set; }

        [DataMember]
        public decimal TotalStayLocalIncludedTax { get; set; }

        [DataMember]
        public bool Allowed { get; set; }

        [DataMember]
        public UnavailabilityReason Reason { get; set; }

        [DataMember]
        public string UnavailabilityReasonDetails { get; set; }

        [DataMember]
        public BookingPackageModel[] Packages { get; set; }
    }

    [DataContract]
    public class DailyPricingInfo
    {
        public DailyPricingInfo() { }

        /// <summary>
        /// Sets every member except ReservationsCount, which stays 0 until it is assigned.
        /// </summary>
        public DailyPricingInfo(StayDateRange dateRange, long? rateId, long rateVariantId, string rateVariantName, long? discountId, Price stayPrice, Price stayPriceBeforeDiscount,
            Price additionalPrice, Price additionalPriceBeforeDiscount, Price packagePrice, Price localStayPrice, Price localStayPriceBeforeDiscount, Price localPackagePrice, decimal includedLocalTaxAmount)
        {
            DateRange = dateRange;
            RateId = rateId;
            RateVariantId = rateVariantId;
            RateVariantName = rateVariantName;
            StayPrice = stayPrice;
            AdditionalPrice = additionalPrice;
            AdditionalPriceBeforeDiscount = additionalPriceBeforeDiscount;
            StayPriceBeforeDiscount = stayPriceBeforeDiscount;
            PackagePrice = packagePrice;
            DiscountId = discountId;
            LocalStayPrice = localStayPrice;
            LocalStayPriceBeforeDiscount = localStayPriceBeforeDiscount;
            LocalPackagePrice = localPackagePrice;
            IncludedLocalTaxAmount = includedLocalTaxAmount;
        }

        /// <summary>
        /// Used when only the identity of the day is known: all eight prices start as
        /// Price.Undefined and the included local tax starts at 0.
        /// </summary>
        public DailyPricingInfo(StayDateRange dateRange, long? rateId, long rateVariantId, string rateVariantName, long? discountId) : this(dateRange, rateId, rateVariantId, rateVariantName, discountId, Price.Undefined, Price.Undefined,
            Price.Undefined, Price.Undefined, Price.Undefined, Price.Undefined, Price.Undefined, Price.Undefined, 0) { }

        [DataMember]
        public StayDateRange DateRange { get; set; }

        [DataMember]
        public long? RateId { get; set; }

        [DataMember]
        public string RateVariantName { get; set; }

        [DataMember]
        public long RateVariantId { get; set; }

        [DataMember]
        public Price StayPrice { get; set; }

        [DataMember]
        public Price AdditionalPrice { get; set; }

        [DataMember]
        public Price AdditionalPriceBeforeDiscount { get; set; }

        [DataMember]
        public Price StayPriceBeforeDiscount { get; set; }

        [DataMember]
        public Price LocalStayPrice { get; set; }

        [DataMember]
        public Price LocalStayPriceBeforeDiscount { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public Price PackagePrice { get; set; }

        [DataMember]
        public Price LocalPackagePrice { get; set; }

        [DataMember]
        public int ReservationsCount { get; set; }

        [DataMember]
        public decimal IncludedLocalTaxAmount { get; set; }

        /// <summary>
        /// Scales only the stay prices and the included local tax; AdditionalPrice, PackagePrice
        /// and LocalPackagePrice are left untouched. StayPrice and StayPriceBeforeDiscount are
        /// rounded with currency, while the three local values are rounded with localCurrency. For
        /// example, with a multiplier of 0.5, a StayPrice of 100 becomes 50 before it is rounded.
        /// </summary>
        public void MultiplyTo(decimal stayPriceMultiplier, Torvitro.HMS.Entities.Dictionaries.Currency currency, Torvitro.HMS.Entities.Dictionaries.Currency localCurrency)
        {
            StayPrice = (StayPrice * stayPriceMultiplier).Round(currency.RoundTo, currency.RoundingMode);
            StayPriceBeforeDiscount = (StayPriceBeforeDiscount * stayPriceMultiplier).Round(currency.RoundTo, currency.RoundingMode);
            LocalStayPrice = (LocalStayPrice * stayPriceMultiplier).Round(localCurrency.RoundTo, localCurrency.RoundingMode);
            LocalStayPriceBeforeDiscount = (LocalStayPriceBeforeDiscount * stayPriceMultiplier).Round(localCurrency.RoundTo, localCurrency.RoundingMode);
            IncludedLocalTaxAmount = (IncludedLocalTaxAmount * stayPriceMultiplier).Round(localCurrency.RoundTo, localCurrency.RoundingMode);
        }

        /// <summary>
        /// Each zeroed price keeps its own CurrencyId, so the currencies survive while the amounts
        /// become 0. The additional and package prices and ReservationsCount are left as they were.
        /// </summary>
        public void SetStayPriceToZero()
        {
            StayPrice = new Price(0, StayPrice.CurrencyId);
            StayPriceBeforeDiscount = new Price(0, StayPriceBeforeDiscount.CurrencyId);
            LocalStayPrice = new Price(0, LocalStayPrice.CurrencyId);
            LocalStayPriceBeforeDiscount = new Price(0, LocalStayPriceBeforeDiscount.CurrencyId);
            IncludedLocalTaxAmount = 0;
        }
    }
}
