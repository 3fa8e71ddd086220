/*
 * Holds one hotel booking as an editable, serializable model built around a single Reservation
 * entity, plus the stay details in StayInfo and the list of split reservations that share the
 * booking. Most properties read or write straight through to Reservation, StayInfo or
 * SharedBooking, so those objects must be set before the properties are used. Methods that total,
 * flag or snapshot across the booking walk SplitReservations and, through each one's timelines,
 * the shared timelines and shared bookings. Validation, currency-date selection, guarantee
 * deadlines and availability snapshots are worked out from that graph rather than stored.
 */
namespace Torvitro.HMS.BL.Contracts.Booking
{
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;
    using Torvitro.HMS.Entities.Security;
    using Torvitro.HMS.Entities.Shared;
    using Torvitro.HMS.HiLevelLog;
    using Quirco.Common.Workflow;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quirco.Common.Entities;    
    using Quirco.Common.Entities.DataAnnotations;
    using Quirco.Common.Entities.Security;
    using System.Text;    
    using Quirco.Common.EF;
    using Quirco.Common.Entities.Validation;
    using Quirco.SimpleLocalizer;
    using Quirco.Common.Entities.Permissions;
    using Torvitro.HMS.Entities.Dictionaries.Interfaces;
    using Torvitro.HMS.BL.Contracts.Booking.Availability;
    using Torvitro.HMS.BL.Contracts.Channels;

    /// <summary>
    /// The KnownType attributes let the data contract serializer accept these types wherever they
    /// turn up behind a more general declared type within the model.
    /// </summary>
    [DataContract, KnownType(typeof(GuestsLayout)), KnownType(typeof(PermissionEvaluationResult)), KnownType (typeof (GuestCheckoutPostingMode))]
    [DisplayName("Booking"), WrapsEntityOfType(typeof(Reservation))]
    [ManagedRequirementFieldCondition(FieldConditionDirectBill, "При безналичной гарантии")]
    [ManagedRequirementFieldCondition(FieldConditionInHouse, "При поселении")]
    public class BookingModel : ValidatableEntity<long>, IBookingModel, ISkipAutoTransferCreation, IHasCustomFieldValues, IHasFolio
    {
        /// <summary>
        /// The two condition keys are the ones named in this class's
        /// ManagedRequirementFieldCondition attributes, so the attribute text and these constants
        /// stay tied together.
        /// </summary>
        public const string FieldConditionDirectBill = "DirectBill";
        public const string FieldConditionInHouse = "InHouse";

        /// <summary>
        /// Each new instance gets a fresh Guid, so two models built separately never share a
        /// SessionId unless one is assigned.
        /// </summary>
        [DataMember, SkipWhileDifferenceAnalysis]
        public Guid SessionId { get; set; } = Guid.NewGuid();

        [DataMember]
        public List<HiLevelLogEntry> HiLevelLogEntries { get; set; } = new List<HiLevelLogEntry>();

        /// <summary>
        /// StayInfo and SplitReservations start non-null, so the aggregate methods below work on an
        /// empty list instead of failing. Reservation is not created here and must be assigned
        /// before most members are read.
        /// </summary>
        public BookingModel()
        {
            StayInfo = new BookingStayInfo();
            SplitReservations = new List<BookingModel>();
        }

        [DataMember(), SkipWhileDifferenceAnalysis]
        public SharedBooking SharedBooking { get; set; }

        [DataMember]
        public BookingStayInfo StayInfo { get; set; }

        [DataMember]
        public BookingStayInfo PreviousStayInfo { get; set; }

        [DataMember, SkipWhileDifferenceAnalysis]
        public string GuestFullName { get; set; }


        [DataMember]
        public string GuestPhone { get; set; }

        [DataMember]
        public bool ReceiveSmsNotification { get; set; }

        [DataMember, ManagedRequirementField, LocalizedDisplayName("Guest profile")]
        public long? GuestProfileId { get; set; }

        [DataMember, LocalizedDisplayName("Guest profile")]
        public GuestProfile GuestProfile { get; set; }

        [DataMember, ManagedRequirementField]
        public Reservation Reservation { get; set; }

        //этот список для клиентской части.
        [DataMember]
        public List<BookingModel> SplitReservations { get; set; }

        [DataMember]
        public long? SettleToRoomId { get; set; }

        [DataMember]
        public CompanyProfile CompanyProfile { get; set; }

        [DataMember]
        public CompanyProfile PayingCompanyProfile { get; set; }

        /// <summary>
        /// Read and written through Reservation.Folio. The setter does nothing when there is no
        /// reservation or folio, and a null value is stored as 0 through GetValueOrDefault.
        /// </summary>
        [DataMember]
        public long? TaxSchemaId
        {
            get { return Reservation?.Folio?.TaxSchemaId; }
            set
            {
                if (Reservation != null && Reservation.Folio != null)
                    Reservation.Folio.TaxSchemaId = value.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Здесь хранится тип номера, относительно которого считаются услуги по интервалу проживания.
        /// Например, номер переехал посреди проживания и изменилась цена за услуги по умолчанию. 
        /// Чтобы считать по старой цене - необходимо хранить тип номера здесь и передавать его в расчете услуг через поле RoomTypeId
        /// </summary>
        [DataMember]
        public long? CurrentRoomTypeId { get; set; }

        [DataMember]
        public string OnlinePaymentHyperlink { get; set; }


        [DataMember, SkipWhileDifferenceAnalysis]
        public GuestCheckoutPostingMode? CheckoutPostingMode { get; set; }

        [DataMember, SkipWhileDifferenceAnalysis]
        public TransitionDescriptor<ReservationStatus>[] PossibleStates { get; set; }

        /// <summary>
        /// Collects transactions from every pocket of the folio, skipping pockets whose
        /// Transactions list is null and keeping only non-deleted transactions in Scheduled status.
        /// Throws if Reservation or its Folio is null.
        /// </summary>
        public IEnumerable<Transaction> AllActiveScheduledTransactions
        {
            get
            {
                return Reservation.Folio.Pockets.Where(p => p.Transactions != null)
                    .SelectMany(p => p.Transactions)
                    .Where(t => !t.IsDeleted && t.Status == TransactionStatus.Scheduled);
            }
        }

        /// <summary>
        /// Returns 0 when no SharedBooking is attached, which the diagnostic output below relies on
        /// for new bookings.
        /// </summary>
        public long SharedBookingId
        {
            get { return SharedBooking?.Id ?? 0L; }
        }

        [DataMember, Newtonsoft.Json.JsonIgnore]
        public List<SharedBooking> SharedBookingsForSave { get; set; }

        /// <summary>
        /// Эта переменная не задана запросом из GUI, кладется клиентом в БЛ
        /// </summary>
        [DataMember, SkipWhileDifferenceAnalysis]
        public long PropertyId { get; set; }

        /// <summary>
        /// These pass-through properties dereference Reservation or StayInfo with no null check, so
        /// reading them before Reservation is set throws.
        /// </summary>
        public long ReservationId { get { return Reservation.Id; } }
        [SkipWhileDifferenceAnalysis]
        public DateTime ArrivalDate { get { return Reservation.ArrivalDate; } }
        public DateTime? ActualArrivalDate { get { return Reservation.ActualArrivalDate; } }
        public DateTime DepartureDate { get { return Reservation.DepartureDate; } }
        public DateTime? ActualDepartureDate { get { return Reservation.ActualDepartureDate; } }
        /// <summary>
        /// Фактическая Дата/время заезда 
        /// </summary>
        public DateTime? FactArrivalDateTime { get { return Reservation.FactArrivalDateTime; } }
        public DateTime? FactDepartureDateTime { get { return Reservation.FactDepartureDateTime; } }
        public long? WaitListId { get { return Reservation.WaitListId; } set { Reservation.WaitListId = value; } }
        [DataMember]
        public string Status { get { return Reservation.Status; } set { Reservation.Status = value; } }
        public string StayChargeUnit { get { return StayInfo.BookingDateRange.StayChargeUnit; } }
        public long RoomTypeId { get { return StayInfo.RoomTypeId; } }
        public long? RateId { get { return StayInfo.RateId; } }
        public long? RoomId { get { return StayInfo.RoomId; } }
        [DataMember]
        public long? CurrentRoomId{ get; set; }


        public bool IsSplitted { get { return Reservation.IsSplitted; } }

        public long? QuotaId { get { return SharedBooking?.QuotaId; } }

        /// <summary>
        /// Unlike the getter, the setter creates an empty Reservation when none exists, so
        /// assigning a reason to a bare model does not throw.
        /// </summary>
        [DataMember]
        public long? CancellationReasonId { get { return Reservation.CancellationReasonId; } set
            {
                if (this.Reservation == null)
                {
                    this.Reservation = new Reservation();
                }
                this.Reservation.CancellationReasonId = value;
            }
        }

        public bool IsLate
        {
            get
            {
                return Reservation.IsLate;
            }
            set
            {
                Reservation.IsLate = value;
            }
        }

        public IWorkflowStatus WorkflowStatus
        {
            get
            {
                return Reservation.WorkflowStatus;
            }
            set
            {
                Reservation.WorkflowStatus = value;
            }
        }
        public long? FolioId { get { return Reservation.FolioId; } }
        public Folio Folio { get { return Reservation.Folio; } }


        [DataMember, MaxLength(20)]
        public string GenericNo { get; set; }


        [DataMember]
        public bool SkipValidation { get; set; }

        [DataMember]
        public bool SkipCleaningActualization { get; set; }

        /// <summary>
        /// Getter returns null when there is no reservation. The setter creates an empty
        /// Reservation first, in the same way as CancellationReasonId.
        /// </summary>
        [DataMember, Newtonsoft.Json.JsonIgnore]
        public IDictionary<PermissionDto, PermissionEvaluationResult> Permissions
        {
            get { return Reservation?.Permissions; }
            set
            {
                if (this.Reservation == null) this.Reservation = new Reservation();
                this.Reservation.Permissions = value;
            }
        }

        public Permission GetAddPermission()
        {
            return TorvitroPermission.Booking_CreateNew;
        }

        public Permission GetDeletePermission()
        {
            return null;
        }

        public Permission GetModifyPermission()
        {
            return TorvitroPermission.Booking_Modify;
        }

        /// <summary>
        /// The link is built from Reservation.Id, so a reservation that has not been saved gets a
        /// link carrying its unsaved id.
        /// </summary>
        public HyperlinkUri HyperLinkUri
        {
            get
            {
                return new HyperlinkUri(HyperlinkGenerator.OpenBooking(Reservation.Id, null));
            }
        }

        [DataMember]
        public BookingExternalChannel ExternalChannel { get; set; }

        /// <summary>
        /// Produces results lazily with yield, so the checks run only as the caller enumerates
        /// them. Results cover guest name for new bookings, room choice for desk bookings and one
        /// stay-charge unit across all split reservations.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // A new booking must name its guest: either through GuestFullName when it has no
            // reservation guests yet, or through the full name of the first reservation guest when
            // the list is not empty.
            if (IsNew)
            {
                if (Reservation.ReservationGuests == null || !Reservation.ReservationGuests.Any())
                {
                    if (string.IsNullOrEmpty(GuestFullName))
                        yield return new ValidationResult("Guest Name may not be left blank".Loc(), new[] { nameof(GuestFullName) });
                }
                else
                if (string.IsNullOrEmpty(Reservation.ReservationGuests.First().GetFullName()))
                {
                    yield return new ValidationResult("Guest Name may not be left blank".Loc(), new[] { nameof(GuestFullName) });
                }
            }

            if (IsNew)
            {
                if (Reservation.ReservationGuests == null || !Reservation.ReservationGuests.Any())
                {
                    if (string.IsNullOrEmpty(GuestFullName))
                        yield return new ValidationResult("Guest Name may not be left blank".Loc(), new[] { nameof(GuestFullName) });
                }
            }

            // Bookings made at the desk must already have a concrete room in StayInfo, not only a
            // room type.
            if (Reservation.FromDesk)
            {
                if (!StayInfo.RoomId.HasValue)
                {
                    yield return new ValidationResult("Please choose a room".Loc());
                }
            }

            // The first split reservation's parsed StayChargeUnit becomes the reference and every
            // later mismatch yields its own result. Example: units A, A, B give one error naming B
            // and then A, while A, B, B give two.
            if (SplitReservations != null)
            {
                StayChargeUnit? stayUnit = null;
                foreach (var bookingModel in SplitReservations)
                {
                    var rStayUnit = EntityEnum<StayChargeUnit>.Parse(bookingModel.Reservation.StayChargeUnit);

                    if (stayUnit == null)
                    {
                        stayUnit = rStayUnit;
                        continue;
                    }

                    if (stayUnit != rStayUnit)
                        yield return new ValidationResult(string.Format("Accomodation type must be the same for individual reservations. There are reservations with  '{0}' and '{1}' types at the same time in Shares".Loc(), rStayUnit, stayUnit));
                }
            }
        }

        /// <summary>
        /// Picks the date used for currency conversion in priority order: an exchange date fixed on
        /// the folio always wins, then the property's conversion mode decides, and currentDate is
        /// used for any other mode. Folio is dereferenced first, so Reservation and its Folio must
        /// not be null.
        /// </summary>
        public DateTime GetCurrencyDate(CurrencyConvertionMode propertyCurrencyConversionMode, DateTime currentDate)
        {
            if (this.Folio.CurrencyExchangeDate != null)
            {
                return this.Folio.CurrencyExchangeDate.Value;
            }
            else if (propertyCurrencyConversionMode == CurrencyConvertionMode.ArrivalDateCurrency)
            {
                // Uses the date part of the stay range start when StayInfo carries a range,
                // otherwise the reservation's ArrivalDate.
                return (StayInfo?.BookingDateRange?.DateTimeFrom.Date) ?? ArrivalDate;
            }
            else if (propertyCurrencyConversionMode == CurrencyConvertionMode.CreationDateCurrency)
            {
                // Only shared timelines that have at least one timeline are kept, so the Min calls
                // below never run on an empty set.
                var createdDate = SharedBooking?.SharedTimelines?.Where(st => st.Timelines?.Any() ?? false).ToList();

                if (createdDate != null && createdDate.Any())
                {
                    // Returns the earliest CreatedDate among the reservations on all those
                    // timelines. Example: timelines created on the 3rd and the 1st give the 1st,
                    // even when this reservation was created on the 3rd.
                    return createdDate.Min(st => st.Timelines.Min(t => t.Reservation.CreatedDate));
                }
                else
                {
                    return Reservation.CreatedDate;
                }
            }
            return currentDate;
        }

        public IEnumerable<IStatusLogEntry> GetStatusChangeLog()
        {
            return Reservation.GetStatusChangeLog();
        }

        /// <summary>
        /// Shows the main guest's full name after a fixed prefix, or a fixed placeholder word when
        /// there is no reservation or main guest.
        /// </summary>
        public override string ToString()
        {
            return "Бронь - " + (Reservation?.MainGuest == null ? "новая" : Reservation.MainGuest.GetFullName());
        }

        /// <summary>
        /// Builds a multi-line text dump for troubleshooting: shared timelines with their
        /// timelines, then split reservations with their timelines. Deleted entries are marked with
        /// "x" in brackets. Needs Reservation, SharedBooking and every nested timeline object to be
        /// present, or it throws.
        /// </summary>
        public string DiagnosticString
        {
            get
            {
                var sb = new StringBuilder();
                sb.AppendFormat("BookingModel for SharedBookingId={0} and ReservationId={1}\n", SharedBookingId, Reservation.Id);
                sb.AppendLine("Shared booking timelines list:");
                foreach (var st in SharedBooking.SharedTimelines)
                {
                    sb.AppendFormat("\t{0}, {1} timelines count: {2} [{3}]\n", st.Id, st.DateRange, st.Timelines.Count, st.IsDeleted ? "x" : " ");
                    foreach (var t in st.Timelines)
                    {
                        sb.AppendFormat("\t\t{0} {1} reservation: {2} ({3}) [{4}]\n", t.Id, t.DateRange, t.Reservation, t.ReservationId, t.IsDeleted ? "x" : " ");
                    }
                }

                sb.AppendLine("Split reservations:");
                foreach (var itm in SplitReservations)
                {
                    sb.AppendLine(string.Format("\t{0} ({1}) {2}-{3}. SettledInRoomId={4}", itm.GenericNo, itm.Status, itm.ArrivalDate, itm.DepartureDate, itm.Reservation.SettledInRoomId));
                    foreach (var t in itm.Reservation.Timelines)
                    {
                        sb.AppendLine(string.Format("\t\t{0} SB: {1} ST: {2} L:{3}", t.DateRange, t.SharedTimeline.SharedBookingId, t.SharedTimelineId, t.Layout));
                    }
                }

                return sb.ToString();
            }

        }

        /// <summary>
        /// A reservation counts as split when any of its timelines belongs to a shared timeline
        /// holding more than one non-deleted timeline. Example: a shared timeline with three
        /// timelines, one deleted, still counts two and sets the flag. Each split reservation is
        /// flagged the same way and then has its own Reservation.UpdateFlags called, which the main
        /// Reservation does not get here.
        /// </summary>
        public void UpdateFlags()
        {
            Reservation.IsSplitted = Reservation.Timelines.Any(st => st.SharedTimeline.Timelines.Count(t => !t.IsDeleted) > 1);

            foreach (var splittedReservation in SplitReservations)
            {
                splittedReservation.Reservation.IsSplitted = splittedReservation.Reservation.Timelines.Any(st => st.SharedTimeline.Timelines.Count(t => !t.IsDeleted) > 1);
                splittedReservation.Reservation.UpdateFlags();
            }
        }

        /// <summary>
        /// Gathers the shared bookings reached through every timeline of every split reservation.
        /// Distinct uses the SharedBooking type's own equality, so duplicates go only where
        /// instances compare equal.
        /// </summary>
        public IEnumerable<SharedBooking> GetSharedBookings()
        {
            return SplitReservations.SelectMany(sr => sr.Reservation.Timelines).Select(t => t.SharedTimeline.SharedBooking).Distinct();
        }

        /// <summary>
        /// Проверяет, нет ли в диапазоне бронирования, состоящего из нескольких заездов и/или смен номера, заездов/переселений (когда тип номера не меняется), с разными тарифами
        /// </summary>
        public bool SingleRate(DateRange range)
        {
            // A null SplitReservations or an empty list gives true. Otherwise each split
            // reservation's shared timelines whose range lies inside the given range must each
            // report exactly one rate, and shared timelines outside the range are ignored.
            return SplitReservations == null|| SplitReservations.All(sr => sr.SharedBooking.SharedTimelines.Where(st => range.Contains(st.DateRange)).All(t => t.GetRatesCount() == 1));
        }


        /// <summary>
        /// Создает объект для отображения в информации о бронировании
        /// </summary>
        public ReservationDto GetReservationDto()
        {
            // Copies scalar fields into a new DTO. Room, room type, rate and layout come from
            // StayInfo and Reservation together.
            var result = new ReservationDto();
            result.ReservationId = Reservation.Id;
            result.GenericNo = Reservation.GenericNo;
            result.PropertyId = PropertyId;

            result.ActualArrivalDate = Reservation.ActualArrivalDate;
            result.ArrivalDate = Reservation.ArrivalDate;
            result.DepartureDate = Reservation.DepartureDate;
            result.ArrivalTime = Reservation.ArrivalTime;
            result.DepartureTime = Reservation.DepartureTime;
            result.ActualDepartureDate = Reservation.ActualDepartureDate;
            result.Layout = StayInfo.Layout;

            // The room the guest is actually settled in takes priority over the planned room in
            // StayInfo.
            result.RoomId = Reservation.SettledInRoomId ?? RoomId;
            result.RoomTypeId = StayInfo.RoomTypeId;
            result.RateId = StayInfo.RateId;

            result.Guests = Reservation.ReservationGuests;
            // A missing main guest is reported as 0, not null.
            result.MainGuestId = Reservation.MainGuestId ?? 0L;

            result.Status = Reservation.Status;
            result.ReservationName = Reservation.MainGuest?.GetFullName();

            result.CancellationReasonId = Reservation.CancellationReasonId;

            result.FolioId = Reservation.FolioId;

            return result;
        }

        /// <summary>
        /// Проверяет, занимается ли бронь номер для факта.
        /// Если да - это влияет на возможность менять загрузку, КПС и др.
        /// </summary>
        public bool OccupiesRoom()
        {
            // Only these two statuses mean the room is physically occupied, so any other status,
            // including a departed one, returns false.
            return Status == ReservationStatus.InHouse || Status == ReservationStatus.TemporaryOut;
        }

        /// <summary>
        /// Reading is null-safe and returns null without a reservation, but writing requires
        /// Reservation to be set.
        /// </summary>
        public string SerializedTags
        {
            get
            {
                if (Reservation != null)
                {
                    return Reservation.SerializedTags;
                }
                return null;
            }
            set
            {
                Reservation.SerializedTags = value;
            }
        }

        [DataMember]
        public bool AvailabilityParamsUpdated { get; set; }

        /// <summary>
        /// Значения загрузки наличия на открытие формы (устаревшее по нормам. не сохраняется в БД)
        /// </summary>
        [DataMember]
        public ResourceAvailabilityChangeInfo[] OriginalAvailabilityChangeInfo { get; set; }

        public bool Irrevocable => this.Reservation.Irrevocable;

        [DataMember]
        public DateTime? AuditDate { get; set; }

        /// <summary>
        /// Takes a snapshot with one entry per timeline of each split reservation, holding this
        /// model's PropertyId and QuotaId, the room type of the timeline's shared timeline and the
        /// timeline's date range. It has to run before the timelines are edited for the snapshot to
        /// show the earlier state.
        /// </summary>
        public void FillOriginalAvailabilityInfo()
        {
            OriginalAvailabilityChangeInfo = SplitReservations.SelectMany(sr => sr.Reservation.Timelines).
                                           Select(t => new ResourceAvailabilityChangeInfo(PropertyId, QuotaId, t.SharedTimeline.RoomTypeId, t.DateRange)).ToArray();
        }

        [DataMember()]
        public bool SkipAutoTransferCreation { get; set; }

        /// <summary>
        /// Sums LocalCurrencyAmount over the folios of SplitReservations only, so the model's own
        /// Reservation folio is counted only if that reservation is in the list. An empty list
        /// gives 0.
        /// </summary>
        public decimal GetFolioTotal()
        {
            return SplitReservations.SelectMany(sr => sr.Reservation.Folio.AllTransactions()).Sum(t => t.LocalCurrencyAmount);
        }

        /// <summary>
        /// Starts from an all-zero layout and adds each split reservation's StayInfo layout to it,
        /// so an empty list gives zeros.
        /// </summary>
        public GuestsLayout GetTotalLayout()
        {
            GuestsLayout layout = new GuestsLayout(0, 0, 0, 0, 0, 0);

            foreach (var sr in SplitReservations)
            {
                layout.AddLayout(sr.StayInfo.Layout);
            }
            return layout;
        }

        /// <summary>
        /// A null guarantee clears only the guarantee id and leaves any existing DepositDue
        /// unchanged. DepositDue is also left unchanged when the guarantee has no
        /// PayBeforeArrivalDays.
        /// </summary>
        public void SetGuaranteeKind(GuaranteeKind guarantee)
        {
            if (guarantee == null)
                this.Reservation.GuaranteeKindId = null;
            else
            {
                this.Reservation.GuaranteeKindId = guarantee.Id;
                if (guarantee.PayBeforeArrivalDays.HasValue)
                {
                    switch (guarantee.OriginPoint)
                    {
                        case GuaranteeDateOriginPoint.ArrivalDate:
                            // Counts backwards from arrival. Example: arrival on the 10th with 3
                            // days gives a deposit due on the 7th.
                            this.Reservation.DepositDue = ArrivalDate.Date.AddDays(-guarantee.PayBeforeArrivalDays.Value);
                            break;
                        case GuaranteeDateOriginPoint.Today:
                            // Counts forwards from the current local date, so the result depends
                            // on when this runs.
                            this.Reservation.DepositDue = DateTime.Today.AddDays(guarantee.PayBeforeArrivalDays.Value);
                            break;
                        default:
                            // Any other origin point counts forwards from the date part of the
                            // reservation's creation date.
                            this.Reservation.DepositDue = Reservation.CreatedDate.Date.AddDays(guarantee.PayBeforeArrivalDays.Value);
                            break;
                    }
                }
            }
        }

        [DataMember]
        public List<ReservationDto> RelatedReservations { get; set; }

        public string ImpersonationEmail { get; set; }

        /// <summary>
        /// The getter returns null without a reservation, while the setter dereferences Reservation
        /// and needs it set.
        /// </summary>
        public List<CustomFieldValue> CustomFieldValues
        {
            get => Reservation?.CustomFieldValues;
            set => Reservation.CustomFieldValues = value;
        }
    }
}
