/*
 * Runs a modal dialog that assigns rooms to a caller-supplied list of reservation DTOs. Items
 * wraps that list in ReservationDtoViewModel objects. SelectedItems copies membership onto each
 * wrapper's IsSelected flag and refreshes command availability. CmdAllocateRooms validates the
 * filter, then sends every item model and the filter model to the booking service. It writes the
 * returned DTOs back into the source list by position, counts the ones whose RoomId changed, and
 * rebuilds Items. CmdApply saves the source list as a confirmable operation and closes on success;
 * CmdClose raises CmdClosedExecuted for the dialog host.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Prism.Commands;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using System;
using Quirco.SimpleLocalizer;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Formatting;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.BL.Contracts.Async;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.Desktop.Common.Booking.Booking.Allocation
{
    public class AllocateRoomsViewModel : ViewModel, IBaseModalDialogViewModel
    {
        private readonly ViewModelContext _context;
        private readonly IBookingServiceAsync _bookingService;
        private readonly AllocationRoomFilter _filterModel;
        /// <summary>
        /// This is the caller's list object itself. CmdAllocateExecute replaces its elements in
        /// place, and CmdApplyExecute saves it.
        /// </summary>
        private readonly List<ReservationDto> _sourceItems;
        private NamedCommand _cmdAllocateRooms;
        private NamedCommand _cmdApply;
        private NamedCommand _cmdClearRooms;
        private NamedCommand _cmdClose;
        private NamedCommand _cmdResetFilter;
        private AllocateRoomsFilterViewModel _filter;
        private ObservableCollection<ReservationDtoViewModel> _items;
        private ObservableCollection<ReservationDtoViewModel> _selectedItems;

        public AllocateRoomsViewModel(
            ViewModelContext context,             
            IBookingServiceAsync bookingService,
            List<ReservationDto> sourceItems)
        {
            _context = context;
            _bookingService = bookingService;
            _sourceItems = sourceItems;
            // Each dialog instance starts from a fresh filter model. Filter is built over this
            // object, which is also the one passed to AllocateRoomsAsync.
            _filterModel = new AllocationRoomFilter();
        }

        public AllocateRoomsFilterViewModel Filter
        {
            get { return _filter ?? (_filter = new AllocateRoomsFilterViewModel(_context, _filterModel)); }
        }

        public IEnumerable<RoomViewModel> AvailableRooms
        {
            get
            {
                return _context.Dictionaries.Room.GetAllActive();
            }
        }

        public Torvitro.HMS.Desktop.Infrastructure.Dictionaries.DictionaryRegistry Dictionaries =>_context.Dictionaries;

        public ObservableCollection<ReservationDtoViewModel> Items
        {
            get
            {
                // Items is built lazily from the current _sourceItems. Setting _items to null
                // makes the next read rebuild it with new wrapper objects.
                return _items ?? (_items = new ObservableCollection<ReservationDtoViewModel>(_sourceItems.Select(itm => new ReservationDtoViewModel(itm, _context))));
            }
        }

        /// <summary>
        /// Reservations are matched by ReservationId. Ids with no matching item are skipped, and an
        /// id listed twice adds the same wrapper twice.
        /// </summary>
        public void SelectItems(IEnumerable<long> reservationIds)
        {
            if (Items != null)
            {
                foreach (var res in reservationIds)
                {
                    var model = Items.FirstOrDefault(itm => itm.Model.ReservationId == res);
                    if (model != null)
                    {
                        SelectedItems.Add(model);
                    }
                }
            }
        }

        public ObservableCollection<ReservationDtoViewModel> SelectedItems
        {
            get
            {
                if (_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<ReservationDtoViewModel>();
                    // The handler is attached once, when the collection is first created.
                    _selectedItems.CollectionChanged += SelectedItemsChanged;
                }
                return _selectedItems;
            }
        }

        /// <summary>
        /// Removed items get IsSelected false and added items get true. ObservableCollection.Clear
        /// raises Reset with no OldItems, so the flags of cleared items stay as they were.
        /// </summary>
        private void SelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ReservationDtoViewModel model in e.OldItems)
                {
                    model.IsSelected = false;
                }
            }
            if (e.NewItems != null)
            {
                foreach (ReservationDtoViewModel model in e.NewItems)
                {
                    model.IsSelected = true;
                }
            }
            RaiseCanExecuteChanged();
        }

        public NamedCommand CmdAllocateRooms
        {
            get
            {
                // The command needs the Booking_AssigningRoom permission to execute. It can
                // execute only when Items is non-empty.
                return _cmdAllocateRooms ?? (_cmdAllocateRooms =
                    new NamedCommand(
                        "CmdAllocateRooms".Loc(),
                        new DelegateCommand(CmdAllocateExecute, CmdAllocateCanExecute))
                            .WithKind(CommandKind.Primary)
                            .WithIcon("\uF084", false)
                            .WithExecutePermissions(new[] {TorvitroPermission.Booking_AssigningRoom}));
            }
        }

        public NamedCommand CmdApply
        {
            get
            {
                return _cmdApply ?? (_cmdApply =
                    new NamedCommand(
                        "Apply".Loc(),
                        new DelegateCommand(
                            CmdApplyExecute,
                            CmdApplyCanExecute))
                        .WithDefaultFlag()
                        .WithKind(CommandKind.Main));
            }
        }

        private bool CmdApplyCanExecute()
        {
            // Apply depends only on there being items, not on any selection.
            return Items.Count > 0;
        }

        public NamedCommand CmdClose
        {
            get
            {
                return _cmdClose ?? (_cmdClose =
                    new NamedCommand(
                        "Cancel".Loc(),
                        new DelegateCommand(CmdClosedExecute)));
            }
        }

        public NamedCommand CmdClearRooms
        {
            get
            {
                return _cmdClearRooms ?? (_cmdClearRooms =
                    new NamedCommand(
                        "Clear rooms assignment".Loc(),
                        new DelegateCommand(CmdClearRoomsExecute, CmdClearRoomsCanExecute))
                    .WithToolTip("Clear assigned rooms for checked reservations".Loc()));
            }
        }

        private bool CmdClearRoomsCanExecute()
        {
            return SelectedItems.Any();
        }

        /// <summary>
        /// Only items whose status is ReservationStatus.Reservation lose their room. All other
        /// selected items are left untouched.
        /// </summary>
        private void CmdClearRoomsExecute()
        {
            foreach (var item in SelectedItems)
            {
                if (item.Status == ReservationStatus.Reservation)
                {
                    item.Room = null;
                }
            }
        }

        public NamedCommand CmdResetFilter
        {
            get
            {
                return _cmdResetFilter ?? (_cmdResetFilter =
                    new NamedCommand(
                        "Clear filter".Loc(),
                        new DelegateCommand(CmdResetFilterExecute)))
                        .WithIcon("\uF00D", true);
            }
        }

        private void CmdResetFilterExecute()
        {
            Filter.ResetFilter();
        }

        public event EventHandler CmdClosedExecuted;

        private void CmdApplyExecute()
        {
            // On success the operation calls CmdClosedExecute, which closes the dialog. On failure
            // the error callback shows the full exception text as an error notification.
            var nof = new NotifyableOperationsManager(_context.TaskManager, _context.ModalDialogService);


            nof.ExecuteConfirmableOperation(
                container =>
                    new Operation("RoomsAreAllocated".Loc(),
                        _bookingService.SaveAllocationsAsync(_sourceItems, container)),
                CmdClosedExecute,
                ex =>
                {
                    _context.NotificationsManager.Show(NotificationLevel.Error, "An error with rooms assignment".Loc(),
                        ex.ToString());
                    return true;
                });
        }

        /// <summary>
        /// If the filter fails validation, the method returns before the service is called. Only
        /// AggregateException is caught here.
        /// </summary>
        private async void CmdAllocateExecute()
        {
            if (!Filter.Validate())
            {
                return;
            }
            try
            {
                var operation =
                    new Operation<List<ReservationDto>>("Rooms assignment".Loc(),
                        _bookingService.AllocateRoomsAsync(
                            Items.Select(a => a.Model).ToList(),
                            _filterModel));
                List<ReservationDto> res = await _context.TaskManager.Execute(operation);
                int count = 0;
                // Results are paired with source items by index. For example, with three
                // reservations whose returned RoomId differs at positions 0 and 2, count is 2, and
                // all three entries are replaced.
                for (int i = 0; i < res.Count; i++)
                {
                    if (res[i].RoomId != _sourceItems[i].RoomId)
                    {
                        count++;
                    }
                    _sourceItems[i] = res[i];
                }
                _context.NotificationsManager.Show(NotificationLevel.Info, "Rooms assignment".Loc(), "Successfully  assigned:".Loc() + NumbersFormatter.GetNumberFormattedNoun(count, "reservation".Loc(), "someBooking".Loc(), "manyBookings".Loc()));
                // Clearing the cached collection and raising PropertyChanged makes bindings
                // re-read Items. Items then rebuilds wrappers from the updated source list.
                // SelectedItems still holds the previous wrapper objects.
                _items = null;
                OnPropertyChanged(nameof(Items));
            }
            catch (AggregateException aex)
            {
                _context.NotificationsManager.Show(NotificationLevel.Error, "Rooms assignment".Loc(), "Failed to assign room".Loc() + ":\n" + string.Join("; ", aex.InnerExceptions.Select(e => e.Message)));
            }
        }

        private bool CmdAllocateCanExecute()
        {
            return Items.Count > 0;
        }


        private void CmdClosedExecute()
        {
            // The dialog host closes in response to this event. Both Cancel and a successful Apply
            // route through here.
            CmdClosedExecuted?.Invoke(this, new EventArgs());
        }

        private IEnumerable<ICommand> _mainCommands;

        /// <summary>
        /// The dialog's main buttons are Apply and Cancel, and the only secondary command is clear
        /// rooms. Allocate and reset filter are exposed as separate properties.
        /// </summary>
        public IEnumerable<ICommand> MainCommands => _mainCommands ?? (_mainCommands = new NamedCommand[] { CmdApply, CmdClose });

        private IEnumerable<ICommand> _secondaryCommands;
        public IEnumerable<ICommand> SecondaryCommands => _secondaryCommands ?? (_secondaryCommands = new NamedCommand[] { CmdClearRooms});

        /// <summary>
        /// This is called on every selection change, because clear rooms is enabled only while
        /// SelectedItems is non-empty.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            CmdAllocateRooms.RaiseCanExecuteChanged();
            CmdApply.RaiseCanExecuteChanged();
            CmdClearRooms.RaiseCanExecuteChanged();
        }
    }
}
