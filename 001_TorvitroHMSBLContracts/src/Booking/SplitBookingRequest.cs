/*
 * Describes how one booking is split into several accounts. Each item lists its guests, a share
 * coefficient as a fraction, a guest layout, a rate, and optional packages, discount and date
 * range. The request is a validatable entity with a long key. It carries flags to calculate share
 * coefficients automatically, to use the same folio and to skip validation.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Validation;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class SplitBookingRequest : ValidatableEntity<long>
    {
        [DataMember] public BookingModel Booking { get; set; }

        [DataMember] public bool AutoCalcShareCoefficient { get; set; }

        [DataMember] public SplitBookingRequestAccountItem[] Items { get; set; }

        [DataMember] public bool UseSameFolio { get; set; }

        [DataMember]  public bool SkipValidation { get; set; }

    }

    [DataContract]
    public class SplitBookingRequestAccountItem
    {
        /// <summary>
        /// Leaves every member at its default, with RateId at zero.
        /// </summary>
        public SplitBookingRequestAccountItem()
        {
        }

        /// <summary>
        /// Packages defaults to null. DiscountId and DateRange have no constructor parameter and
        /// stay null until assigned.
        /// </summary>
        public SplitBookingRequestAccountItem(
            ReservationGuest[] guests, Fraction shareCoefficient, GuestsLayout layout, long rateId, Booking.Services.BookingPackageModel[] packages = null)
        {
            Guests = guests;
            ShareCoefficient = shareCoefficient;
            Layout = layout;
            RateId = rateId;
            Packages = packages;
        }

        [DataMember]
        public ReservationGuest[] Guests { get; set; }

        [DataMember]
        public Fraction ShareCoefficient { get; set; }

        [DataMember]
        public GuestsLayout Layout { get; set; }

        [DataMember]
        public long RateId { get; set; }

        [DataMember]
        public Booking.Services.BookingPackageModel[] Packages { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }
    }
}
