/*
 * Drives a modal dialog that writes reservation key cards on the workstation's key card device and
 * can read a card back. The constructor loads the reservation and builds the card validity window
 * from arrival and departure plus the property's key lock offsets. It then finds the device and
 * subscribes to KeyCardDeviceEvent on a private EventAggregator. OK clears the operation list and
 * starts one write. Each successful write event builds a ReservationKeyCard and saves it through
 * the property service, and the save callback starts the next write until NumberOfKeys operations
 * exist. The read command replaces the list with a single read and shows the card's description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Quirco.Common.DeviceIntergration.KeyCard;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
using Quirco.Common.Entities.Permissions;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Torvitro.HMS.Desktop.Common.Booking.KeyCards.MiniGuids;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards
{
    public class KeyCardDialogViewModel : BaseModalDialogViewModel<bool?>
    {
        private readonly IPropertyServiceAsync _propertyService;
        private readonly IBookingServiceAsync _bookingService;
        /// <summary>
        /// Starts true, so the first card written in this dialog uses CreateWithQuery and passes
        /// true to CreateKeyCardAsync; OnKeyCardInfoSaved turns it off.
        /// </summary>
        private bool _shouldCreateNew = true;

        public ViewModelContext Context { get; }

        public KeyCardDialogViewModel(ReservationDtoViewModel reservationDto, IPropertyServiceAsync propertyService,
            IBookingServiceAsync bookingService, ViewModelContext context) : base("Create keys".Loc())
        {
            _propertyService = propertyService;
            _bookingService = bookingService;
            Context = context;
            // The aggregator belongs to this dialog alone and is handed to every KeyCardOperation
            // created here; the subscription below is where their write and read results arrive.
            _eventAggregator = new EventAggregator();
            WritedKeys = new List<ReservationKeyCard>();
            _eventAggregator.GetEvent<KeyCardDeviceEvent>().Subscribe(OnKeyCardOperationComplete);

            // Must run before the device lookup, because GetKeyCardDevice uses the Room and
            // RoomType that Initialize sets; with a null reservation both stay null.
            Initialize(reservationDto);

            KeyLockDevice = Context.CurrentWorkstation?.GetKeyCardDevice(RoomType, Room);

            // Stays null when there is no workstation or device; CmdReadKey's CanExecute checks
            // exactly this field.
            _keyLockInterface = KeyLockDevice?.BuildInterface<IKeyCardDevice>();

            MainCommands.Add(CmdOk);

            WithButton("Close".Loc(), false, CommandKind.Background);
        }

        /// <summary>
        /// Handles only write and read results; other operation types fall through. On an error it
        /// shows a notification with the state and returns without saving or starting another card,
        /// so a multi-card run stops at the failed card.
        /// </summary>
        private void OnKeyCardOperationComplete(KeyCardOperation obj)
        {
            if (obj.OperationType == KeyCardOperation.KeyCardOperationType.WriteCard)
            {
                if (obj.State == KeyCardOperationState.Error)
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error, "Creating a key".Loc(), "Key creation error".Loc() + obj.State, null);
                    return;
                }

                // Dates, room and guest are read from the dialog's current values when the event
                // arrives, while CardId and Token come from the device's reply.
                var key = new ReservationKeyCard
                {
                    StartDateTime = StartDateTime,
                    EndDateTime = EndDateTime,

                    RoomId = Room?.Id,
                    RoomTypeId = RoomType?.Id,
                    ReservationId = ReservationId,
                    ExternalDeviceId = KeyLockDevice.Id,
                    IsActive = true,
                    CardId = obj.KeyCardInfo.CardId,
                    AccountId =SelectedGuest?.GuestId,
                    Token = obj.KeyCardInfo.Token
                };

                // Stores access area codes joined with comma and space, so areas with codes "A"
                // and "B" give "A, B"; the device itself was sent their lock codes.
                if (SelectedAccessAreas != null && SelectedAccessAreas.Any())
                    key.AccessAreas = string.Join(", ", SelectedAccessAreas.Select(a => a.Code));

                // OnKeyCardInfoSaved is the continuation of the save, and the next card is only
                // started from there, so cards are written one after another.
                Context.TaskManager.Execute(
                    new Operation("Key information saving".Loc(), _propertyService.CreateKeyCardAsync(key, ShouldCreateNew)), () => OnKeyCardInfoSaved(key));
            }
            else if (obj.OperationType == KeyCardOperation.KeyCardOperationType.ReadCard)
            {
                if (obj.State == KeyCardOperationState.Error)
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error, "Key reading".Loc(), "Key reading error".Loc() + obj.State, null);
                    return;
                }

                // Replaces the reservation summary with the description read from the card.
                ReservationInfoString = obj.KeyCardInfo.GetCardDescription();
                CmdOk.RaiseCanExecuteChanged();
            }

        }
        public List<ReservationKeyCard> WritedKeys { get; set; }

        private void OnKeyCardInfoSaved(ReservationKeyCard key)
        {
            WritedKeys.Add(key);

            //После первого раза мы всегда только обновляем уже существующую карту (для случаев когда карточка потерялась сменить код и не перевыписывасть ключ)
            ShouldCreateNew = false;

            // KeyCardOperations counts writes started in this run. With NumberOfKeys 3, the first
            // save sees Count 1 and starts a second card, and the third save sees Count 3 and
            // stops.
            if (KeyCardOperations.Count < NumberOfKeys)
                CreateKey();
        }

        private ObservableCollection<AccessAreaViewModel> _selectedAccessAreas;

        public ObservableCollection<AccessAreaViewModel> SelectedAccessAreas
        {
            // Built once on first access from the room or room type; later changes to Room or
            // RoomType do not rebuild it.
            get { return _selectedAccessAreas ?? (_selectedAccessAreas = new ObservableCollection<AccessAreaViewModel>(GetAccessAreas())); }
        }

        /// <summary>
        /// Room access areas take precedence. Room type areas are used only when there is no room
        /// list and the type is house use, and each id is resolved through the access area
        /// dictionary.
        /// </summary>
        private IEnumerable<AccessAreaViewModel> GetAccessAreas()
        {
            if (Room?.Model.AccessAreas != null)
                return Room.Model.AccessAreas.Select(aa => Context.Dictionaries.AccessArea.Get(aa.AccessAreaId));
            if (RoomType != null && RoomType.IsHouseUse && RoomType.Model.AccessAreas != null)
                return RoomType.Model.AccessAreas.Select(aa => Context.Dictionaries.AccessArea.Get(aa.AccessAreaId));
            return new AccessAreaViewModel[0];
        }

        private void CreateKey()
        {
            // The operation is added before KeyCardInfo is built, so CardIndex = Count - 1 is the
            // card's zero-based position in the run: 0 for the first, 1 for the second.
            var keyCardOperation = new KeyCardOperation(_eventAggregator, _keyLockInterface, Context);
            KeyCardOperations.Add(keyCardOperation);

            var accessAreas = new string[0];
            if (SelectedAccessAreas != null && SelectedAccessAreas.Any())
                accessAreas = SelectedAccessAreas.Select(aa => aa.LockCode).ToArray();
            keyCardOperation.CreateKeyAsync(
                new KeyCardInfo
                {
                    AccessAreas = accessAreas,
                    DateTimeFrom = StartDateTime,
                    DateTimeTo = EndDateTime,
                    ExtraData = ReservationGenericNo,
                    RoomNo = GetLockCode(RoomType?.Model, Room?.Model),
                    GuestName = GuestName,
                    CardIndex = KeyCardOperations.Count - 1,
                    RoomComponentsNo = GetRoomComponents(),
                    Token = MiniGuid.NewGuid()
                }
                , ShouldCreateNew ? CardCreationMode.CreateWithQuery : CardCreationMode.OverwriteWithoutQuery);
        }

        /// <summary>
        /// Returns the lock codes of active, undeleted rooms whose parent is the current room, null
        /// without a room, and an empty array when it has no children. A null ParentRoomId becomes
        /// Int64.MinValue, so unparented rooms do not match.
        /// </summary>
        private string[] GetRoomComponents()
        {
            if (Room == null)
                return null;
            return
                Context.Dictionaries.Room.Where(
                        r =>
                            r.IsActive && !r.DeletedDate.HasValue &&
                            (r.ParentRoomId ?? Int64.MinValue) == Room.Id)
                    .Select(c => GetLockCode(c.ParentRoom?.RoomType.Model, c.Model)).ToArray();
        }

        /// <summary>
        /// Fetches the reservation synchronously to get its permissions, then takes the key count
        /// from the layout total.
        /// </summary>
        private void Initialize(ReservationDtoViewModel reservationDto)
        {
            if (reservationDto == null)
                return;

            ReservationDto = reservationDto;

            var bookingModel = _bookingService.GetReservation(reservationDto.Id);
            Permissions = bookingModel.Permissions;

            NumberOfKeys = reservationDto.Layout.Total;
            // In-house guests get cards valid from now, others from arrival. The offsets then
            // widen the window: arrival 14:00 with a 2-hour offset starts at 12:00, and departure
            // 12:00 with a 1-hour offset ends at 13:00.
            StartDateTime = reservationDto.Status == ReservationStatus.InHouse ? DateTime.Now : reservationDto.ArrivalDate;
            EndDateTime = reservationDto.DepartureDate;
            var keySettings = Context.CurrentProperty.PropertyConfiguration.Model.KeyLockSettings;
            if (keySettings.ArrivalTimeOffset.HasValue)
                StartDateTime -= keySettings.ArrivalTimeOffset.Value;
            if (keySettings.DepartureTimeOffset.HasValue)
                EndDateTime += keySettings.DepartureTimeOffset.Value;

            Room = reservationDto.Room;
            // The room type comes from RelocationRoomType, while the summary string below shows
            // the code of the room's own type.
            RoomType = reservationDto.RelocationRoomType;
            ReservationGenericNo = reservationDto.GenericNo;
            GuestName = reservationDto.Name;
            ReservationId = reservationDto.Id;
            ReservationInfoString = "Reseration #{0}: {1}, {2}({3})".LocFormat(reservationDto.GenericNo, reservationDto.Name, Room?.Code, Room?.RoomType?.Code);
        }
        private string _guestName;
        public string GuestName
        {
            get { return _guestName; }
            set
            {
                _guestName = value;
                OnPropertyChanged(nameof(GuestName));
            }
        }

        private long _reservationId;
        public long ReservationId
        {
            get { return _reservationId; }
            set
            {
                _reservationId = value;
                OnPropertyChanged(nameof(ReservationId));
            }
        }

        public ReservationDtoViewModel ReservationDto { get; private set; }

        public IDictionary<PermissionDto, PermissionEvaluationResult> Permissions { get; private set; }

        /// <summary>
        /// Looks up reservation-level permissions from GetReservation. A missing map or entry
        /// yields Forbidden, reassigned because TryGetValue resets result on a miss.
        /// </summary>
        public PermissionEvaluationResult CheckPermission(Permission permission)
        {
            var result = PermissionEvaluationResult.Forbidden;
            if (Permissions == null || !Permissions.TryGetValue(permission, out result))
                result = PermissionEvaluationResult.Forbidden;

            return result;
        }

        private NamedCommand _cmdOk;

        public NamedCommand CmdOk => _cmdOk ?? (_cmdOk = new NamedCommand("CmdWriteKeyCard".Loc(), new DelegateCommand(CmdWriteKeyExecute, CmdWriteKeyCanExecute)).WithKind(CommandKind.Primary));

        /// <summary>
        /// False without a reservation. Otherwise it needs the without-paid-guarantee right, from
        /// the user or the reservation's business rule, and a workstation able to issue for this
        /// room. Beyond that, the reservation must be in house or the user must hold the general
        /// create permission. An in-house reservation thus passes without that general permission.
        /// </summary>
        private bool CmdWriteKeyCanExecute()
        {
            if (ReservationDto == null)
                return false;

            var canCreateKey = ((QuircoPrincipal)Context.SecurityContext.CurrentPrincipal).CheckPermission(TorvitroPermission.Booking_CreateKeyCardForReservations) == PermissionEvaluationResult.Allowed;
            var canIssueWithoutPayedGuarantee = ((QuircoPrincipal)Context.SecurityContext.CurrentPrincipal).CheckPermission(TorvitroPermission.Booking_CreateKeyCardForReservationsWithoutPayedGuarantee) == PermissionEvaluationResult.Allowed || CheckPermission(TorvitroPermission.Booking_CreateKeyCardForReservationsWithoutPayedGuaranteeBusinessRule) == PermissionEvaluationResult.Allowed;
            if (canIssueWithoutPayedGuarantee)
            {
                var canIssue = Context.CurrentWorkstation?.CanIssueKeyCard(RoomType, Room) ?? false;
                return canIssue && (ReservationDto.Status == ReservationStatus.InHouse || canCreateKey);
            }
            return false;
        }

        /// <summary>
        /// Clearing restarts the count at zero for a new run; ShouldCreateNew is not reset, so a
        /// repeated write in the same dialog overwrites without a query.
        /// </summary>
        private void CmdWriteKeyExecute()
        {
            KeyCardOperations.Clear();
            CreateKey();
        }

        #region ReadKey

        private NamedCommand _cmdReadKey;
        public NamedCommand CmdReadKey => _cmdReadKey ?? (_cmdReadKey = new NamedCommand("Read a key".Loc(), new DelegateCommand(CmdReadKeyExecute, () => _keyLockInterface != null)).
            WithKind(CommandKind.Buffer));

        /// <summary>
        /// Replaces any write operations with a single read; its result comes back through
        /// OnKeyCardOperationComplete.
        /// </summary>
        private void CmdReadKeyExecute()
        {
            var keyCardOperation = new KeyCardOperation(_eventAggregator, _keyLockInterface, Context);
            KeyCardOperations.Clear();
            KeyCardOperations.Add(keyCardOperation);
            keyCardOperation.ReadKeyAsync();
        }
        #endregion

        private IEnumerable<ICommand> _secondaryCommands;
        private EventAggregator _eventAggregator;
        private Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings.ReservationGuestViewModel _selectedGuest;
        private ObservableCollection<KeyCardOperation> _keyCardOperations;
        public IEnumerable<ICommand> SecondaryCommands
        {
            get { return _secondaryCommands ?? (_secondaryCommands = new[] { CmdReadKey }); }
        }

        public ExternalDeviceViewModel KeyLockDevice { get; }

        public Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings.ReservationGuestViewModel SelectedGuest
        {
            get { return _selectedGuest; }
            set
            {
                _selectedGuest = value;
                OnPropertyChanged(nameof(SelectedGuest));
            }
        }

        public string ReservationInfoString
        {
            get
            {
                return _reservationInfoString;
            }
            set
            {
                _reservationInfoString = value;
                OnPropertyChanged(nameof(ReservationInfoString));
            }
        }

        /// <summary>
        /// Prefers the room's lock code, then its code, then the room type's shared lock code, then
        /// its code, and returns null with neither. A room with an empty LockCode and Code "101"
        /// gives "101".
        /// </summary>
        public static string GetLockCode(RoomType roomType, Room room)
        {
            if (room != null)
            {
                var code = room.LockCode;
                if (string.IsNullOrEmpty(code)) code = room.Code;
                return code;
            }

            if (roomType != null)
            {
                if (!string.IsNullOrEmpty(roomType.SharedLockCode))
                    return roomType.SharedLockCode;
                return roomType.Code;
            }
            return null;
        }


        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                OnPropertyChanged(nameof(StartDateTime));
            }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                _endDateTime = value;
                OnPropertyChanged(nameof(EndDateTime));
            }
        }

        public string ReservationGenericNo
        {
            get { return _reservationGenericNo; }
            set
            {

                _reservationGenericNo = value;
                OnPropertyChanged(nameof(ReservationGenericNo));
            }
        }

        public int NumberOfKeys
        {
            get { return _numberOfKeys; }
            set { _numberOfKeys = value; OnPropertyChanged(nameof(NumberOfKeys)); }
        }

        public bool ShouldCreateNew
        {
            get { return _shouldCreateNew; }
            set
            {
                _shouldCreateNew = value;
                OnPropertyChanged(nameof(ShouldCreateNew));
            }
        }

        public RoomViewModel Room
        {
            get { return _room; }
            set
            {
                _room = value;
                OnPropertyChanged(nameof(Room));
            }
        }

        public RoomTypeViewModel RoomType
        {
            get { return _roomType; }
            set
            {
                _roomType = value;
                OnPropertyChanged(nameof(RoomType));
            }
        }

        private DateTime _startDateTime;
        private DateTime _endDateTime;
        private RoomViewModel _room;
        private int _numberOfKeys;
        private string _reservationInfoString;
        private string _reservationGenericNo;
        private readonly IKeyCardDevice _keyLockInterface;
        private RoomTypeViewModel _roomType;

        /// <summary>
        /// Created lazily on first access; its count drives the write chaining and CardIndex.
        /// </summary>
        public ObservableCollection<KeyCardOperation> KeyCardOperations => _keyCardOperations ?? (_keyCardOperations=new ObservableCollection<KeyCardOperation>());

    }
}
