/*
 * Describes one price variant of a rate: its date range, and the season codes, day types, load
 * segments and stay periods it is tied to through link rows. Its price matrix has rows by room
 * type and columns by guest class and guest count. A variant can point to a base variant of the
 * same kind, with ChildVariants as the reverse side. The package item prices and reservation
 * timelines that use the variant hang off it too.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Price matrix of a rate for the season codes, day types, load segments and stay periods it
    /// applies to; a variant may add to or discount from a base variant.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RateVariant : TorvitroEntity
    {
        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public virtual Rate Rate { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool UseAutoName { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public OpenDateRange DateRange { get; set; }

        [DataMember]
        public bool FixedPricePerPeriod { get; set; }

        /// <summary>
        /// Optional self-link to another variant; AddToBaseVariant is stored alongside it, and each
        /// matrix cell keeps its own base discount amount and units.
        /// </summary>
        [DataMember]
        public long? BaseRateVariantId { get; set; }

        [DataMember]
        public virtual RateVariant BaseRateVariant { get; set; }

        [DataMember]
        public bool AddToBaseVariant { get; set; }

        [DataMember]
        public virtual List<RateVariant> ChildVariants { get; set; }

        [DataMember]
        public virtual List<RateVariantSeasonCode> SeasonCodes { get; set; }

        [DataMember]
        public virtual List<RateVariantDayType> DayTypes { get; set; }

        [DataMember]
        public virtual List<RateVariantLoadSegment> LoadSegments { get; set; }

        [DataMember]
        public virtual List<RateVariantRateStayPeriod> RateStayPeriods { get; set; }

        [DataMember]
        public virtual List<RateVariantMatrixRow> MatrixRows { get; set; }

        [DataMember]
        public virtual List<RateVariantMatrixColumn> MatrixColumns { get; set; }

        [DataMember]
        public virtual List<RateVariantPackageItemPrice> PackageItemPrices { get; set; }

        [DataMember]
        public virtual List<ReservationTimeline> ReservationTimelines { get; set; }
    }
}
