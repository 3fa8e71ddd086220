/*
 * Drives a modal dialog that writes key cards one after another for a set of reservations and
 * records each card it writes. The constructor narrows the reservations by permission, picks the
 * first issue mode and advances a lazily built enumerator over KeyCardInfoList. Writing starts a
 * KeyCardOperation that reports back through a dialog-owned event aggregator. On success the card
 * is saved through the property service, and only after that save does OnKeyCardInfoSaved move to
 * the next card and resolve its lock device. After the last card it closes the dialog with true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Prism.Events;
using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards;

public class MultiKeyCardDialogViewModel : BaseModalDialogViewModel<bool?> {
    private readonly IPropertyServiceAsync _propertyService;
    private readonly IBookingServiceAsync _bookingService;
    private readonly ViewModelContext _context;

    private readonly EventAggregator _eventAggregator;

    private IKeyCardDevice _keyLockInterface;
    public IEnumerable<ReservationDtoViewModel> Reservations { get; }
    public IEnumerable<DictionaryEnumItem<IssueMode, string>> IssueModes { get; } = DictionaryRegistryHelper.GetEnumValuePairs<IssueMode>();
    private DateTime? _startDateTime;
    private DateTime? _endDateTime;
    private DictionaryEnumItem<IssueMode, string> _issueMode;

    public MultiKeyCardDialogViewModel(IEnumerable<ReservationDtoViewModel> reservations, IPropertyServiceAsync propertyService, IBookingServiceAsync bookingService,
        ViewModelContext context) : base(SimpleLocalizerMixin.Loc("Create keys")) {
        _propertyService = propertyService;
        _bookingService = bookingService;
        _context = context;
        var qp = (QuircoPrincipal)context.SecurityContext.CurrentPrincipal;
        // Holders of the unconditional permission get every passed reservation. Others get only
        // those whose full reservation, loaded by id from the booking service, passes the
        // business-rule check, and the input order is kept.
        if (qp.CheckPermission(TorvitroPermission.Booking_CreateKeyCardForReservationsWithoutPayedGuarantee) == PermissionEvaluationResult.Allowed) {
            Reservations = reservations;
        } else {
            var fullReservations =
                _bookingService.GetFullReservations(new BL.Contracts.Booking.BookingFilter {
                    ReservationsIds = reservations.Select(r => r.Id).ToArray()
                });
            var filteredReservationsIds = fullReservations.Items.Where(r => r.CheckPermission(TorvitroPermission.Booking_CreateKeyCardForReservationsWithoutPayedGuaranteeBusinessRule) == PermissionEvaluationResult.Allowed).Select(r => r.Id).ToList();
            Reservations = reservations.Where(r => filteredReservationsIds.Contains(r.Id)) ?? [];
        }
        // Each dialog gets its own aggregator. It is passed into every KeyCardOperation the dialog
        // creates, and OnKeyCardOperationComplete is subscribed to its KeyCardDeviceEvent.
        _eventAggregator = new EventAggregator();
        _eventAggregator.GetEvent<KeyCardDeviceEvent>().Subscribe(OnKeyCardOperationComplete);

        MainCommands.Add(CmdOk);
        WithButton(SimpleLocalizerMixin.Loc("CmdCancel"), false, CommandKind.Cancel);
        // Mode must be set before the enumerator is first advanced, because KeyCardInfoList reads
        // Mode.Key while iterating; the setter's reset is skipped here since Current is still
        // null.
        Mode = IssueModes.First();
        // Moves to the first card. With no reservations left, CurrentKeyCardInfo stays null, no
        // device is resolved and the write command stays disabled.
        KeyCardInfoEnumerator.MoveNext();
        if (CurrentKeyCardInfo != null) {
            Initialize(CurrentKeyCardInfo.Reservation);
            StartDateTime = CurrentKeyCardInfo.KeyCardInfo.DateTimeFrom;
            EndDateTime = CurrentKeyCardInfo.KeyCardInfo.DateTimeTo;
        }
    }

    /// <summary>
    /// Without the general key-card permission, only in-house reservations with a room pass; with
    /// it, any reservation with a room passes. A room is required because CreateKeyCardInfo reads
    /// Room.Model and Room.Id.
    /// </summary>
    public static IEnumerable<ReservationDtoViewModel> FilterReservations(IEnumerable<ReservationDtoViewModel> reservations) {
        return SecurityContextExtension.CheckPermission(TorvitroPermission.Booking_CreateKeyCardForReservations, null) != PermissionEvaluationResult.Allowed
            ? reservations.Where(x =>
                  x.Room != null && x.Status == ReservationStatus.InHouse)
            : reservations.Where(x => x.Room != null);
    }

    public ExternalDeviceViewModel KeyLockDevice { get; private set; }

    #region Commands

    private NamedCommand _cmdOk;

    public NamedCommand CmdOk => _cmdOk ??= new NamedCommand(SimpleLocalizerMixin.Loc("CmdWriteKeyCard"),
        new DelegateCommand(CmdWriteKeyExecute, CmdWriteKeyCanExecute)).WithKind(CommandKind.Ok);

    /// <summary>
    /// Writing needs both a current card and a resolved lock device; Initialize raises the change
    /// notification once it has resolved the device.
    /// </summary>
    private bool CmdWriteKeyCanExecute() => CurrentKeyCardInfo != null && KeyLockDevice != null;

    private void CmdWriteKeyExecute() {
        var keyCardOperation = new KeyCardOperation(_eventAggregator, _keyLockInterface, _context);
        // Edits the enumerator's current item in place, so the user-chosen dates and a fresh token
        // go to the device; Equals ignores these fields, so position lookups still match.
        var keyCard = CurrentKeyCardInfo.KeyCardInfo;
        keyCard.DateTimeFrom = StartDateTime;
        keyCard.DateTimeTo = EndDateTime;
        keyCard.Token = (string)MiniGuids.MiniGuid.NewGuid();
        // Index 0 makes a new card and any higher index an additional one; e.g. a reservation with
        // three guests in per-guest mode gives New, Additional, Additional.
        keyCardOperation.CreateKeyAsync(keyCard, keyCard.CardIndex > 0 ? CardCreationMode.Additional : CardCreationMode.New);
        keyCardOperation.CmdCardWait.Execute();
    }

    /// <summary>
    /// Only write operations are handled. On error the enumerator is not advanced, so the same card
    /// stays current for another try.
    /// </summary>
    private void OnKeyCardOperationComplete(KeyCardOperation obj) {
        if (obj.OperationType == KeyCardOperation.KeyCardOperationType.WriteCard) {
            if (obj.State == KeyCardOperationState.Error) {
                _context.NotificationsManager.Show(NotificationLevel.Error, SimpleLocalizerMixin.Loc("Creating a key"),
                    SimpleLocalizerMixin.Loc("Key creation error") + obj.State);
                return;
            }

            var cardIndex = CurrentKeyCardInfo.KeyCardInfo.CardIndex;
            var reservationDto = CurrentKeyCardInfo.Reservation;

            // StartDateTime and EndDateTime must both have values here. AccountId takes the guest
            // at the card's index, so a single card per reservation is tied to its first guest.
            var dbKeyCard = new ReservationKeyCard {
                StartDateTime = StartDateTime.Value,
                EndDateTime = EndDateTime.Value,
                RoomTypeId = reservationDto.ActualRoomType?.Id,
                RoomId = reservationDto.Room?.Id,
                ReservationId = reservationDto.Id,
                ExternalDeviceId = KeyLockDevice.Id,
                IsActive = true,
                CardId = obj.KeyCardInfo.CardId,
                Token = obj.KeyCardInfo.Token,
                AccountId = reservationDto.Model.Guests[cardIndex].Id
            };
            // Moving to the next card waits for OnKeyCardInfoSaved, which is passed as the
            // completion callback of the save.
            _context.TaskManager.Execute(
                new Operation(SimpleLocalizerMixin.Loc("Key information saving"), _propertyService.CreateKeyCardAsync(dbKeyCard, true)), OnKeyCardInfoSaved);
        }
    }

    private void OnKeyCardInfoSaved() {
        _context.NotificationsManager.Show(NotificationLevel.Info, SimpleLocalizerMixin.Loc("Creating a key"),
            string.Format(SimpleLocalizerMixin.Loc("Key card for the room {0} successfully written"), CurrentKeyCardInfo.Reservation.RoomCode));
        // The display properties derive from the enumerator's Current and raise no change of their
        // own, so they are notified here by hand. The dates are reset to the next card's computed
        // validity, which replaces any edits.
        if (KeyCardInfoEnumerator.MoveNext()) {
            OnPropertyChanged(nameof(KeyCardIndexNumber));
            OnPropertyChanged(nameof(GenericNo));
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(RoomCode));
            OnPropertyChanged(nameof(CurrentKeyCardInfo));
            StartDateTime = CurrentKeyCardInfo.KeyCardInfo.DateTimeFrom;
            EndDateTime = CurrentKeyCardInfo.KeyCardInfo.DateTimeTo;
        } else {
            // Closing with true reports that every card was written and saved.
            CmdCloseDialog.Execute(true);
        }
        // Re-resolves the lock device, since the next reservation may be in a room served by
        // another device.
        Initialize(CurrentKeyCardInfo.Reservation);
    }
    /// <summary>
    /// Runs KeyCardInfoList again and counts the items before the current one, which relies on the
    /// overridden Equals because each run builds new objects; e.g. the second of three cards gives
    /// 2, the localized word, then 3.
    /// </summary>
    public string KeyCardIndexNumber => (KeyCardInfoList.TakeWhile(x => !Equals(x, CurrentKeyCardInfo)).Count() + 1) + SimpleLocalizerMixin.Loc("from") + KeyCardInfoList.Count();

    #endregion
    /// <summary>
    /// Falls back to the room code when the lock code is null or empty.
    /// </summary>
    private static string GetLockCode(Room room) {
        return !string.IsNullOrEmpty(room.LockCode) ? room.LockCode : room.Code;
    }

    #region Enumerator

    private IEnumerator<ReservationDtoAndKeyCardInfo> _keyCardInfoEnumerator;
    /// <summary>
    /// Built once on first access and rebuilt only when the Mode setter clears the field.
    /// </summary>
    public IEnumerator<ReservationDtoAndKeyCardInfo> KeyCardInfoEnumerator => _keyCardInfoEnumerator ?? (_keyCardInfoEnumerator = KeyCardInfoList.GetEnumerator());

    public ReservationDtoAndKeyCardInfo CurrentKeyCardInfo => KeyCardInfoEnumerator.Current;
    #endregion

    /// <summary>
    /// Lazy iterator that builds new items on every run. Per-guest mode yields one card per guest
    /// with that guest's name and index, so a reservation without guests yields none. Other modes
    /// yield one card per reservation, named after it, with index 0. Mode is read during iteration.
    /// </summary>
    public IEnumerable<ReservationDtoAndKeyCardInfo> KeyCardInfoList {
        get {
            foreach (var reservation in Reservations) {
                if (Mode.Key == IssueMode.NumberOfGuests) {
                    for (var i = 0; i < reservation.Model.Guests.Count; i++) {
                        yield return new ReservationDtoAndKeyCardInfo {
                            Reservation = reservation,
                            KeyCardInfo = CreateKeyCardInfo(reservation,
                                reservation.Model.Guests[i].GetFullName(), i)
                        };
                        if (Mode.Key == IssueMode.One) {
                            break;
                        }
                    }
                } else {
                    yield return new ReservationDtoAndKeyCardInfo {
                        Reservation = reservation,
                        KeyCardInfo = CreateKeyCardInfo(reservation,
                            reservation.Name, 0)
                    };
                }

            }
        }
    }
    private KeyCardInfo CreateKeyCardInfo(ReservationDtoViewModel reservationDtoViewModel, string guestName, int cardIndex) {
        var arrivalDate = reservationDtoViewModel.Status == ReservationStatus.InHouse ? DateTime.Now : reservationDtoViewModel.ArrivalDate;
        var departureDate = reservationDtoViewModel.DepartureDate;
        var lockSettings = _context.CurrentProperty.PropertyConfiguration.Model.KeyLockSettings;
        // In-house guests start now instead of at the booked arrival, and the offsets then widen
        // the window on both sides; e.g. arrival 14:00 with a 2-hour offset opens at 12:00, and
        // departure 12:00 with a 1-hour offset closes at 13:00.
        if (lockSettings.ArrivalTimeOffset != null) {
            arrivalDate -= lockSettings.ArrivalTimeOffset.Value;
        }
        if (lockSettings.DepartureTimeOffset != null) {
            departureDate += lockSettings.DepartureTimeOffset.Value;
        }
        return new KeyCardInfo {
            AccessAreas = [],
            DateTimeFrom = arrivalDate,
            DateTimeTo = departureDate, 
            ExtraData = reservationDtoViewModel.GenericNo,
            RoomNo = GetLockCode(reservationDtoViewModel.Room.Model),
            GuestName = guestName,
            CardIndex = cardIndex,
            RoomComponentsNo = _context.Dictionaries.Room
                .Where(r => r.ParentRoomId == reservationDtoViewModel.Room.Id)
                .Select(c => GetLockCode(c.Model)).ToArray()
        };
    }


    public DictionaryEnumItem<IssueMode, string> Mode {
        get => _issueMode;
        set {
            _issueMode = value;
            // The list restarts under the new mode only while the current item still equals the
            // first item of the rebuilt list; once cards have advanced, the running enumerator is
            // kept.
            if (CurrentKeyCardInfo != null && CurrentKeyCardInfo.Equals(KeyCardInfoList.First())) {
                _keyCardInfoEnumerator = null;
                KeyCardInfoEnumerator.MoveNext();
            }
            OnPropertyChanged();
            OnPropertyChanged(nameof(KeyCardIndexNumber));
        }
    }

    public DateTime? StartDateTime {
        get => _startDateTime;
        set {
            _startDateTime = value;
            OnPropertyChanged();
        }
    }

    public DateTime? EndDateTime {
        get => _endDateTime;
        set {
            _endDateTime = value;
            OnPropertyChanged();
        }
    }

    public string GenericNo => CurrentKeyCardInfo?.Reservation?.GenericNo;
    public string RoomCode => CurrentKeyCardInfo?.Reservation?.RoomCode;
    public string Name => CurrentKeyCardInfo?.KeyCardInfo?.GuestName;


    /// <summary>
    /// A null reservation leaves the device unchanged. Otherwise the workstation picks the device
    /// for the room; if none is found the user is warned and the write command stays disabled.
    /// </summary>
    private void Initialize(ReservationDtoViewModel reservationDto) {
        if (reservationDto == null) {
            return;
        }
        KeyLockDevice = _context.CurrentWorkstation.GetKeyCardDevice(CurrentKeyCardInfo.Reservation.RelocationRoomType, CurrentKeyCardInfo.Reservation.Room);
        CmdOk.RaiseCanExecuteChanged();
        if (KeyLockDevice == null) {
            _context.NotificationsManager.Show(NotificationLevel.Warning, "Key device not found",
                SimpleLocalizerMixin.LocFormat("No device suitable for issue key card for room '{0}' found", CurrentKeyCardInfo.Reservation.RoomCode));
            return;
        }
        _keyLockInterface = KeyLockDevice. BuildInterface<IKeyCardDevice>();
    }

    /// <summary>
    /// Pairs a reservation with the card to write for it. Equality is by value because
    /// KeyCardInfoList builds new instances on each run, and position lookups compare those with
    /// the enumerator's current item.
    /// </summary>
    public class ReservationDtoAndKeyCardInfo {
        public ReservationDtoViewModel Reservation { get; set; }
        public KeyCardInfo KeyCardInfo { get; set; }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            if (obj.GetType() != GetType()) {
                return false;
            }
            return Equals((ReservationDtoAndKeyCardInfo)obj);
        }

        protected bool Equals(ReservationDtoAndKeyCardInfo other) {
            // Compares reservation, room, card id, index and extra data; guest name, token,
            // access areas and validity times are ignored.
            return Equals(Reservation, other.Reservation) && KeyCardInfo.RoomNo == other.KeyCardInfo.RoomNo && KeyCardInfo.CardId == other.KeyCardInfo.CardId && KeyCardInfo.CardIndex == other.KeyCardInfo.CardIndex && KeyCardInfo.ExtraData == other.KeyCardInfo.ExtraData;
        }
    }
}
