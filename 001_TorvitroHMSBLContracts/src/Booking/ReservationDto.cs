/*
 * Carries one reservation's data across a data-contract boundary: identifiers, guest contact
 * fields, planned and actual dates, money totals, guarantee and deposit values, tags and workflow
 * transitions. Most members are plain serialized properties. The few with logic derive stay length
 * from the dates and the StayChargeUnit code, keep ReservationName whitespace-normalized,
 * translate the Status string to and from a workflow status object, and make shallow copies.
 * StayChargeUnit starts as the Night code, so both stay-length properties count nights unless a
 * caller or a deserialized payload sets another unit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Entities.DataAnnotations;
using Quirco.Common.Entities.Validation;
using Quirco.Common.Workflow;
using StayChargeUnitKind = Torvitro.HMS.Entities.Dictionaries.StayChargeUnit;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    /// <summary>
    /// Members marked DataMember travel with the contract. Members without it are left out of
    /// data-contract serialization and exist only on the side that builds or reads the object;
    /// these include IsVirtualGuest, the two stay-length properties, QuotaId, SkipValidation and
    /// the explicitly ignored WorkflowStatus.
    /// </summary>
    [DataContract]
    [WrapsEntityOfType(typeof(Reservation))]
    public class ReservationDto : IHasTagsEntity, ICloneable, IBookingModel, IWorkflowObject, ICancelableEntity, IManagedValidation
    {
        /// <summary>
        /// Backing field for ReservationName; it holds the value after the setter's whitespace
        /// clean-up, not the raw input.
        /// </summary>
        private string _reservationName;

        public ReservationDto()
        {
            // Night is the default unit. Its code string comes from converting the enum through
            // EntityEnum, the same conversion every unit comparison in this class uses, so the
            // stored value and the comparisons stay in step. DataContractSerializer does not run
            // constructors, so a deserialized object gets its unit only from the payload.
            StayChargeUnit = (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Night;
        }

        [DataMember]
        public decimal? TotalRevenueAmount { get; set; }
        [DataMember]
        public decimal? TotalRevenueCurrencyAmount { get; set; }
        [DataMember]
        public decimal? TotalIncludedTaxAmount { get; set; }
        [DataMember]
        public decimal? TotalAddedTaxAmount { get; set; }
        [DataMember]
        public long? StayCurrencyId { get; set; }
        [DataMember]
        public decimal? StayAmount { get; set; }
        [DataMember]
        public decimal? EarlyInLocalCurrencyAmount { get; set; }
        [DataMember]
        public decimal? LateOutLocalCurrencyAmount { get; set; }
        [DataMember]
        public decimal? GuestPayedLocalCurrencyAmount { get; set; }

        [DataMember]
        public long? MainGuestId { get; set; }

        [DataMember]
        public long? MainGuestProfileId { get; set; }

        [DataMember]
        public long? SettledInRoomId { get; set; }

        [DataMember]
        public SharedBooking SharedBooking { get; set; }

        [DataMember]
        public Quota Quota { get; set; }

        [DataMember]
        public bool IsSplitted { get; set; }

        [DataMember]
        public long? CancellationReasonId { get; set; }

        /// <summary>
        /// Количество незавершенных задач по брони
        /// </summary>
        [DataMember]
        public int? ActiveTasksCount { get; set; }

        /// <summary>
        /// Это вирутуальный гость (например, формула "Групповые бронирования"
        /// </summary>
        public bool IsVirtualGuest { get; set; }

        [DataMember]
        public bool IsLate { get; set; }

        [DataMember]
        public string CompanyProfileName { get; set; }
        [DataMember]
        public string PayingCompanyGenericNo { get; set; }
        [DataMember]
        public string PayingCompanyProfileName { get; set; }
        [DataMember]
        public long? MarketSegmentId { get; set; }
        [DataMember]
        public long? TrackCodeId { get; set; }
        [DataMember]
        public long? OpenCodeId { get; set; }
        [DataMember]
        public long? GeoCodeId { get; set; }
        [DataMember]
        public long? BookingSourceId { get; set; }

        [DataMember]
        public string SerializedTags { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public long ReservationId { get; set; }

        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public Guid Guid { get; set; }
        
        [DataMember]
        public Guid? ReferralId { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string ReservationName
        {
            get { return _reservationName; }
            // Null and empty values are stored as given. Any other value has each non-overlapping
            // pair of spaces replaced by one space, then leading and trailing whitespace trimmed.
            // Example: "  North  Wing " becomes " North Wing " and then "North Wing". A run of
            // three spaces only shrinks to two, because Replace makes a single pass.
            set
            {
                _reservationName = value;

                if (!string.IsNullOrEmpty(_reservationName))
                {
                    _reservationName = _reservationName.Replace("  ", " ").Trim();
                }
            }
        }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public long? CreatedUserId { get; set; }

        [DataMember]
        public long? ModifiedUserId { get; set; }

        [DataMember]
        public string MainGuestGender { get; set; }

        [DataMember]
        public string MainGuestPhone { get; set; }

        [DataMember]
        public string MainGuestEmail { get; set; }

        [DataMember]
        public string MainGuestLastName { get; set; }

        [DataMember]
        public DateTime? ActualArrivalDate { get; set; }

        [DataMember]
        public DateTime ArrivalDate { get; set; }

        [DataMember]
        public TimeSpan? ArrivalTime { get; set; }

        [DataMember]
        public DateTime DepartureDate { get; set; }

        [DataMember]
        public DateTime? ActualDepartureDate { get; set; }

        [DataMember]
        public DateTime? FactArrivalDateTime { get; set; }

        [DataMember]
        public DateTime? FactDepartureDateTime { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        [DataMember]
        public TimeSpan? DepartureTime { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public long RoomTypeId { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public string RoomTypeCode { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public long? RateId { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public string RateCode { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public long[] PackageIds { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public long? RoomId { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public string RoomNo { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public long? CurrentRoomId { get; set; }

        /// <summary>
        /// Not Persistent
        /// </summary>
        [DataMember]
        public string CurrentRoomNo { get; set; }

        [DataMember]
        public GuestsLayout Layout { get; set; }

        [DataMember]
        public bool IsGuaranteed { get; set; }

        [DataMember]
        public long? GuaranteeKindId { get; set; }

        [DataMember]
        public decimal? DepositAmount { get; set; }

        [DataMember]
        public DateTime? DepositDueDate { get; set; }

        /// <summary>
        /// Holds a unit code string. StayDurationFact and StayDuration compare it against the
        /// Night, Day and Hour codes and treat any other value, including null, as unrecognized.
        /// </summary>
        [DataMember]
        public string StayChargeUnit { get; set; }

        /// <summary>
        /// Возвращает фактическую продолжительность проживания. Если фактические даты не заполнены, используются плановые.
        /// Для неизвестной единицы тарификации возвращается null.
        /// </summary>
        public int? StayDurationFact
        {
            // Actual dates take priority over planned ones, each end independently, so a stay with
            // only an actual arrival mixes that arrival with the planned departure. Example with
            // arrival on the 10th at 14:00 and departure on the 12th at 12:00: Night gives 2, Day
            // gives 3, Hour gives 46.
            get
            {
                var departureDate = ActualDepartureDate ?? DepartureDate;
                var arrivalDate = ActualArrivalDate ?? ArrivalDate;
                if (StayChargeUnit == (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Night)
                {
                    // Both dates are cut to midnight first, so times of day do not affect the
                    // night count.
                    return (int)(departureDate.Date - arrivalDate.Date).TotalDays;
                }

                if (StayChargeUnit == (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Day)
                {
                    // Day counting includes both ends, so a same-day stay yields 1 here, while
                    // Night yields 0.
                    return (int)(departureDate.Date - arrivalDate.Date).TotalDays + 1;
                }

                if (StayChargeUnit == (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Hour)
                {
                    // Uses full date-times, and the cast truncates toward zero, so 46 hours 54
                    // minutes counts as 46.
                    return (int)(departureDate - arrivalDate).TotalHours;
                }

                // An unrecognized unit returns null rather than a count.
                return null;
            }
        }

        /// <summary>
        /// Same calculation as StayDurationFact, but only from the planned ArrivalDate and
        /// DepartureDate; actual dates are ignored.
        /// </summary>
        public int StayDuration
        {
            get
            {
                if (StayChargeUnit == (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Night)
                {
                    return (int)(DepartureDate.Date - ArrivalDate.Date).TotalDays;
                }

                if (StayChargeUnit == (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Day)
                {
                    return (int)(DepartureDate.Date - ArrivalDate.Date).TotalDays + 1;
                }

                if (StayChargeUnit == (string)(EntityEnum<StayChargeUnitKind>)StayChargeUnitKind.Hour)
                {
                    return (int)(DepartureDate - ArrivalDate).TotalHours;
                }

                // An unrecognized unit yields -1 instead of null because this property is
                // non-nullable; a -1 here means the unit was not matched.
                return -1;
            }
        }

        [DataMember]
        public decimal LocalCurrencyBalance { get; set; }
        [DataMember]
        public decimal LocalCurrencyPaymentsAmount { get; set; }
        [DataMember]
        public decimal LocalCurrencyStayAmount { get; set; }
        [DataMember]
        public decimal LocalCurrencyBalanceForecast { get; set; }
        [DataMember]
        public long? TaxSchemaId { get; set; }
        [DataMember]
        public bool IsNew { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public List<ReservationGuest> Guests { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public DateTime ModifiedDate { get; set; }
        [DataMember]
        public string CrsAccount { get; set; }
        [DataMember]
        public long? ChannelId { get; set; }
        
        [DataMember]
        public long FolioId { get; set; }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. Value-type and string properties are
            // duplicated, but reference-type members are shared with the original, so changes made
            // through the clone also appear in the source. Examples are the Guests and KeyCards
            // lists and the PackageIds and PossibleStates arrays.
            return MemberwiseClone();
        }

        /// <summary>
        /// Status remains the serialized form. This property is excluded from both data-contract
        /// serialization and mapping, and only converts on access.
        /// </summary>
        [IgnoreDataMember]
        [NotMapped]
        public IWorkflowStatus WorkflowStatus
        {
            // Parses the current Status code on every read, so a change to Status shows up here at
            // once.
            get => EntityEnum<ReservationStatus>.Parse(Status);
            // Writes back only the status code. A null value throws NullReferenceException,
            // because value.Code is dereferenced.
            set => Status = value.Code;
        }

        [DataMember]
        public TransitionDescriptor<ReservationStatus>[] PossibleStates { get; set; }

        [DataMember]
        public long? DiscountId { get; set; }

        [DataMember]
        public bool FromDesk { get; set; }

        /// <summary>
        /// Derived from Quota on each read, and null when no Quota is set. It is not a DataMember,
        /// so on the receiving side it comes from the serialized Quota.
        /// </summary>
        public long? QuotaId => Quota?.Id;

        [DataMember]
        public bool Irrevocable { get; set; }

        [DataMember]
        public bool HasChanges { get; set; }

        [DataMember]
        public float Score { get; set; }

        /// <summary>
        /// Reports false to IManagedValidation unconditionally.
        /// </summary>
        public bool SkipValidation => false;

        [DataMember]
        public string MainGuestTitle { get; set; }
        [DataMember]
        public DateTime? BirthDate { get; set; }

        [DataMember]
        public string OnlinePaymentHyperlink { get; set; }

        [DataMember]
        public List<ReservationKeyCard> KeyCards { get; set; }

        [DataMember]
        public int? GuestCompletedVisitsCount { get; set; }

        [DataMember]
        public DocumentData MainGuestDocumentData { get; set; }
    }
}
