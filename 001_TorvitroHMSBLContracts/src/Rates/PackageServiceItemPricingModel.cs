/*
 * Data contract for the priced result of one package item on one date, for a given guest layout
 * and service item variant. It holds the price in two forms, plain and local, each before and
 * after discount, with optional discount, transaction code and pocket ids. It also carries the
 * charge type and the day number.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Formulas;

namespace Torvitro.HMS.BL.Contracts.Rates
{
    [DataContract]
    public class PackageServiceItemPricingModel
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public long PackageId { get; set; }

        [DataMember]
        public long PackageItemId { get; set; }

        [DataMember]
        public decimal Count { get; set; }

        [DataMember]
        public GuestsLayout Layout { get; set; }

        [DataMember]
        public long ServiceItemVariantId { get; set; }

        [DataMember]
        public Price Price { get; set; }

        [DataMember]
        public Price PriceBeforeDiscount { get; set; }

        [DataMember]
        public Price LocalPrice { get; set; }

        [DataMember]
        public Price LocalPriceBeforeDiscount { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public long? TransactionCodeId { get; set; }

        [DataMember]
        public long? DefaultPocketId { get; set; }

        [DataMember]
        public PackageItemChargeType ChargeType { get; set; }

        [DataMember]
        public int DayNo { get; set; }

        [DataMember]
        public ServiceItemApplicationType PackageItemApplicationType { get; set; }

        /// <summary>
        /// True only for the two "included" charge types, IncludedInPrice and IncludedInBasePrice;
        /// every other charge type returns false.
        /// </summary>
        public bool AffectsFinalPrice() => ChargeType == PackageItemChargeType.IncludedInPrice || ChargeType == PackageItemChargeType.IncludedInBasePrice;
    }
}
