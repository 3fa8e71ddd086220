/*
 * Shows a searchable list of reservations loaded from the booking service with the current filter,
 * and offers commands for key cards, bulk updates and bulk charges on the selected rows. Each load
 * keeps the raw reservations in _sourceCollection and builds the displayed rows from them, adding
 * one extra row per non-main guest when that option is on. Server update events mark the list for
 * reloading, and a change of the current property resets the filter. After a bulk operation, the
 * ids of rows that failed are stored before a forced refresh, and OnDataLoaded selects those rows
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Clients.Events;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Folio.Bulk;
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.Commands;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Bulk;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Booking.BulkOperations;
using Torvitro.HMS.Desktop.Common.Booking.KeyCards;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Events;
using Prism.Commands;
using Prism.Events;

using Unity;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels.Attributes;

using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList {
    public class BaseSearchListViewModel : SearchableListViewModelCollection<ReservationDtoViewModel, ReservationDto, BookingFilterViewModel>, INotifyableOperationsStepsBuilder {
        protected readonly BookingModuleViewModel BookingModule;

        /// <summary>
        /// Shared module context that supplies the event aggregator, services, dialogs and
        /// workstation used throughout the list.
        /// </summary>
        readonly BookingModuleViewModelContext _context;

        /// <summary>
        /// Unity builds the list through this constructor, with a default filter tied to the
        /// module's client context.
        /// </summary>
        [InjectionConstructor]
        public BaseSearchListViewModel(BookingModuleViewModel bookingModule)
            : this(bookingModule, new BookingFilterViewModel(bookingModule.Context, bookingModule.Context.ClientContext)) {}

        public BaseSearchListViewModel(BookingModuleViewModel bookingModule, BookingFilter defaultFilter)
            : this(bookingModule, new BookingFilterViewModel(bookingModule.Context, bookingModule.Context.ClientContext, defaultFilter)) {}
        /// <summary>
        /// Every constructor chains here, so both event subscriptions are made exactly once per
        /// instance. UIThread delivery lets the handlers touch the bound collections directly.
        /// </summary>
        public BaseSearchListViewModel(BookingModuleViewModel bookingModule, BookingFilterViewModel filter)
            : base(bookingModule.Context, filter, false) {
            BookingModule = bookingModule;
            _context = BookingModule.Context;
            _context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(OnCurrentPropertyChanged, ThreadOption.UIThread);
            _context.EventAggregator.GetEvent<ReservationUpdatedOnServer>().Subscribe(OnReservationUpdatedOnServer, ThreadOption.UIThread);
        }

        /// <summary>
        /// A reload is needed if any updated id is already listed, or if a subclass decides a new
        /// or changed reservation belongs in the list. When the list is inactive only the flag is
        /// set, and the next unforced Refresh on activation loads the data.
        /// </summary>
        protected virtual void OnReservationUpdatedOnServer(ReservationUpdatedInfo[] obj) {
            if (this.Select(x => x.Id).Intersect(obj.Select(x => x.Id)).Any() || obj.Any(ReservationMatchesList)) {
                NeedReloading = true;
                if (IsActive) {
                    Refresh(false);
                }
            }
        }

        /// <summary>
        /// This base list matches no unlisted reservation, so only updates to bookings already
        /// shown trigger a reload here.
        /// </summary>
        protected virtual bool ReservationMatchesList(ReservationUpdatedInfo reservationListInfo) {
            return false;
        }

        NamedCommand _cmdPrevDate;

        /// <summary>
        /// Created once on first access and cached. Its action is a no-op here unless a subclass
        /// overrides CmdPrevDateExecute.
        /// </summary>
        public NamedCommand CmdPrevDate
            =>
                _cmdPrevDate
                ?? (_cmdPrevDate =
                    new NamedCommand("CmdPreviousDay".Loc(), new DelegateCommand(CmdPrevDateExecute)).WithIcon("\uF060"));

        NamedCommand _cmdNextDate;

        public NamedCommand CmdNextDate =>
            _cmdNextDate
            ?? (_cmdNextDate =
                new NamedCommand("CmdNextDay".Loc(), new DelegateCommand(CmdNextDateExecute)).WithIcon("\uF061"));
        /// <summary>
        /// Starts true so that the first unforced Refresh loads data. OnDataLoaded clears it, and
        /// server updates set it again.
        /// </summary>
        protected bool NeedReloading = true;
        NamedCommand _cmdOpenKeyCardDialog;

        public NamedCommand CmdOpenKeyCardDialog
            =>
                _cmdOpenKeyCardDialog
                ?? (_cmdOpenKeyCardDialog = new NamedCommand("Key creation".Loc(),
                        new DelegateCommand(CmdOpenKeyCardDialogExecute, CmdOpenKeyCardDialogCanExecute))
                    .WithKind(CommandKind.Additional)
                    .WithExecutePermissions(TorvitroPermission.Booking_CreateKeyCard)
                    .WithIcon("\uF084"));

        /// <summary>
        /// Enabled only when something is selected, at least one selected reservation passes the
        /// key card filter, and the workstation reports key card devices.
        /// </summary>
        bool CmdOpenKeyCardDialogCanExecute()
            => SelectedItems != null &&
               MultiKeyCardDialogViewModel.FilterReservations(SelectedItems.OfType<ReservationDtoViewModel>()).Any() &&
               _context.CurrentWorkstation.HasKeyCardDevices;

        /// <summary>
        /// Selected rows are filtered and de-duplicated by Id. Exactly one remaining reservation
        /// opens the single key card dialog, and two or more open the multi dialog.
        /// </summary>
        void CmdOpenKeyCardDialogExecute() {
            if (SelectedItems == null) return;
            var reservations =
                MultiKeyCardDialogViewModel.FilterReservations(SelectedItems.OfType<ReservationDtoViewModel>())
                    .DistinctBy(x => x.Id).ToList();
            if (!reservations.Any()) return;
            if (reservations.Count() == 1) {
                var dialog = new KeyCardDialogViewModel(reservations.First(), _context.PropertyService, _context.BookingService, _context);
                _context.ModalDialogService.ShowDialog(dialog);
            } else {
                var dialog = new MultiKeyCardDialogViewModel(reservations, _context.PropertyService, _context.BookingService, _context);
                _context.ModalDialogService.ShowDialog(dialog);
            }
        }

        /// <summary>
        /// Any property switch resets the filter, whatever the new property id is.
        /// </summary>
        void OnCurrentPropertyChanged(long obj) {
            ResetFilter();
        }

        /// <summary>
        /// Activation and a server update while shown ask without force; they load when the list
        /// needs reloading (not loaded yet, or a listed booking changed on the server).
        /// </summary>
        protected override void Refresh(bool force = true) {
            base.Refresh(force || NeedReloading);
        }

        /// <summary>
        /// Loads using the filter model as it stands when the operation is built, so filter edits
        /// made later need another refresh.
        /// </summary>
        protected override Operation<List<ReservationDto>> GetAllTask()
            =>
                new Operation<List<ReservationDto>>("Load bookings".Loc(),
                    _context.BookingService.GetReservationsAsync(Filter.Model));
        protected virtual void CmdPrevDateExecute() {}
        protected virtual void CmdNextDateExecute() {}

        /// <summary>
        /// Converts the list row into a booking model and opens it through OpenBookingCommand in a
        /// new BookingViewModel.
        /// </summary>
        protected override void CmdOpenItemExecute(ReservationDtoViewModel viewModel) {
            var selectedBooking = viewModel.ToBookingModel();

            var bookingVm = new BookingViewModel(BookingModule, selectedBooking, _context);
            var command = new OpenBookingCommand(BookingModule, bookingVm);
            command.Execute();
        }

        /// <summary>
        /// The total sums the stay amount over every loaded booking sharing the same SharedBooking
        /// id. A booking with no shared booking totals only its own stay amount.
        /// </summary>
        protected override ReservationDtoViewModel BuildViewModel(ReservationDto model)
            =>
                new ReservationDtoViewModel(model, Context) {
                    TotalLocalCurrencyStayAmount = _sourceCollection?
                        .Where(r => model.SharedBooking == null
                            ? r.SharedBooking == null && r.ReservationId == model.ReservationId
                            : r.SharedBooking?.Id == model.SharedBooking.Id)
                        .Sum(r => r.LocalCurrencyStayAmount) ?? 0m
                };
        protected override ReservationDto CreateModel() => new ReservationDto();

        /// <summary>
        /// Raw reservations from the last load, without the extra guest rows. Bulk change requests
        /// and stay totals read from this.
        /// </summary>
        ICollection<ReservationDto> _sourceCollection;

        /// <summary>
        /// Ids to select after the next load in place of the current selection. They are set by
        /// bulk completion handlers and consumed once by OnDataLoaded.
        /// </summary>
        long[] _preserveSelectedItems;

        /// <summary>
        /// The current selection's reservation ids are captured before the base call replaces the
        /// items, so the same bookings can be selected again in the new rows.
        /// </summary>
        protected override void OnDataLoaded(ICollection<ReservationDto> sourceCollection) {
            NeedReloading = false;
            long[] preservedIds = SelectedItems.OfType<ReservationDtoViewModel>()
                        .Select(r => r.Model.ReservationId).Distinct().ToArray();
            // Assigned before base.OnDataLoaded so that any view models built during that call
            // total their stay amounts over the new data rather than the previous load.
            _sourceCollection = sourceCollection.ToList();
            base.OnDataLoaded(TransformToReservationGuests(_sourceCollection).ToList());
            // Pending ids from a bulk operation take priority over the captured selection and are
            // cleared so they apply to one load only. An empty array clears the selection
            // entirely.
            if (_preserveSelectedItems != null) {
                preservedIds = _preserveSelectedItems;
                _preserveSelectedItems = null;
            }
            if (preservedIds != null) {
                SelectedItems.Clear();
                // Ids missing from the new items are dropped. If several rows share an id, only
                // the first match is selected.
                foreach (var reservationId in preservedIds) {
                    var r = Items.FirstOrDefault(i => i.Id == reservationId);
                    if (r != null) SelectedItems.Add(r);
                }
            }
        }

        /// <summary>
        /// A lazy iterator, so ShowEachGuestInReservation is read when enumeration starts. Callers
        /// use ToList right away, so the value at call time applies. A null source yields no rows.
        /// </summary>
        private IEnumerable<ReservationDto> TransformToReservationGuests(IEnumerable<ReservationDto> sourceCollection) {
            var showEachGuest = ShowEachGuestInReservation;
            if (sourceCollection != null) {
                foreach (var res in sourceCollection) {
                    yield return res;
                    // Example: guests A (main), B and C produce the original row, then a copy
                    // named after B with B moved first, then a copy for C with C moved first.
                    if (showEachGuest && res.Guests != null && res.Guests.Count > 0) {
                        foreach (var guest in res.Guests) {
                            if (guest.Id != res.MainGuestId) {
                                var resCopy = (ReservationDto)res.Clone();
                                resCopy.IsVirtualGuest = true;
                                resCopy.ReservationName = NamesFormatter.GetFullName(guest.LastName, guest.FirstName,
                                    guest.MiddleName);
                                // A new list is built so that reordering the copy's guests leaves
                                // the original reservation's guest list untouched.
                                resCopy.Guests = new List<Torvitro.HMS.Entities.ReservationGuest>(res.Guests);
                                // FindIndex uses object.Equals, so the first guest equal to the
                                // current one is moved to the front. Its gender and birth date
                                // become the copy's main guest data.
                                var index = resCopy.Guests.FindIndex(x => object.Equals(x, guest));
                                var mainGuest = resCopy.Guests[index];
                                resCopy.MainGuestGender = mainGuest.Sex;
                                resCopy.BirthDate = mainGuest.BirthDate;
                                resCopy.Guests.RemoveAt(index);
                                resCopy.Guests.Insert(0, mainGuest);
                                yield return resCopy;
                            }
                        }
                    }
                }
            }
        }

        bool _showEachGuestInReservation = true;

        /// <summary>
        /// Rebuilds the displayed rows from the cached source without calling the server. It goes
        /// straight to base.OnDataLoaded, so NeedReloading and selection restoring are skipped.
        /// Before any load it produces an empty list.
        /// </summary>
        public bool ShowEachGuestInReservation {
            get { return _showEachGuestInReservation; }
            set {
                _showEachGuestInReservation = value;
                OnPropertyChanged(nameof(ShowEachGuestInReservation));
                base.OnDataLoaded(TransformToReservationGuests(_sourceCollection).ToList());
            }
        }

        /// <summary>
        /// Navigation entry point. A null argument leaves that filter part unchanged, and only a
        /// given showEachGuestInReservation rebuilds the rows.
        /// </summary>
        [NavigationMethod(typeof(BookingModuleViewModel))]
        public void SetFilter(DateTime? bookingDateFrom = null, DateTime? bookingDateTo = null, bool? showEachGuestInReservation = null, string query = null) {
            if (bookingDateFrom != null)
                Filter.BookingDateFrom = bookingDateFrom;
            if (bookingDateTo != null)
                Filter.BookingDateTo = bookingDateTo;
            if (query != null)
                Filter.Query = query;
            if (showEachGuestInReservation != null)
                ShowEachGuestInReservation = showEachGuestInReservation.Value;
        }

        private ObservableCollection<NamedCommand> _contextCommands;
        /// <summary>
        /// Built on first access and cached, so the handler inside InitializeContextCommands is
        /// attached once per instance.
        /// </summary>
        public ObservableCollection<NamedCommand> ContextCommands => _contextCommands ?? (_contextCommands = InitializeContextCommands());

        protected virtual ObservableCollection<NamedCommand> InitializeContextCommands() {
            var result = new List<NamedCommand>();
            // The key card command is offered only when the workstation returns a key card device
            // for null arguments. It is checked once when the menu is built.
            if (_context.CurrentWorkstation.GetKeyCardDevice(null, null) != null) {
                result.Add(CmdOpenKeyCardDialog);
            }
            var cmdBulkChange = new NamedCommand("Bulk reservations update".Loc(), new DelegateCommand(CmdBulkChangeExecute, CmdBulkChangeCanExecute))
                .WithIcon("\uF044").WithToolTip("Update selected bookings (comments, tags etc.)".Loc())
                .WithExecutePermissions(TorvitroPermission.Booking_BulkChange);
            result.Add(cmdBulkChange);
            var cmdBulkPostCharge = new NamedCommand("Bulk post charge".Loc(), new DelegateCommand(CmdBulkPostChargeExecute, CmdBulkPostChargeCanExecute))
                .WithIcon("\uF07A").WithToolTip("Bulk post charge to selected bookings".Loc())
                .WithExecutePermissions(TorvitroPermission.Booking_BulkPostCharge);
            result.Add(cmdBulkPostCharge);
            // Every selection change requeries CanExecute for all context commands. The null check
            // covers changes that arrive before the built collection is stored in
            // _contextCommands.
            SelectedItems.CollectionChanged += delegate {
                if (_contextCommands?.Any() == true) {
                    foreach (var cmd in _contextCommands) {
                        cmd.RaiseCanExecuteChanged();
                    }
                }
            };
            return new ObservableCollection<NamedCommand>(result);
        }

        /// <summary>
        /// Reservations come from _sourceCollection matched by id, so a booking selected through
        /// both its own row and extra guest rows is sent once.
        /// </summary>
        private void CmdBulkChangeExecute() {
            var selectedIds = SelectedItems.OfType<ReservationDtoViewModel>()
                       .Select(x => x.Id).Distinct().ToList();
            var request = new BulkOperationRequest {
                Reservations = _sourceCollection.Where(x => selectedIds.Contains(x.ReservationId)).ToList(),
                SourceWorkstationName = Environment.MachineName
            };

            var dialog = new BulkOperationsViewModel(BookingModule.Context, request);
            var dialogResult = Context.ModalDialogService.ShowDialog(dialog);
            // Only a confirmed dialog runs the operation. The confirmation container is attached
            // to the request before each service call, so a repeated call after confirmation
            // carries the user's answers.
            if (dialogResult == true) {
                new NotifyableOperationsManager<BulkOperationResponse, BulkOperationRequest>(Context.TaskManager, Context.ModalDialogService, operationsStepsBuilder:this)
                    .ExecuteConfirmableOperationWithNoPayload(c => {
                        request.Container = c;
                        return new Operation<BulkOperationResponse>("Batch change reservations".Loc(),
                            BookingModule.Context.BookingService.PerformBulkOperationAsync(request));
                    }, res => {
                        CmdBulkChangeExecuteOnComplete(request, res);
                    }, Context.ExceptionHandler);
            }
        }

        /// <summary>
        /// Failed booking ids become the selection after the forced reload. Example: TotalCount 10
        /// with 2 errors shows a warning, "8 of 10", and selects the 2 failed bookings.
        /// </summary>
        private void CmdBulkChangeExecuteOnComplete(BulkOperationRequest request, BulkOperationResponse response) {
            _preserveSelectedItems = response.ErrorBookingIds;
            Refresh(true);
            Context.NotificationsManager.Show(response.ErrorBookingIds.Any() ? NotificationLevel.Warning : NotificationLevel.Success,
                "Bulk update complete".Loc(),
               "Successfully processed {0} of {1} reservation(s)".LocFormat(response.TotalCount - response.ErrorBookingIds.Length, response.TotalCount));
        }

        /// <summary>
        /// Only requires some selection; the dialog and the server decide which bookings qualify.
        /// </summary>
        private bool CmdBulkChangeCanExecute() {
            return SelectedItems?.Any() == true;
        }

        /// <summary>
        /// Distinct folio ids stop two rows of the same folio, such as extra guest rows, from being
        /// charged twice.
        /// </summary>
        private void CmdBulkPostChargeExecute() {
            var folioIds = SelectedItems.OfType<ReservationDtoViewModel>().Select(x => x.FolioId).Distinct().ToArray();
            var request = new BulkPostChargeRequest {
                FolioIds = folioIds
            };
            var dialog = new BulkPostChargeViewModel(Context, BookingModule.Context.FolioService, request);
            var dialogResult = Context.ModalDialogService.ShowDialog(dialog);
            if (dialogResult == true) {
                new NotifyableOperationsManager<BulkPostChargeResponse, BulkPostChargeRequest>(Context.TaskManager, Context.ModalDialogService, operationsStepsBuilder:this)
                    .ExecuteConfirmableOperationWithNoPayload(c => {
                        request.Container = c;
                        return new Operation<BulkPostChargeResponse>("Bulk post charge to folios".Loc(),
                            BookingModule.Context.FolioService.PerformBulkPostChargeOperationAsync(request));
                    }, res => {
                        CmdBulkPostChargeExecuteOnComplete(request, res);
                    }, Context.ExceptionHandler);
            }
        }

        private bool CmdBulkPostChargeCanExecute() {
            return SelectedItems?.Any() == true;
        }

        /// <summary>
        /// The empty array means a fully successful run clears the selection after reload.
        /// Otherwise every current row whose folio failed stays selected. Example: 5 folios with 1
        /// error shows "4 of 5" as a warning.
        /// </summary>
        private void CmdBulkPostChargeExecuteOnComplete(BulkPostChargeRequest request, BulkPostChargeResponse response) {
            _preserveSelectedItems = new long[0];
            if (response.ErrorFolioIds.Any()) {
                var preservedReservations =
                    Items.Where(r => response.ErrorFolioIds.Contains(r.FolioId)).Select(r => r.Id).ToArray();
                _preserveSelectedItems = preservedReservations;
            }
            Refresh(true);
            Context.NotificationsManager.Show(response.ErrorFolioIds.Any() ? NotificationLevel.Warning : NotificationLevel.Success,
                "Bulk post charge complete".Loc(),
               "Successfully post charged to {0} of {1} folio(s)".LocFormat(response.FoliosCount - response.ErrorFolioIds.Length, response.FoliosCount));
        }

        /// <summary>
        /// Supplies no custom wizard step for any notification raised by the bulk operations
        /// started here.
        /// </summary>
        public NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData = null) {
            return null;
        }
    }
}
