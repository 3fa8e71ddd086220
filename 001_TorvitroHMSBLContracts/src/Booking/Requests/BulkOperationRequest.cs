/*
 * Request and response contracts for booking operations: bulk operations over many reservations,
 * stay-info and price changes, and creating, joining and moving bookings. ChangeStayInfoRequest
 * compares old and new stay info to build a StayInfoUpdateRequest of change flags. It and
 * ChangeStayPriceRequest check their own consistency through IValidatableObject.
 * BulkOperationRequest embeds a ChangeRateRoomTypeRequest and a ChangeStayPriceRequest, and its
 * constructor pre-fills the price request and marketing data so they are non-null after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Validation;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.SimpleLocalizer;
using System.ComponentModel.DataAnnotations;

namespace Torvitro.HMS.BL.Contracts.Booking.Requests
{
    [DataContract]
    public class BulkOperationRequest : IHasTagsEntity
    {
        [DataMember]
        public string SourceWorkstationName { get; set; }

        [DataMember]
        public List<ReservationDto> Reservations { get; set; }

        [DataMember]
        public NotificationContainer Container { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string SerializedTags { get; set; }

        [DataMember]
        public string SerializedTagsToDelete { get; set; }

        [DataMember]
        public MarketingData MarketingData { get; set; }

        [DataMember]
        public ChangeRateRoomTypeRequest RateRequest { get; set; }

        [DataMember]
        public DateTime? NewArrivalDate { get; set; }

        [DataMember]
        public DateTime? NewDepartureDate { get; set; }

        [DataMember]
        public bool UpdatePrice { get; set; }

        [DataMember]
        public ChangeStayPriceRequest PriceUpdateRequest { get; set; }

        [DataMember]
        public bool RecalculatePrice { get; set; }

        [DataMember]
        public string TransitionId { get; set; }

        [DataMember]
        public long? CreateInvoiceTypeId { get; set; }

        [DataMember]
        public InvoiceBlank StartingInvoiceBlank { get; set; }

        [DataMember]
        public bool InvoiceSkipIfExists { get; set; }

        [DataMember]
        public bool SplitReservations { get; set; }

        [DataMember]
        public long? CancellationReasonId { get; set; }

        [DataMember]
        public bool DetachFromGroup { get; set; }

        /// <summary>
        /// Defaults set here apply only when the constructor runs. DataContractSerializer creates
        /// objects without calling constructors, so a deserialized request may still carry null
        /// MarketingData or PriceUpdateRequest, and false for InvoiceSkipIfExists, when those
        /// members are absent from the data.
        /// </summary>
        public BulkOperationRequest()
        {
            MarketingData = new MarketingData();
            // NewPrice 0 satisfies the price-presence rule in ChangeStayPriceRequest.Validate.
            // ReasonId is still null, though, so validating this default object yields the reason
            // error unless DropOverridenPrice is set.
            PriceUpdateRequest = new ChangeStayPriceRequest { NewPrice = 0 };
            InvoiceSkipIfExists = true;
        }

    }

    [DataContract]
    public class ChangeRateRoomTypeRequest
    {
        [DataMember]
        public long? NewRateId { get; set; }
        [DataMember]
        public long? NewRoomTypeId { get; set; }
        [DataMember]
        public DateTime? ApplyFrom { get; set; }
        [DataMember]
        public DateTime? ApplyTo { get; set; }
        [DataMember]
        public long? DontRecalcPriceReasonId { get; set; }
        /// <summary>
        /// Package ids to attach and detach; either list may be null.
        /// </summary>
        [DataMember]
        public List<long> AddPackages { get; set; }
        [DataMember]
        public List<long> RemovePackages { get; set; }
    }

    [DataContract]
    public class BulkOperationResponse
    {
        [DataMember]
        public int TotalCount { get; set; }

        /// <summary>
        /// Left null by the constructor until a caller fills it.
        /// </summary>
        [DataMember]
        public long[] ErrorBookingIds { get; set; }

        public BulkOperationResponse(int totalCount)
        {
            TotalCount = totalCount;
        }
    }

    /// <summary>
    /// Setters are private, so the values a constructor fixes can change afterwards only through
    /// serialization.
    /// </summary>
    [DataContract]
    public class ChangeStayInfoRequest : ValidatableEntity<long>, IValidatableObject
    {
        [DataMember]
        public BookingModel Booking { get; private set; }

        [DataMember]
        public BookingStayInfo OldStayInfo { get; private set; }

        [DataMember]
        public BookingStayInfo NewStayInfo { get; private set; }

        [DataMember]
        public OpenDateRange ApplyDateRange { get; private set; }

        [DataMember]
        public bool ApplyToAllReservations { get; private set; }

        /// <summary>
        /// The overloads without oldStayInfo read booking.StayInfo at construction, so booking must
        /// be non-null there. The overloads without applyDateRange pass null and apply the change
        /// to all reservations.
        /// </summary>
        public ChangeStayInfoRequest(BookingModel booking, BookingStayInfo newStayInfo) 
            : this(booking, booking.StayInfo, newStayInfo, null, true)
        {
        }

        public ChangeStayInfoRequest(BookingModel booking, BookingStayInfo oldStayInfo, BookingStayInfo newStayInfo)
            : this(booking, oldStayInfo, newStayInfo, null, true)
        {
        }

        public ChangeStayInfoRequest(BookingModel booking, BookingStayInfo newStayInfo, OpenDateRange applyDateRange, bool applyToAllReservations)
            : this(booking, booking.StayInfo, newStayInfo, applyDateRange, applyToAllReservations)
        {
        }

        public ChangeStayInfoRequest(BookingModel booking, BookingStayInfo oldStayInfo, BookingStayInfo newStayInfo, OpenDateRange applyDateRange, bool applyToAllReservations)
        {
            Booking = booking;
            OldStayInfo = oldStayInfo;
            NewStayInfo = newStayInfo;
            ApplyDateRange = applyDateRange;
            ApplyToAllReservations = applyToAllReservations;
        }

        public StayInfoUpdateRequest BuildUpdateRequest()
        {
            var result = new StayInfoUpdateRequest()
            {
                ApplyToAllReservations = ApplyToAllReservations,
                ApplyDateRange = ApplyDateRange
            };

            // Falls back to the booking's current stay info when no old value was stored, for
            // example after a deserializer left OldStayInfo null.
            var oldStayInfo = OldStayInfo ?? Booking.StayInfo;
            var newStayInfo = NewStayInfo;

            // object.Equals is used, so null on either side compares without throwing and value
            // types compare by value after boxing.
            result.ChangeLayout = !Equals(oldStayInfo.Layout, newStayInfo.Layout);
            result.ChangeRate = !Equals(oldStayInfo.RateId, newStayInfo.RateId);
            result.ChangeDiscount = !Equals(oldStayInfo.DiscountId, newStayInfo.DiscountId);
            result.ChangeDateIn = !Equals(oldStayInfo.BookingDateRange.DateTimeFrom, newStayInfo.BookingDateRange.DateTimeFrom);
            result.ChangeDateOut = !Equals(oldStayInfo.BookingDateRange.DateTimeTo, newStayInfo.BookingDateRange.DateTimeTo);
            result.ChangeRoomType = !Equals(oldStayInfo.RoomTypeId, newStayInfo.RoomTypeId);
            // A room type change forces ChangeRoom even when RoomId is the same: RoomId 12 kept
            // while RoomTypeId moves from 3 to 4 gives true.
            result.ChangeRoom = result.ChangeRoomType || !Equals(oldStayInfo.RoomId, newStayInfo.RoomId);
            result.ChangePackages = !oldStayInfo.PackagesEquals(newStayInfo);
            // True when layout, rate, discount, room type or packages differ; a change of dates or
            // of room alone leaves it false.
            result.ChangeManualPricingReasonId = result.ChangeLayout || result.ChangeRate || result.ChangeDiscount || !Equals(oldStayInfo.RoomTypeId, newStayInfo.RoomTypeId) || result.ChangePackages;
            // Copied from the new stay info whether or not ChangeManualPricingReasonId is set.
            result.ManualPricingReasonId = NewStayInfo.KeepStayPricingReasonId;

            return result;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Either bound of a limiting range is enough to forbid date changes. For instance,
            // ApplyDateRange.DateTimeFrom set with a differing departure yields one error against
            // ApplyDateRange.
            if (ApplyDateRange?.DateTimeFrom != null || ApplyDateRange?.DateTimeTo != null)
            {
                if (OldStayInfo.BookingDateRange.DateTimeFrom != NewStayInfo.BookingDateRange.DateTimeFrom
                    || OldStayInfo.BookingDateRange.DateTimeTo != NewStayInfo.BookingDateRange.DateTimeTo)
                {
                    yield return new ValidationResult("Can't change arrival/departure date when there are limit on dates".Loc(), new[] { "ApplyDateRange" });
                }
            }
        }
    }

    [DataContract]
    public class ChangeStayPriceRequest : ValidatableEntity<long>, IValidatableObject
    {
        [DataMember]
        public BookingModel Booking { get; set; }

        [DataMember]
        public bool DropOverridenPrice { get; set; }

        [DataMember]
        public long? ReasonId { get; set; }

        [DataMember]
        public decimal? NewPrice { get; set; }

        [DataMember]
        public decimal? NewTotalPrice { get; set; }

        [DataMember]
        public long? NewPriceCurrencyId { get; set; }

        [DataMember]
        public OpenDateRange ApplyDateRange { get; set; }

        /// <summary>
        /// Initializers target all three parts of the stay by default, but only when the
        /// constructor path runs.
        /// </summary>
        [DataMember]
        public bool ApplyToEarlyIn { get; set; } = true;

        [DataMember]
        public bool ApplyToRegularStay { get; set; } = true;

        [DataMember]
        public bool ApplyToLateOut { get; set; } = true;

        public ChangeStayPriceRequest()
        {
            ApplyDateRange = new OpenDateRange();
        }

        /// <summary>
        /// Iterator: checks run lazily as the caller enumerates, and each failing rule yields its
        /// own result, so several errors can come back together.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Dropping an overridden price needs no reason or price. Otherwise ReasonId must be
            // set along with exactly one of NewPrice and NewTotalPrice. For example, NewPrice
            // 1500, NewTotalPrice null and ReasonId null gives only the reason error.
            if (!DropOverridenPrice)
            {
                if (ReasonId == null)
                {
                    yield return new ValidationResult("Choose a reason for rate change".Loc(), new[] { "ReasonId" });
                }

                if (NewTotalPrice == null && NewPrice == null)
                {
                    yield return new ValidationResult("Daily price or total price should be specified".Loc(), new[] { "NewPrice", "NewTotalPrice" });
                }

                if (NewTotalPrice != null && NewPrice != null)
                {
                    yield return new ValidationResult("Daily and total price shouldn't be specified at once".Loc(), new[] { "NewPrice", "NewTotalPrice" });
                }
            }

            // Checked only when both bounds are set, and equal bounds are rejected too because the
            // test is >=. ApplyDateRange is created by the constructor, so it is non-null unless
            // replaced.
            if (ApplyDateRange.DateTimeFrom != null && ApplyDateRange.DateTimeTo != null)
            {
                if (ApplyDateRange.DateTimeFrom >= ApplyDateRange.DateTimeTo)
                {
                    yield return new ValidationResult(@"Некорректные даты применения изменений", new[] { "ApplyDateRange.DateTimeFrom", "ApplyDateRange.DateTimeTo" });
                }
            }
        }
    }

    [DataContract]
    public class CreateBookingRequest
    {
        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public long? RoomTypeId { get; set; }

        [DataMember]
        public long? RoomId { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }

        [DataMember]
        public string StayChargeUnit { get; set; }

        [DataMember]
        public bool FromDesk { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        /// <summary>
        /// Leaves every member at its default, for serializers and object initializers.
        /// </summary>
        public CreateBookingRequest()
        {
        }

        /// <summary>
        /// roomId comes before roomTypeId here, the reverse of the property order, so positional
        /// callers must pass them in this order.
        /// </summary>
        public CreateBookingRequest(long propertyId, long? roomId, long? roomTypeId, DateRange dateRange, string stayChargeUnit = null, bool fromDesk = false, long? waitListId = null)
        {
            PropertyId = propertyId;
            RoomTypeId = roomTypeId;
            RoomId = roomId;
            DateRange = dateRange;
            StayChargeUnit = stayChargeUnit;
            FromDesk = fromDesk;
            WaitListId = waitListId;
        }
    }

    [DataContract]
    public class JoinBookingRequest
    {
        [DataMember]
        public BookingModel TargetBooking { get; set; }

        [DataMember]
        public List<BookingModel> JoinBookings { get; set; }

        [DataMember]
        public List<ReservationDto> JoinBookingReservationDtos { get; set; }

        [DataMember]
        public bool PutOnExtraBed { get; set; }

        /// <summary>
        /// Each constructor fills one of JoinBookings or JoinBookingReservationDtos and leaves the
        /// other null.
        /// </summary>
        public JoinBookingRequest(BookingModel targetBooking, List<BookingModel> joinBookings)
        {
            TargetBooking = targetBooking;
            JoinBookings = joinBookings;
        }

        public JoinBookingRequest(BookingModel targetBooking, List<ReservationDto> joinBookingReservationDtos, bool putOnExtraBed = false)
        {
            TargetBooking = targetBooking;
            JoinBookingReservationDtos = joinBookingReservationDtos;
            PutOnExtraBed = putOnExtraBed;
        }

        //need for WCF-proxy object creation
        public JoinBookingRequest()
        {
        }
    }

    /// <summary>
    /// Unlike the other types here, it carries no DataContract or DataMember attributes.
    /// </summary>
    public class MoveBookingRequest
    {
        public long ReservationId { get; set; }

        public DateRange NewDateRange { get; set; }

        public long? NewRoomId { get; set; }
    }
}
