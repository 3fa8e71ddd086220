/*
 * Models a hotel reservation of a property with its folio, profiles, guests, agents, key cards,
 * dates, and the timelines that split the stay into charged periods. Status holds a
 * ReservationStatus code; WorkflowStatus parses it and writes it back, and GetStatusChangeLog
 * supplies the status history. UpdateFlags stores per-timeline flags derived from the timelines,
 * dates, status and charge unit, so it needs calling again after any of those change.
 * GetCurrentTimeline reads the same live timelines by clock time. The permission methods name the
 * rights needed to create or modify a reservation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Workflow;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;
using Torvitro.HMS.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true), System.ComponentModel.DisplayName("Бронь")]
    public class Reservation : TaggedEntity, IHasFolio, IHasPermissions, IPropertySpecificEntity
    {
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public long PropertyId { get; set; }

        [DataMember]
        public Property Property { get; set; }

        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long? CompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public long? PayingCompanyProfileId { get; set; }

        [DataMember]
        public CompanyProfile PayingCompanyProfile { get; set; }

        [DataMember]
        public long? MainGuestId { get; set; }

        [DataMember]
        public ReservationGuest MainGuest { get; set; }

        [DataMember]
        public long? GuaranteeKindId { get; set; }

        [DataMember]
        public GuaranteeKind GuaranteeKind { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        [DataMember]
        public WaitList WaitList { get; set; }

        [DataMember]
        public long? DepositCurrencyId { get; set; }

        [DataMember]
        public Currency DepositCurrency { get; set; }

        [DataMember]
        public decimal? DepositAmount { get; set; }

        [DataMember]
        public DateTime? DepositDue { get; set; }

        [DataMember]
        public long? ChannelId { get; set; }

        [DataMember]
        public Channels.Channel Channel { get; set; }

        [DataMember]
        public long? SettledInRoomId { get; set; }

        [DataMember]
        public Room SettledInRoom { get; set; }

        [DataMember]
        public long? CancellationReasonId { get; set; }

        /// <summary>
        /// These are planned dates; UpdateFlags compares timeline bounds to them exactly, time of
        /// day included.
        /// </summary>
        [DataMember]
        public DateTime ArrivalDate { get; set; }

        [DataMember]
        public TimeSpan? ArrivalTime { get; set; }

        [DataMember]
        public DateTime DepartureDate { get; set; }

        [DataMember]
        public TimeSpan? DepartureTime { get; set; }

        [DataMember]
        public DateTime? ActualArrivalDate { get; set; }

        [DataMember]
        public DateTime? ActualDepartureDate { get; set; }

        [DataMember]
        public DateTime? FactArrivalDateTime { get; set; }

        [DataMember]
        public DateTime? FactDepartureDateTime { get; set; }

        /// <summary>Code of <see cref="Dictionaries.StayChargeUnit"/>.</summary>
        [DataMember]
        public string StayChargeUnit { get; set; }

        [DataMember]
        public string CrsAccount { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public bool Irrevocable { get; set; }

        [DataMember]
        public bool IsLate { get; set; }

        [DataMember]
        public bool IsSplitted { get; set; }

        [DataMember]
        public bool FromDesk { get; set; }

        [DataMember]
        public string LoyaltyCardNo { get; set; }

        [DataMember]
        public string PromoCode { get; set; }

        [DataMember]
        public Guid? ReferralId { get; set; }

        [DataMember]
        public List<ReservationTimeline> Timelines { get; set; }

        [DataMember]
        public List<ReservationGuest> ReservationGuests { get; set; }

        [DataMember]
        public List<ReservationAgent> ReservationAgents { get; set; }

        [DataMember]
        public List<ReservationKeyCard> KeyCards { get; set; }

        [DataMember]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        [DataMember]
        public List<ReservationStatusChangeLog> StatusChangeLog { get; set; }

        [DataMember]
        [NotMapped]
        public IDictionary<PermissionDto, PermissionEvaluationResult> Permissions { get; set; }

        /// <summary>
        /// Computed from <see cref="Status"/>; setting it writes the status code back.
        /// </summary>
        [IgnoreDataMember]
        [NotMapped]
        public IWorkflowStatus WorkflowStatus
        {
            // Each read parses Status again, so the result always reflects the current code.
            get => EntityEnum<ReservationStatus>.Parse(Status);
            // Assigning null clears Status.
            set => Status = value?.Code;
        }

        /// <summary>
        /// This explicit interface member exposes the required FolioId in the nullable form that
        /// IHasFolio expects.
        /// </summary>
        long? IHasFolio.FolioId => FolioId;

        public IEnumerable<IStatusLogEntry> GetStatusChangeLog()
        {
            // A null StatusChangeLog yields an empty sequence, so callers can enumerate it without
            // a null check.
            return (IEnumerable<IStatusLogEntry>)StatusChangeLog ?? new IStatusLogEntry[0];
        }

        /// <summary>
        /// The timeline that covers the current moment, or null when none does.
        /// </summary>
        public ReservationTimeline GetCurrentTimeline()
        {
            // Uses local time (DateTime.Now), not UTC.
            var now = DateTime.Now;
            // Deleted and range-less timelines are skipped, and a null Timelines gives null. The
            // range is start-inclusive and end-exclusive: at exactly 14:00, a timeline ending at
            // 14:00 does not match, but one starting then does.
            return Timelines?
                .Where(t => !t.IsDeleted && t.DateRange != null)
                .FirstOrDefault(t => t.DateRange.DateTimeFrom <= now && now < t.DateRange.DateTimeTo);
        }

        /// <summary>
        /// Recomputes the stored flags of the timelines: Date (the charged day), StayNight (1 when
        /// the timeline counts as a stay night), OrderInAll (bit 1 - first, bit 2 - last timeline of
        /// the stay) and OrderInRegular (the same bits among regular timelines, where a regular
        /// timeline right after an early check-in or right before a late check-out counts as
        /// first/last; 0 for other kinds).
        /// </summary>
        public void UpdateFlags()
        {
            if (Timelines == null)
                return;

            // The charge unit decides which day a timeline is dated by and whether non-regular
            // timelines count as nights.
            var byDay = StayChargeUnit == (string)Dictionaries.StayChargeUnit.Day;
            var byHour = StayChargeUnit == (string)Dictionaries.StayChargeUnit.Hour;
            // Cancelled, no-show and wait-listed reservations get StayNight 0 on every timeline.
            var rejected = Status == ReservationStatus.Cancel || Status == ReservationStatus.NoShow || Status == ReservationStatus.WaitList;
            // Deleted and range-less timelines are neither updated nor considered as neighbours in
            // the OrderInRegular checks.
            var timelines = Timelines.Where(t => !t.IsDeleted && t.DateRange != null).ToList();

            foreach (var t in timelines)
            {
                var from = t.DateRange.DateTimeFrom;
                var to = t.DateRange.DateTimeTo;

                // Under daily charging a timeline is dated by its end day, otherwise by its start:
                // 3 May 14:00 to 4 May 12:00 gets 4 May by day and 3 May under any other unit.
                t.Date = byDay ? to.Date : from.Date;

                var regular = t.StayType == StayDateRangeType.Original;
                // A timeline is a night if the reservation is not rejected and either it is
                // regular under non-hourly charging, or it crosses midnight while Status is not
                // Out or the timeline is processed. For example, under hourly charging a regular
                // timeline from 20:00 to 08:00 next day gives 1, while 10:00 to 14:00 gives 0.
                t.StayNight = !rejected
                              && ((!byHour && regular)
                                  || (from.Date != to.Date && (Status != ReservationStatus.Out || t.IsProcessed)))
                    ? 1
                    : 0;

                var orderInAll = 0;
                // Uses exact DateTime equality, so a timeline starting at 3 May 14:00 is first
                // only if ArrivalDate also holds 14:00. A single timeline matching both arrival
                // and departure gets 3.
                if (from == ArrivalDate)
                    orderInAll |= 1;
                if (to == DepartureDate)
                    orderInAll |= 2;
                t.OrderInAll = orderInAll;

                var orderInRegular = 0;
                if (regular)
                {
                    orderInRegular = orderInAll;
                    // A regular timeline that starts exactly where a live EarlyCheckIn timeline
                    // ends is counted as first among regular timelines, even though the stay
                    // itself starts earlier.
                    if (timelines.Any(o => o != t && o.StayType == StayDateRangeType.EarlyCheckIn && o.DateRange.DateTimeTo == from))
                        orderInRegular |= 1;
                    // Likewise, the last bit is added when a live Truncated timeline starts
                    // exactly where this one ends.
                    if (timelines.Any(o => o != t && o.StayType == StayDateRangeType.Truncated && o.DateRange.DateTimeFrom == to))
                        orderInRegular |= 2;
                }
                // Non-regular timelines get 0 here.
                t.OrderInRegular = orderInRegular;
            }
        }

        public Permission GetAddPermission()
        {
            return TorvitroPermission.Booking_CreateNew;
        }

        /// <summary>Reservations are not deleted, so there is no delete permission.</summary>
        public Permission GetDeletePermission()
        {
            return null;
        }

        public Permission GetModifyPermission()
        {
            return TorvitroPermission.Booking_Modify;
        }
    }
}
