/*
 * Wraps a ReservationDto as a bindable view model for desktop booking screens, exposing its fields
 * as properties for display, sorting and editing. Most getters read straight through Model, and
 * Dictionaries turns stored ids into dictionary view models. Money, tags, date range, layout,
 * hyperlink and guest wrappers are built on first read and cached in private fields, so later
 * Model changes do not reach them unless the field is cleared. Only the ArrivalDate and
 * DepartureDate setters clear a cache (the range). Edits to dates, room type and rate go through
 * OnChanged, which turns off group sync and marks the Model as changed; ToBookingModel copies part
 * of the data into a new BookingModel.
 */
namespace Torvitro.HMS.Desktop.Common.Booking
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using Torvitro.HMS.BL.Contracts.Booking;
  using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
  using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
  using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
  using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
  using Torvitro.HMS.Entities;
  using Torvitro.HMS.Entities.Dictionaries;
  using Torvitro.HMS.Entities.Shared;
  using Quirco.Common.Entities;
  using Quirco.Common.Entities.Security;
  using Quirco.Common.Mvvm.ViewModels.Attributes;
  using Quirco.Common.Prism.Navigation;
  using Quirco.SimpleLocalizer;

  /// <summary>
  /// Model, Context and Dictionaries come from ContextAwareViewModel; DisplayName backs
  /// IHasDisplayName.
  /// </summary>
  public class ReservationDtoViewModel : ContextAwareViewModel<ReservationDto>, IHasDisplayName, IHasAllocationInfo
  {
    /// <summary>
    /// Holds the current room only for in-house reservations; other statuses look the room up on
    /// every read (see ActualRoom).
    /// </summary>
    private RoomViewModel _actualRoom;

    /// <summary>
    /// Built once from Model.Guests, so guests added to the dto later do not appear here.
    /// </summary>
    private ObservableCollection<ReservationGuestViewModel> _guests;

    private HyperlinkElement _hyperlink;

    private LayoutViewModel _layout;

    /// <summary>
    /// Each MoneyViewModel field below holds one amount wrapper, built from the Model value at its
    /// first read; the amount it shows stays fixed after that.
    /// </summary>
    private MoneyViewModel _localCurrencyBalance;

    private DateRangeViewModel _range;

    private HyperlinkElement _shortHyperlink;
    private TagsViewModel _tags;
    private TagsViewModel _guestTags;
    private MoneyViewModel _totalRevenueAmount;
    private MoneyViewModel _localCurrencyPayments;
    private MoneyViewModel _localCurrencyStay;
    private MoneyViewModel _localCurrencyBalanceForecast;
    private MoneyViewModel _totalLocalCurrencyStay;
    private MoneyViewModel _stayLocalCurrencyAmount;
    private MoneyViewModel _stayAmount;
    private MoneyViewModel _earlyInLocalCurrencyAmount;
    private MoneyViewModel _lateOutLocalCurrencyAmount;
    private MoneyViewModel _guestPayedLocalCurrencyAmount;
    /// <summary>
    /// Caches the tax schema lookup, but only once that lookup has returned a non-null schema.
    /// </summary>
    private TaxSchemaViewModel _taxSchema;


    // ==== конструктор(ы) ====
    public ReservationDtoViewModel(ReservationDto reservationDto, ViewModelContext context)
      : base(context)
    {
      // The dto goes to UpdateModel before any lazy property is read, so every cache field starts
      // empty.
      UpdateModel(reservationDto);
    }

    #region Визуальные аспекты модели
    /// <summary>
    /// Built once from the reservation dto and the security context.
    /// </summary>
    public TagsViewModel Tags => _tags ?? (_tags = new TagsViewModel(Dictionaries, Model, Context.SecurityContext));

    /// <summary>
    /// The cached wrapper is reused only while Model.Guests is non-null; with no guest list the
    /// result is null, and otherwise a wrapper is created for the first guest in the list.
    /// </summary>
    public TagsViewModel GuestTags =>
      _guestTags != null && Model.Guests != null ? 
        _guestTags : 
        Model.Guests == null ? 
          null : 
          _guestTags = new TagsViewModel(
            Dictionaries,
            Model.Guests.First(), 
            Context.SecurityContext);
    #endregion

    #region Базовые реквизиты
    public long Id => Model.ReservationId;

    /// <summary>
    /// Example: MainGuestTitle "Dr" and ReservationName "Smith" give "(Dr) Smith"; a null or empty
    /// title gives just "Smith".
    /// </summary>
    public string Name
    {
      get
      {
        if (!string.IsNullOrEmpty(Model.MainGuestTitle))
          return $"({Model.MainGuestTitle}) {Model.ReservationName}";
        else
          return Model.ReservationName;
      }
    }

    /// <summary>
    /// Leaves out the title prefix, so the sort order follows the reservation name alone.
    /// </summary>
    public string NameForSort => Model.ReservationName;

    public string Title => Model.MainGuestTitle;

    public string CompanyProfileName => Model.CompanyProfileName;

    public string GenericNo
    {
      get => Model.GenericNo;
      // Unlike the date setters, this does not call OnChanged, so HasChanges and group sync are
      // left as they are.
      set
      {
        if (Model.GenericNo == value) return;
        Model.GenericNo = value;
        OnPropertyChanged("GenericNo");
      }
    }

    /// <summary>
    /// Example: GenericNo "12" and Name "(Dr) Smith" give "12 (Dr) Smith".
    /// </summary>
    public string GenericNoWithName => GenericNo + " " + Name;

    public string PayingCompanyProfileName => Model.PayingCompanyProfileName;

    /// <summary>
    /// The range is built from the dates read at first access and is built again after
    /// ArrivalDate or DepartureDate change.
    /// </summary>
    [AffectedByProperties("ArrivalDate", "DepartureDate")]
    public DateRangeViewModel Range => 
      _range ?? (_range = new DateRangeViewModel(new DateRange(ArrivalDate, DepartureDate), null));

    public DateTime ArrivalDate
    {
      get { return Model.ArrivalDate; }
      // Clearing _range makes Range rebuild from the new dates on its next read.
      set
      {
        if (Model.ArrivalDate == value) return;
        Model.ArrivalDate = value;
        _range = null;
        OnChanged();
        OnPropertyChanged("ArrivalDate");
      }
    }

    /// <summary>
    /// Any edit routed here detaches the reservation from group-booking sync. The
    /// SyncWithGroupBooking setter raises its own notification, so SyncIcon and SyncToolTip refresh
    /// too.
    /// </summary>
    private void OnChanged()
    {
      SyncWithGroupBooking = false;
      Model.HasChanges = true;
    }

    [AffectedByProperties("ArrivalDate")]
    public TimeSpan? ArrivalTime => Model.ArrivalTime;

    /// <summary>
    /// Example: a 9:05 arrival time gives "09:05"; no time gives an empty string.
    /// </summary>
    public string ArrivalTimeString =>
      Model.ArrivalTime.HasValue ?
      $"{Model.ArrivalTime.Value.Hours:00}:{Model.ArrivalTime.Value.Minutes:00}" :
      "";

    public DateTime DepartureDate
    {
      get
      {
        // When ActualDepartureDate is null, the lifted addition yields null and the planned date
        // is used. Otherwise the actual day is combined with the planned time of day: a planned
        // 12:00 departure and an earlier actual day give that actual day at 12:00.
        DateTime? actualDepartureDate = (Model.ActualDepartureDate?.Date) + Model.DepartureDate.TimeOfDay;
        return actualDepartureDate ?? Model.DepartureDate;
      }
      set
      {
        // Compares against and writes only the planned Model.DepartureDate, not the actual-date
        // value the getter may return.
        if (Model.DepartureDate == value) return;
        Model.DepartureDate = value;
        _range = null;
        OnChanged();
        OnPropertyChanged("DepartureDate");
      }
    }

    /// <summary>
    /// Once an actual departure is recorded, the planned time is hidden.
    /// </summary>
    public TimeSpan? DepartureTime => Model.ActualDepartureDate == null ?
      Model.DepartureTime :
      null;

    /// <summary>
    /// Reads Model.DepartureTime whether or not an actual departure is recorded, unlike
    /// DepartureTime.
    /// </summary>
    public string DepartureTimeString =>
      Model.DepartureTime.HasValue ?
      $"{Model.DepartureTime.Value.Hours:00}:{Model.DepartureTime.Value.Minutes:00}" :
      "";

    public DateTime? FactArrivalDateTime => Model.FactArrivalDateTime;

    public DateTime? FactDepartureDateTime => Model.FactDepartureDateTime;

    public long? GroupBookingId => Model.Quota?.GroupBookingId;

    /// <summary>
    /// A missing quota counts as not a group.
    /// </summary>
    public bool IsGroup => Model.Quota?.GroupBookingId != null;

    public float Score => Model.Score;

    public string QuotaName => Model.Quota?.Name;

    public string QuotaNameHtml
    {
      get
      {
        // A missing quota gives null.
        if (Model?.Quota == null)
          return null;
        var quota = Model.Quota;
        if (quota == null)
          return string.Empty;

        string hl = string.Empty;
        // The link target is the company profile when the quota has one, otherwise the group
        // booking; with neither, the href is empty.
        if (quota.CompanyProfileId != null)
          hl = HyperlinkGenerator.OpenCompanyProfile((long)quota.CompanyProfileId);
        else if (quota.GroupBookingId != null)
          hl = HyperlinkGenerator.OpenGroupBooking((long)quota.GroupBookingId);
        // The quota name is HTML-encoded, so characters such as '<' in it do not break the markup.
        return $"<a href='{hl}'>{System.Net.WebUtility.HtmlEncode(QuotaName)}</a>";
      }
    }

    public long SharedBookingId => Model.SharedBooking.Id;

    /// <summary>
    /// Stored on Model.SharedBooking; OnChanged sets it to false.
    /// </summary>
    public bool SyncWithGroupBooking
    {
      get { return Model.SharedBooking.SyncWithGroupBooking; }
      set
      {
        if (Model.SharedBooking.SyncWithGroupBooking == value) return;
        Model.SharedBooking.SyncWithGroupBooking = value;
        OnPropertyChanged("SyncWithGroupBooking");
      }
    }

    /// <summary>
    /// Returns one of two character codes depending on the flag, and is re-notified whenever
    /// SyncWithGroupBooking changes.
    /// </summary>
    [AffectedByProperties(nameof(SyncWithGroupBooking))]
    public string SyncIcon => SyncWithGroupBooking
                                ? ((char)0xF0C1).ToString()
                                : ((char)0xF127).ToString();

    [AffectedByProperties(nameof(SyncWithGroupBooking))]
    public string SyncToolTip => SyncWithGroupBooking
      ? "Click to deactivate the synchronization of individual reservations with group".Loc()
      : "Click to activate the synchronization of individual reservation with group".Loc();

    public bool StateIsActive => ReservationStatus.IsActive(Model.Status);

    public decimal LocalCurrencyBalanceValue => Model.LocalCurrencyBalance;

    /// <summary>
    /// Looked up from PropertyId on every read; it supplies the local currency for the money
    /// wrappers below.
    /// </summary>
    private PropertyViewModel Property => Dictionaries.Property.Get(Model.PropertyId);

    public MoneyViewModel LocalCurrencyBalance =>
      _localCurrencyBalance
      ?? (_localCurrencyBalance = new MoneyViewModel(
        Dictionaries,
        Model.LocalCurrencyBalance,
        Property.LocalCurrencyId));

    /// <summary>
    /// The payments amount is negated: payments of 500 are shown as -500.
    /// </summary>
    public MoneyViewModel LocalCurrencyPayments =>
      _localCurrencyPayments
      ?? (_localCurrencyPayments = new MoneyViewModel(
        Dictionaries,
        -Model.LocalCurrencyPaymentsAmount,
        Property.LocalCurrencyId));

    public MoneyViewModel LocalCurrencyStay =>
      _localCurrencyStay
      ?? (_localCurrencyStay = new MoneyViewModel(
        Dictionaries,
        Model.LocalCurrencyStayAmount,
        Property.LocalCurrencyId));

    /// <summary>
    /// Wraps whatever TotalLocalCurrencyStayAmount holds at the first read. That auto-property is
    /// assigned from outside and is not filled from Model.
    /// </summary>
    public MoneyViewModel TotalLocalCurrencyStay =>
      _totalLocalCurrencyStay
      ?? (_totalLocalCurrencyStay = new MoneyViewModel(
        Dictionaries,
        TotalLocalCurrencyStayAmount,
        Property.LocalCurrencyId));

    public MoneyViewModel LocalCurrencyBalanceForecast =>
      _localCurrencyBalanceForecast ?? (_localCurrencyBalanceForecast = new MoneyViewModel(
        Dictionaries,
        Model.LocalCurrencyBalanceForecast,
        Property.LocalCurrencyId));

    public decimal? TotalRevenueAmountValue => Model.TotalRevenueAmount;

    public decimal? TotalRevenueCurrencyAmount => Model.TotalRevenueCurrencyAmount;

    public decimal? TotalIncludedTaxAmountValue => Model.TotalIncludedTaxAmount;

    public decimal? TotalAddedTaxAmountValue => Model.TotalAddedTaxAmount;

    /// <summary>
    /// A null reason id returns null without a dictionary lookup.
    /// </summary>
    public CancellationReasonViewModel CancellationReason =>
      Model.CancellationReasonId == null ? null : Dictionaries.CancellationReason.Get(Model.CancellationReasonId);

    /// <summary>
    /// The null check runs before the cache on every read, so a null revenue gives null even after
    /// a wrapper has been cached.
    /// </summary>
    public MoneyViewModel TotalRevenueAmount =>
      TotalRevenueAmountValue == null ? null :
        _totalRevenueAmount ??
        (_totalRevenueAmount = new MoneyViewModel(
          Context.Dictionaries,
          (decimal)TotalRevenueAmountValue,
          Dictionaries.Property.Get(Model.PropertyId).LocalCurrencyId));

    /// <summary>
    /// Same source amount as LocalCurrencyStay, but it has its own cache and uses LocalCurrencyId
    /// for the currency.
    /// </summary>
    public MoneyViewModel StayLocalCurrencyAmount =>
      _stayLocalCurrencyAmount ??
      (_stayLocalCurrencyAmount = new MoneyViewModel(
        Context.Dictionaries, 
        Model.LocalCurrencyStayAmount,
        LocalCurrencyId));

    /// <summary>
    /// Uses the stay's own currency; a missing amount shows as 0.
    /// </summary>
    public MoneyViewModel StayAmount =>
      _stayAmount ??
      (_stayAmount = new MoneyViewModel(
        Context.Dictionaries,
        Model.StayAmount ?? 0,
        Model.StayCurrencyId));

    /// <summary>
    /// Missing early check-in, late check-out and guest-paid amounts all show as 0.
    /// </summary>
    public MoneyViewModel EarlyInLocalCurrencyAmount =>
      _earlyInLocalCurrencyAmount ??
      (_earlyInLocalCurrencyAmount = new MoneyViewModel(
        Context.Dictionaries,
        Model.EarlyInLocalCurrencyAmount ?? 0,
        LocalCurrencyId));

    public MoneyViewModel LateOutLocalCurrencyAmount =>
      _lateOutLocalCurrencyAmount ??
      (_lateOutLocalCurrencyAmount = new MoneyViewModel(
        Context.Dictionaries,
        Model.LateOutLocalCurrencyAmount ?? 0,
        LocalCurrencyId));

    public MoneyViewModel GuestPayedLocalCurrencyAmount =>
      _guestPayedLocalCurrencyAmount ??
      (_guestPayedLocalCurrencyAmount = new MoneyViewModel(
        Context.Dictionaries,
        Model.GuestPayedLocalCurrencyAmount ?? 0,
        LocalCurrencyId));

    public bool IsSplitted => Model.IsSplitted;

    /// <summary>
    /// Parsed from the stored string on every read.
    /// </summary>
    public StayChargeUnit StayChargeUnit => EntityEnum<StayChargeUnit>.Parse(Model.StayChargeUnit);

    public GeoCodeViewModel GeoCode
    {
      get => Dictionaries.GeoCode.Get(Model.GeoCodeId);
      set
      {
        // A null value has a null Id, so it matches only a null id; assigning null stores 0,
        // because this id is not nullable.
        if (Model.GeoCodeId == value?.Id) return;
        Model.GeoCodeId = value?.Model.Id ?? 0;
        OnPropertyChanged("GeoCode");
      }
    }

    public TrackCodeViewModel TrackCode
    {
      get => Dictionaries.TrackCode.Get(Model.TrackCodeId);
      set
      {
        if (Model.TrackCodeId == value?.Id) return;
        Model.TrackCodeId = value?.Model.Id ?? 0;
        OnPropertyChanged("TrackCode");
      }
    }

    public OpenCodeViewModel OpenCode
    {
      get => Dictionaries.OpenCode.Get(Model.OpenCodeId);
      set
      {
        if (Model.OpenCodeId == value?.Id) return;
        Model.OpenCodeId = value?.Model.Id ?? 0;
        OnPropertyChanged("OpenCode");
      }
    }

    public MarketSegmentViewModel MarketSegment
    {
      get => Dictionaries.MarketSegment.Get(Model.MarketSegmentId);
      set
      {
        if (Model.MarketSegmentId == value?.Id) return;
        Model.MarketSegmentId = value?.Model.Id ?? 0;
        OnPropertyChanged("MarketSegment");
      }
    }

    public BookingSourceViewModel BookingSource
    {
      get => Dictionaries.BookingSource.Get(Model.BookingSourceId);
      set
      {
        if (Model.BookingSourceId == value?.Id) return;
        Model.BookingSourceId = value?.Model.Id ?? 0;
        OnPropertyChanged("BookingSource");
      }
    }

    public bool IsGuaranteed => Model.IsGuaranteed;

    public GuaranteeKindViewModel GuaranteeKind
    {
      get => Dictionaries.GuaranteeKind.Get(Model.GuaranteeKindId);
      set
      {
        if (Model.GuaranteeKindId == value?.Id) return;
        // Unlike GeoCode and the other code setters, a null value stores null here.
        Model.GuaranteeKindId = value?.Model.Id;
        OnPropertyChanged("GuaranteeKind");
      }
    }

    public UserViewModel CreatedUser
    {
      get => Dictionaries.User.Get(Model.CreatedUserId);
      set
      {
        if (Model.CreatedUserId == value?.Id) return;
        Model.CreatedUserId = value?.Model.Id;
        OnPropertyChanged("CreatedUser");
      }
    }

    public UserViewModel ModifiedUser
    {
      get => Dictionaries.User.Get(Model.ModifiedUserId);
      set
      {
        if (Model.ModifiedUserId == value?.Id) return;
        Model.ModifiedUserId = value?.Model.Id;
        OnPropertyChanged("ModifiedUser");
      }
    }
    /// <summary>
    /// Reads ActualRoomType, which for in-house stays is the current room's type. The setter writes
    /// RoomTypeId, which backs RelocationRoomType, so the value read back can differ from the one
    /// assigned. There is no equality check, so every assignment calls OnChanged.
    /// </summary>
    public RoomTypeViewModel RoomType
    {
      get => ActualRoomType;
      set
      {
        Model.RoomTypeId = value?.Id ?? 0;
        OnChanged();
        OnPropertyChanged("RoomType");
      }
    }

    public string RoomTypeCode => ActualRoomType?.Code;

    public RoomViewModel Room
    {
      get => Dictionaries.Room.Get(Model.RoomId);
      set
      {
        // Writes the planned RoomId only; _actualRoom is left as it is and OnChanged is not
        // called.
        if (Model.RoomId == value?.Id) return;
        Model.RoomId = value?.Model.Id;
        OnPropertyChanged("Room");
      }
    }

    [AffectedByProperties("Room")]
    public string RoomCode => Room?.Code;

    /// <summary>
    /// A null Model.Layout is not cached, so the check repeats on each read until a layout exists.
    /// OnChanged is passed to the layout wrapper.
    /// </summary>
    public LayoutViewModel Layout =>
      _layout ?? (_layout = Model.Layout == null ? null : new LayoutViewModel(Dictionaries, Model.Layout, OnChanged));

    [AffectedByProperties("Layout")]
    public string LayoutDisplay => Layout?.DisplayName;

    public ReservationStatus Status => EntityEnum<ReservationStatus>.Parse(Model.Status);

    public string Notes => Model.Notes;

    /// <summary>
    /// Notes of the first guest; a missing or empty guest list gives null.
    /// </summary>
    public string GuestNotes => Model.Guests?.FirstOrDefault()?.Notes;

    public RateViewModel Rate
    {
      get => Dictionaries.Rate.Get(Model.RateId);
      // No equality check: reassigning the same rate still calls OnChanged.
      set
      {
        Model.RateId = value?.Id;
        OnChanged();
        OnPropertyChanged("Rate");
      }
    }

    /// <summary>
    /// The ?? only stores a non-null lookup result, so a missing schema is looked up again on each
    /// read.
    /// </summary>
    public TaxSchemaViewModel TaxSchema => _taxSchema ?? (_taxSchema = Dictionaries.TaxSchema.Get(Model.TaxSchemaId));
    /// <summary>
    /// Looked up on every read; the null-conditional access turns a missing discount into null.
    /// </summary>
    public decimal? Discount => Dictionaries.Discount.Get(Model.DiscountId)?.DiscountAmountPercents;

    public string DiscountCode => Dictionaries.Discount.Get(Model.DiscountId)?.Code;


    public string StayDurationString => StayChargeUnit.HumanReadable(Model.StayDuration, true);

    public int StayDuration => Model.StayDuration;
    public int? StayDurationFact => Model.StayDurationFact;

    /// <summary>
    /// Text example: Name "Smith" and GenericNo "12" give "Smith (№12)". It is built once, so later
    /// name or number changes do not reach it.
    /// </summary>
    [ChildViewModel]
    public HyperlinkElement Hyperlink =>
      _hyperlink ?? (_hyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenBooking(Model.ReservationId)),
        Name + " (№" + GenericNo + ")"));

    [ChildViewModel]
    public HyperlinkElement ShortHyperlink =>
      _shortHyperlink ?? (_shortHyperlink = new HyperlinkElement(new HyperlinkUri(HyperlinkGenerator.OpenBooking(Model.ReservationId)), "№" + Model.GenericNo));
    #endregion

    #region Guests
    public ObservableCollection<ReservationGuestViewModel> Guests
    {
      get
      {
        // Returns null when there is no dto or no guest list; otherwise each guest is wrapped
        // together with the reservation dto.
        if (Model?.Guests == null) return null;
        return _guests ?? (_guests = new ObservableCollection<ReservationGuestViewModel>(Model.Guests.Select(g => new ReservationGuestViewModel(Model, g, Context))));
      }
    }

    /// <summary>
    /// Full guest names, one per line.
    /// </summary>
    public string GuestsStr => Model.Guests != null ?
      string.Join("\n", Model.Guests.Select(g => g.GetFullName())) :
      null;

    #endregion

    #region Свойства и методы
    public bool IsDeleted
    {
      get => Model.IsDeleted;
      set
      {
        if (Model.IsDeleted == value) return;
        Model.IsDeleted = value;
        OnPropertyChanged("IsDeleted");
      }
    }

    public bool IsNew
    {
      get => Model.IsNew;
      set
      {
        if (Model.IsNew == value) return;
        Model.IsNew = value;
        OnPropertyChanged("IsNew");
      }
    }

    /// <summary>
    /// Kept on the dto, but marked as a UI-only aspect.
    /// </summary>
    [UiAspect]
    public bool IsSelected
    {
      get => Model.IsSelected;
      set
      {
        if (Model.IsSelected == value) return;
        Model.IsSelected = value;
        OnPropertyChanged("IsSelected");
      }
    }

    #region Реквизиты бронирования (вкладка Информация о броне)
    public string CrsAccount
    {
      get => Model.CrsAccount;
      set
      {
        if (Model.CrsAccount == value) return;
        Model.CrsAccount = value;
        OnPropertyChanged("CrsAccount");
      }
    }

    public DateTime CreatedDate
    {
      get => Model.CreatedDate;
      set
      {
        if (Model.CreatedDate == value) return;
        Model.CreatedDate = value;
        OnPropertyChanged("CreatedDate");
      }
    }

    public DateTime ModifiedDate
    {
      get => Model.ModifiedDate;
      set
      {
        if (Model.ModifiedDate == value) return;
        Model.ModifiedDate = value;
        OnPropertyChanged("ModifiedDate");
      }
    }
    #endregion
    
    #endregion

    #region Infos

    /// <summary>
    /// Uses the DepartureDate getter, so an actual departure day replaces the planned one in the
    /// text.
    /// </summary>
    public string ReservationInfoString => $"{"ReservationDto_Init_Бронь".Loc()}{GenericNo} ({Status}), {Name}, {ArrivalDate:dd.MM.yyyy} - {DepartureDate:dd.MM.yyyy}";

    /// <summary>
    /// Only in-house reservations qualify. It is true when the type of the room the guest is in
    /// differs from the type stored in RoomTypeId.
    /// </summary>
    public bool RoomTypeRelocationRequired =>
      Model.Status == ReservationStatus.InHouse &&
      (!Equals(ActualRoomType, RelocationRoomType) || !Equals(RelocationRoomType, ActualRoomType));

    public RoomTypeViewModel RelocationRoomType => Dictionaries.RoomType.Get(Model.RoomTypeId);

    public RoomViewModel ActualRoom
    {
      get
      {
        // For statuses other than in-house, the planned RoomId is looked up on every read and
        // nothing is cached.
        if (Model.Status != ReservationStatus.InHouse)
          return Dictionaries.Room.Get(Model.RoomId);
        // In-house guests are placed by CurrentRoomId, looked up once and then kept.
        return _actualRoom ?? (_actualRoom = Dictionaries.Room.Get(Model.CurrentRoomId));
      }
    }

    /// <summary>
    /// True only for in-house stays whose current room differs from the room in RoomId.
    /// </summary>
    public bool RoomRelocationRequired =>
      Model.Status == ReservationStatus.InHouse &&
      (!Equals(ActualRoom, RelocationRoom) || !Equals(RelocationRoom, ActualRoom));

    public RoomViewModel RelocationRoom => Dictionaries.Room.Get(Model.RoomId);

    /// <summary>
    /// With no room resolved, it falls back to the type stored in RoomTypeId.
    /// </summary>
    public RoomTypeViewModel ActualRoomType => ActualRoom != null ? ActualRoom.RoomType : Dictionaries.RoomType.Get(Model.RoomTypeId);

    public string Gender => Model.MainGuestGender;

    public string GenderStr
    {
      get
      {
        // Only "M" and "F" are mapped; any other value, including null, gives an empty string.
        switch (Model.MainGuestGender)
        {
          case "M":
            return "Male".Loc();
          case "F":
            return "Female".Loc();
          default:
            return "";
        }
      }
    }

    public string DisplayName => "ReservationDto_Init_Бронь".Loc() + Model.GenericNo;

    #endregion

    #region Converters

    public BookingModel ToBookingModel()
    {
      // The booking carries a single guest whose full name is the reservation name.
      var guest = new ReservationGuest();
      guest.SetFullName(Model.ReservationName);
      // Takes the planned Model.DepartureDate, not the actual-date value of DepartureDate; a null
      // RateId becomes 0. CurrentRoomId and CurrentRoomTypeId are filled from the planned RoomId
      // and RoomTypeId.
      return new BookingModel
      {
        Id = Id,
        PropertyId = Model.PropertyId,
        Reservation = new Reservation
        {
          Id = Id,
          GenericNo = GenericNo,
          Notes = Model.Notes,
          Status = Model.Status,
          ReservationGuests = new List<ReservationGuest> { guest },
        },
        Status = Model.Status,
        StayInfo = new BookingStayInfo
        {
          BookingDateRange = new BookingDateRange(
            Model.ArrivalDate,
            Model.DepartureDate,
            Model.StayChargeUnit),
          RateId = Model.RateId ?? 0,
          RoomTypeId = Model.RoomTypeId,
          RoomId = Model.RoomId,
          Layout = Model.Layout
        },
        CurrentRoomId = Model.RoomId,
        CurrentRoomTypeId = Model.RoomTypeId
      };
    }

    public override string ToString()
    {
      return "№" + GenericNo + " " + Name;
    }

    public string Phone => Model.MainGuestPhone;

    public string Email => Model.MainGuestEmail;

    #endregion

    #region Расширение для совместимости со старым интерфейсом
    #region Вкладка "О госте"

    /// <summary>
    /// Можно ли корректировать ДатаС?
    /// </summary>
    public bool AllowChangeDateIn => !ReservationStatus.IsSettled(Status);

    /// <summary>
    /// Дата, раньше которой нельзя изменять ДатаС
    /// </summary>
    public DateTime MinDateFrom => Context.CurrentProperty.CurrentDate;

    /// <summary>
    /// Депозит - до какой даты должен быть внесен
    /// </summary>
    public DateTime? DepositDueDate => Model.DepositDueDate;

    /// <summary>
    /// Депозит - Сумма
    /// </summary>
    public decimal? DepositAmount => Model.DepositAmount;

    /// <summary>
    /// Есть ли у бронирования хотя бы один активный ключ
    /// </summary>
    public bool HasKeys => Model.KeyCards?.Any(c => c.IsActive) ?? false;

    #region Summary

    public decimal LocalCurrencyStayAmount => Model.LocalCurrencyStayAmount;

    public decimal LocalCurrencyPaymentsAmount => Model.LocalCurrencyPaymentsAmount;

    /// <summary>
    /// A plain settable property with no change notification; TotalLocalCurrencyStay copies its
    /// value at first read.
    /// </summary>
    public decimal TotalLocalCurrencyStayAmount { get; set; }

    /// <summary>
    /// Ссылка на онлайн-оплату
    /// </summary>
    public string OnlinePaymentHyperlink => Model.OnlinePaymentHyperlink;

    #endregion
    #endregion

    #region Сравнения

    /// <summary>
    /// День рождения (если известен)
    /// </summary>
    private DateTime? BirthDate => Model.BirthDate;

    public int? Age
    {
      get
      {
        if (BirthDate == null)
          return null;
        // Counts whole years. Example: a year difference of 30 with the birthday still ahead this
        // year means the birth date is later than today minus 30 years, so the age is 29.
        int age = DateTime.Today.Year - BirthDate.Value.Year;
        if (BirthDate.Value > DateTime.Today.AddYears(-age)) age--;
        return age;
      }
    }
    #endregion

    public string Packages
    {
      get
      {
        // No package list, or an empty one, gives null.
        if (Model.PackageIds == null || !Model.PackageIds.Any()) return null;
        // Package codes sorted alphabetically and joined with ", ", for example "BB, SPA".
        return string.Join(", ", Model.PackageIds.Select(pid => Dictionaries.Package.Get(pid).Code).OrderBy(p => p));
      }
    }

    public int? GuestCompletedVisitsCount => Model.GuestCompletedVisitsCount;

    /// <summary>
    /// Id лицевого счета
    /// </summary>
    public long FolioId => Model.FolioId;

    /// <summary>
    /// Есть ли задачи
    /// </summary>
    public bool HasActiveTasks => (Model.ActiveTasksCount ?? 0) > 0;
    #endregion
  }
}
