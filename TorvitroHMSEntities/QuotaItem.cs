/*
 * Describes one line of a quota: a number of rooms of one room type, with an optional rate,
 * discount, company and room block. It also holds a guests layout, a price and a rate price each
 * with its own currency, its own date range, and package and service item lines. Clone copies the
 * item through MemberwiseClone and then detaches whatever must not be shared with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Entities.Availability;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class QuotaItem : TaggedEntity, ICloneable
    {
        [DataMember]
        public long QuotaId { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public RoomType RoomType { get; set; }

        [DataMember]
        public long? RateId { get; set; }

        [DataMember]
        public Rate Rate { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public Discount Discount { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public long? RoomBlockId { get; set; }

        [DataMember]
        public RoomBlock RoomBlock { get; set; }

        [DataMember]
        public GuestsLayout Layout { get; set; }

        [DataMember]
        public int RoomCount { get; set; }

        [DataMember]
        public string StayChargeUnit { get; set; }

        [DataMember]
        public decimal Price { get; set; }

        /// <summary>Tax included in the price, as the server works it out; not stored.</summary>
        [DataMember]
        [NotMapped]
        public decimal? PriceIncludedTaxAmount { get; set; }

        [DataMember]
        public long? PriceCurrencyId { get; set; }

        [DataMember]
        public Currency PriceCurrency { get; set; }

        [DataMember]
        public decimal RatePrice { get; set; }

        [DataMember]
        public long? RatePriceCurrencyId { get; set; }

        [DataMember]
        public Currency RatePriceCurrency { get; set; }

        [DataMember]
        public List<QuotaItemPackage> Packages { get; set; }

        [DataMember]
        public List<QuotaItemServiceItemVariant> ServiceItemVariants { get; set; }

        [DataMember]
        public List<OccupationMatrix> OccupationItems { get; set; }

        [DataMember]
        public DateRange Range { get; set; }

        [DataMember]
        public long? DailyRateId { get; set; }

        [DataMember]
        public long? KeepStayPriceReasonId { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>The shared bookings placed on this item.</summary>
        [DataMember]
        public List<SharedBooking> BoundSharedBookings { get; set; }

        /// <summary>
        /// A copy as a new item of the same quota (no Id), with its own range, layout and package
        /// lines; blocks, occupation and bound bookings are not copied.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field shallowly, so QuotaId, Quota, RoomType, Rate and
            // the other references still point at the originals until the lines below change them.
            var clone = (QuotaItem)MemberwiseClone();
            // A zero Id and a null RowVersion mark the copy as a new record rather than another
            // handle on the source row.
            clone.Id = 0;
            clone.RowVersion = null;
            clone.RoomBlockId = null;
            clone.RoomBlock = null;
            // Without these resets, the copy would share the very same list objects as the source,
            // so adding to one list would change the other.
            clone.OccupationItems = null;
            clone.BoundSharedBookings = null;
            // Range and Layout get their own instances, so editing the copy's dates or layout
            // leaves the source intact; a null stays null.
            clone.Range = Range?.Clone();
            clone.Layout = Layout?.Clone();
            // Fresh package rows point at the clone, keep PackageId, DayNo and Count, and leave
            // Id, QuotaItemId and Package at their defaults.
            clone.Packages = Packages?.Select(p => new QuotaItemPackage { QuotaItem = clone, PackageId = p.PackageId, DayNo = p.DayNo, Count = p.Count }).ToList();
            // Service item variant lines are rebuilt the same way, keeping ServiceItemVariantId
            // and Count; a null list stays null.
            clone.ServiceItemVariants = ServiceItemVariants?.Select(v => new QuotaItemServiceItemVariant { QuotaItem = clone, ServiceItemVariantId = v.ServiceItemVariantId, Count = v.Count }).ToList();
            return clone;
        }
    }
}
