/*
 * Holds the stay part of a booking as a data contract: guest layout, date range, room type and
 * room, rate, discount, packages, first-day price, payment share, and waitlist, reservation and
 * quota links. Value equality and hashing cover a fixed set of these fields. Clone builds a copy
 * with its own layout, date range and packages. Validate reports inverted dates, a missing rate
 * plan unless AllowNoRate is set, and a layout with no guests. PackagesEquals compares package
 * lists by id and count without regard to order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Booking.Services;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Newtonsoft.Json;
using Quirco.Common.Entities;
using Quirco.Common.Entities.DataAnnotations;
using Quirco.Common.Entities.Validation;
using Quirco.Common.Infrastructure.Serialization;
using Quirco.SimpleLocalizer;
namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    [KnownType(typeof(Fraction))]
    [DisplayName("StayInfo")]
    public class BookingStayInfo : ValidatableEntity<long>, IValidatableObject
    {
        [DataMember]
        public GuestsLayout Layout { get; set; } 

        [DataMember]
        public BookingDateRange BookingDateRange { get; set; }

        [DataMember]
        [FkRequired(ErrorMessage = "Specify room type")]
        public long RoomTypeId { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        [FkRequired(ErrorMessage = "Specify rate plan")]
        public long? RateId { get; set; }

        [DataMember]
        public long? DailyRateId { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        [JsonConverter(typeof(IgnoreArrayTypeConverter))]
        public BookingPackageModel[] Packages { get; set; }

        [DataMember]
        public decimal FirstDayStayPrice { get; set; }
        [DataMember]
        public long? FirstDayStayCurrencyId { get; set; }

        [DataMember]
        public Fraction PaymentShareFraction { get; set; }
        /// <summary>
        /// Decimal view of PaymentShareFraction. It has no [DataMember], so only the fraction
        /// itself is serialized. Setting null clears the fraction, and setting a value goes through
        /// Fraction's explicit conversion from decimal.
        /// </summary>
        public decimal? PaymentsShareCoefficient
        {
            get { return PaymentShareFraction?.ToDecimal(); }
            set { PaymentShareFraction = value.HasValue ? (Fraction)value.Value : null; }
        }

        [DataMember]
        public long? KeepStayPricingReasonId { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        [DataMember] 
        public long? ReservationId { get; set; }

        [DataMember]
        public bool AllowNoRate { get; set; }

        [ManagedRequirementField]
        [DisplayName("Quota")]
        [DataMember]
        public long? QuotaId { get; set; }

        [DataMember]
        public string ReservationStatus { get; set; }

        [DataMember]
        public long? QuotaCompanyId { get; set; }

        /// <summary>
        /// Id, DailyRateId and Packages are not compared here. Package lists are compared on their
        /// own by PackagesEquals.
        /// </summary>
        protected bool Equals(BookingStayInfo other)
        {
            return Equals(Layout, other.Layout) && Equals(BookingDateRange, other.BookingDateRange) && 
	            RoomTypeId == other.RoomTypeId && RoomId == other.RoomId && RateId == other.RateId && 
	            DiscountId == other.DiscountId && FirstDayStayPrice == other.FirstDayStayPrice &&
                FirstDayStayCurrencyId == other.FirstDayStayCurrencyId &&
	            PaymentShareFraction == other.PaymentShareFraction && KeepStayPricingReasonId == other.KeepStayPricingReasonId && 
	            WaitListId == other.WaitListId && ReservationId == other.ReservationId && QuotaCompanyId == other.QuotaCompanyId &&
                AllowNoRate ==  other.AllowNoRate && QuotaId == other.QuotaId && ReservationStatus == other.ReservationStatus;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type match, so an instance of a derived class never equals a
            // BookingStayInfo.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((BookingStayInfo)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow. Unchecked makes it wrap instead of throwing in a
            // checked build.
            unchecked
            {
                // Starts from the base entity hash, then folds in each field by multiplying by 397
                // and XOR-ing. Null references contribute 0, and a nullable long with no value
                // hashes to 0.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (Layout != null ? Layout.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BookingDateRange != null ? BookingDateRange.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ RoomTypeId.GetHashCode();
                hashCode = (hashCode * 397) ^ RoomId.GetHashCode();
                hashCode = (hashCode * 397) ^ RateId.GetHashCode();
                hashCode = (hashCode * 397) ^ DiscountId.GetHashCode();
                hashCode = (hashCode * 397) ^ FirstDayStayPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ FirstDayStayCurrencyId.GetHashCode();
                hashCode = (hashCode * 397) ^ (PaymentShareFraction != null ? PaymentShareFraction.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ KeepStayPricingReasonId.GetHashCode();
                hashCode = (hashCode * 397) ^ WaitListId.GetHashCode(); 
                hashCode = (hashCode * 397) ^ ReservationId.GetHashCode();
                hashCode = (hashCode * 397) ^ QuotaCompanyId.GetHashCode();
                hashCode = (hashCode * 397) ^ AllowNoRate.GetHashCode();
                hashCode = (hashCode * 397) ^ QuotaId.GetHashCode();
                hashCode = (hashCode * 397) ^ (ReservationStatus?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        public static bool operator ==(BookingStayInfo left, BookingStayInfo right)
        {
            // The static object.Equals returns true when both are null and false when only one is.
            // Otherwise it calls the virtual Equals above.
            return Equals(left, right);
        }

        public static bool operator !=(BookingStayInfo left, BookingStayInfo right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Layout.Clone() is called without a null check, so Layout must be non-null; the
        /// constructor sets it. PaymentShareFraction is assigned by reference, not cloned. A null
        /// Packages stays null, and otherwise each package is cloned into a new array.
        /// </summary>
        public BookingStayInfo Clone()
        {
            return new BookingStayInfo
                   {
						Id = Id,
                        Layout = Layout.Clone(),
                        BookingDateRange = (BookingDateRange)BookingDateRange?.Clone(),
                        RoomTypeId = RoomTypeId,
                        RoomId = RoomId,
                        RateId = RateId,
                        DiscountId = DiscountId,
                        DailyRateId = DailyRateId,
                        FirstDayStayPrice = FirstDayStayPrice,
                        FirstDayStayCurrencyId = FirstDayStayCurrencyId,
                        ReservationId = ReservationId,
                        Packages = Packages?.Select(p => p.Clone()).ToArray(),
                        PaymentShareFraction = PaymentShareFraction,
                        KeepStayPricingReasonId = KeepStayPricingReasonId,
                        WaitListId = WaitListId,
                        QuotaId = QuotaId,
                        QuotaCompanyId = QuotaCompanyId,
                        AllowNoRate = AllowNoRate,
                        ReservationStatus = ReservationStatus
                   };
        }
        /// <summary>
        /// Starts with an empty GuestsLayout so that Validate and Clone can call Layout members on
        /// a fresh instance.
        /// </summary>
        public BookingStayInfo()
        {
            Layout = new GuestsLayout();
        }

        /// <summary>
        /// Results are yielded lazily, and all three checks can report in one pass.
        /// BookingDateRange is dereferenced without a null check, so it must be set before
        /// validation.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // For example, arrival on the 10th and departure on the 8th gives To < From and yields
            // the error. Equal dates pass.
            if (BookingDateRange.DateTimeTo < BookingDateRange.DateTimeFrom)
                yield return new ValidationResult(string.Format(SimpleLocalizerMixin.Loc("Departure Date {0} may not be less than Arrival Date ({1})"), BookingDateRange.DateTimeTo, BookingDateRange.DateTimeFrom));

            // With AllowNoRate set, a missing RateId is accepted.
            if (!this.AllowNoRate)
            {
                if (!RateId.HasValue)
                    yield return new ValidationResult(SimpleLocalizerMixin.Loc("Choose a Rate Plan"), new[] {nameof(RateId)});
            }
            if (Layout.GetTotalGuestsCount() <= 0)
                yield return new ValidationResult(SimpleLocalizerMixin.Loc("Incorrect type of stay"), new[] { nameof(Layout) });
        }
        /// <summary>
        /// Treats null and empty lists as equal. Otherwise both lists need the same length, and
        /// every package on each side must have a match on the other side by PackageId and Count.
        /// For example, [A×2, B×1] equals [B×1, A×2].
        /// </summary>
        public bool PackagesEquals(BookingStayInfo newStayInfo)
        {
            // A non-empty current list cannot match a null or empty new list.
            if (Packages != null && Packages.Any())
            {
                if (newStayInfo.Packages == null || !newStayInfo.Packages.Any())
                    return false;
            }
            else
            {
                // The current list is null or empty, so the result is equal only when the new list
                // is also null or empty.
                return newStayInfo.Packages == null || !newStayInfo.Packages.Any();
            }
            // Both lists are non-empty here, and a length mismatch already rules out equality.
            if (Packages.Length != newStayInfo.Packages.Length)
                return false;
            if (!Packages.All(p1 => newStayInfo.Packages.Any(p2 => p2.PackageId == p1.PackageId && p2.Count == p1.Count)))
                return false;
            // The reverse check is needed because equal length plus one-way containment is not
            // enough. For example, this=[A×1, A×1] and new=[A×1, B×1] pass the check above, but B
            // is not found here.
            if (!newStayInfo.Packages.All(p1 => Packages.Any(p2 => p2.PackageId == p1.PackageId && p2.Count == p1.Count)))
                return false;
            return true;
        }

    }
}
