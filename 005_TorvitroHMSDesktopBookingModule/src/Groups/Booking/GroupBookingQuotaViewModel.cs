/*
 * Runs the contract (quota) tab of a group booking on top of the shared quota view model. It binds
 * the base class to the first quota of the parent group booking view model and shows the parent's
 * reservations as booking rows. Its commands act on the selected rows or on the whole group:
 * creating bookings, allocating rooms, bulk changes and charges, detaching, moving to another
 * contract, key cards, status transitions and Excel import and export. Server calls run through
 * NotifyableOperationsManager with the parent as container. On completion the parent is refreshed
 * through UpdateModel or MergeModelFromServer, so the parent's model is the state every command
 * shares.
 */
#region #using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DaData.Client;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.BL.Contracts.Folio.Bulk;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Bulk;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Booking.Allocation;
using Torvitro.HMS.Desktop.Common.Booking.Booking.BulkOperations;
using Torvitro.HMS.Desktop.Common.Booking.KeyCards;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings;
using Torvitro.HMS.Desktop.Infrastructure.DaData;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Microsoft.Win32;
using Prism;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Workflow;
using Quirco.SimpleLocalizer;

#endregion

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
    /// <summary>
    /// Quota view model for one group booking; it also implements IActiveAware, so IsActive and
    /// IsActiveChanged report whether this tab is the active view.
    /// </summary>
    public class GroupBookingQuotaViewModel : QuotaViewModel, IActiveAware
    {
        #region Private Fields 

        /// <summary>
        /// Parent view model. It supplies the services, the group model and its Reservations list,
        /// and it receives every refresh and error raised here.
        /// </summary>
        readonly GroupBookingViewModel _groupBooking;

        #endregion

        #region .ctor

        /// <summary>
        /// The group must have at least one quota, because First() throws InvalidOperationException
        /// on an empty list. UpdateModel has to run before the two visibility flags, because they
        /// read Model.
        /// </summary>
        public GroupBookingQuotaViewModel(GroupBookingViewModel groupBooking) : base(groupBooking.Context)
        {
            _groupBooking = groupBooking;
            UpdateModel(_groupBooking.Model.GroupBooking.Quotas.First());
            // Blocks are shown only when quota items exist and NoBlocks is false; a null
            // QuotaItems list counts as none.
            AreBlocksVisible = Model.QuotaItems != null && Model.QuotaItems.Any() && !NoBlocks;
            // Daily prices are only shown when the parent group booking has a default rate.
            AreDailyPricesVisible = groupBooking.DefaultRate != null;
        }

        #endregion

        #region Protected / Private Methods

        /// <summary>
        /// Uses the parent's Reservations list as the source, so rows reflect the group model. Each
        /// reservation is wrapped with the contract item it is bound to (null when unbound), and
        /// CreateNewReservation is the factory for new rows.
        /// </summary>
        protected override NestedObservableCollection<ReservationDto, QuotaItemReservationViewModel> GetReservationsList()
        {
            var res = new NestedObservableCollection<ReservationDto, QuotaItemReservationViewModel>(
                _groupBooking.Model.Reservations,
                r => new QuotaItemReservationViewModel(GetReservationQuotaItem(r), r, Context),
                CreateNewReservation);
            return res;
        }

        /// <summary>
        /// Defaults for a new row are copied from the last booking row when one exists. Otherwise
        /// dates come from the quota DateRange and room type, rate and charge unit from the first
        /// contract item. With no rows and no contract items this gives RoomTypeId 0, RateId null
        /// and StayChargeUnit Night. The row is tied to this quota by QuotaId only, without a quota
        /// item, and gets one placeholder guest.
        /// </summary>
        ReservationDto CreateNewReservation()
        {
            var lastBooking = Bookings?.LastOrDefault()?.Model;
            var res = new ReservationDto
            {
                PropertyId = Model.PropertyId,
                SharedBooking = new SharedBooking
                {
                    QuotaId = Id,
                },
                ArrivalDate = lastBooking?.ArrivalDate ?? DateRange.DateTimeFrom,
                DepartureDate = lastBooking?.DepartureDate ?? DateRange.DateTimeTo,
                StayChargeUnit = lastBooking?.StayChargeUnit ??
                                 ContractItems.FirstOrDefault()?.StayChargeUnit ??
                                 Entities.Dictionaries.StayChargeUnit.Night,
                Guests = new System.Collections.Generic.List<ReservationGuest>
                {
                    new ReservationGuest {FirstName = "Guest"},
                },
                Layout = new Entities.Shared.GuestsLayout(),
                RoomTypeId = lastBooking?.RoomTypeId ?? ContractItems.FirstOrDefault()?.RoomTypeId ?? 0,
                RateId = lastBooking?.RateId ?? (ContractItems.FirstOrDefault()?.Model.RateId),
                Status = Entities.ReservationStatus.Reservation,
            };
            return res;
        }

        /// <summary>
        /// Number of reservations in the parent group, or 0 while its list is null.
        /// </summary>
        public int TotalBookings => _groupBooking.Model.Reservations?.Count ?? 0;

        /// <summary>
        /// Returns null for reservations with no QuotaItemId, and also when the id matches none of
        /// the ContractItems.
        /// </summary>
        QuotaItemViewModel GetReservationQuotaItem(ReservationDto r)
        {
            if (!r.SharedBooking.QuotaItemId.HasValue) return null;
            return ContractItems.FirstOrDefault(ci => ci.Model.Id == r.SharedBooking.QuotaItemId);
        }

        /// <summary>
        /// Adds a row through the booking collection. It does nothing while Bookings is null, for
        /// example right after CmdChangeContract clears it.
        /// </summary>
        protected override void CmdCreateBookingExecute()
        {
            if (this.Bookings != null)
            {
                this.Bookings.AddNewItem(null);
            }
        }

        /// <summary>
        /// Release is offered only for an active quota; returning null means no action. The action
        /// saves the parent and sets ReleaseExtensionBlocks on the outgoing request through the
        /// request-modifier callback.
        /// </summary>
        protected override Action GetReleaseBlocksAction()
        {
            if (!Model.IsActive)
            {
                return null;
            }
            return () =>
            {
                _groupBooking.SaveModel( true, null, r =>
                {
                    r.ReleaseExtensionBlocks = true;
                    return r;
                });
            };
        }

        /// <summary>
        /// Company and paying company are read from the group booking, so the quota cannot hold
        /// values of its own.
        /// </summary>
        public override long? CompanyProfileId => _groupBooking.Model.GroupBooking.CompanyProfileId;  

        public override long? PayingCompanyProfileId => _groupBooking.Model.GroupBooking.PayingCompanyProfileId;

        /// <summary>
        /// Activity editing is switched off in the group context, but contracting stays allowed.
        /// </summary>
        public override bool AllowActivityEdit => false;
        public override bool AllowContracting => true; 
        /// <summary>
        /// Command fields below are created on first access of their property and then reused, so
        /// can-execute state stays tied to a single instance.
        /// </summary>
        NamedCommand _cmdCreateBookings;
        NamedCommand _cmdAllocateRooms;
        NamedCommand _cmdBulkOperations;
        NamedCommand _cmdDetachFromGroup;
        NamedCommand _cmdImportBooking;
        NamedCommand _cmdExportBooking;
        NamedCommand _cmdOpenKeyCardDialog;

        /// <summary>
        /// Also requires the key-card permission, on top of CmdOpenKeyCardDialogCanExecute.
        /// </summary>
        public NamedCommand CmdOpenKeyCardDialog => _cmdOpenKeyCardDialog
            ?? (_cmdOpenKeyCardDialog = new NamedCommand("Key creation".Loc(), new DelegateCommand(CmdOpenKeyCardDialogExecute, CmdOpenKeyCardDialogCanExecute))
                .WithKind(CommandKind.Action)
                .WithIcon(FontAwesome.Key, true)
                .WithExecutePermissions(TorvitroPermission.Booking_CreateKeyCard));

        /// <summary>
        /// Imports guest data from an Excel file into existing reservations; the command has no
        /// can-execute check.
        /// </summary>
        public NamedCommand CmdImportBooking
        {
            get
            {
                return _cmdImportBooking ?? (_cmdImportBooking = new NamedCommand("Import",
                        new DelegateCommand(CmdImportBookingExecute))
                    .WithIcon(FontAwesome.Download));
            }
        }

        /// <summary>
        /// Export is enabled only while the group has reservations; see CmdExportRoomsCanExecute.
        /// </summary>
        public NamedCommand CmdExportBooking
        {
            get
            {
                return _cmdExportBooking ?? (_cmdExportBooking = new NamedCommand("Export",
                        new DelegateCommand(CmdExportBookingExecute, CmdExportRoomsCanExecute))
                    .WithIcon(FontAwesome.Upload));
            }
        }

        /// <summary>
        /// Enabled only when the key-card filter keeps at least one selected reservation and the
        /// current workstation has key card devices.
        /// </summary>
        bool CmdOpenKeyCardDialogCanExecute()
        {
            return SelectedItems != null &&
                   MultiKeyCardDialogViewModel.FilterReservations(SelectedItems).Any() &&
                   Context.CurrentWorkstation.HasKeyCardDevices;
        }

        /// <summary>
        /// Filters the selection again at execution time. One remaining reservation opens the
        /// single key-card dialog and two or more open the multi dialog. Both use the parent's
        /// property and booking services.
        /// </summary>
        void CmdOpenKeyCardDialogExecute()
        {
            if (SelectedItems == null) return;

            List<ReservationDtoViewModel> reservations = MultiKeyCardDialogViewModel
                                                            .FilterReservations(SelectedItems).ToList();

            if (!reservations.Any()) return;

            if (reservations.Count() == 1)
            {
                var dialog = new KeyCardDialogViewModel(reservations?.First(),
                    _groupBooking.Context.PropertyService,
                    _groupBooking.Context.BookingService,
                    Context);
                Context.ModalDialogService. ShowDialog(dialog);
            }
            else
            {
                var dialog = new MultiKeyCardDialogViewModel(reservations,
                    _groupBooking.Context.PropertyService,
                    _groupBooking.Context.BookingService,
                    Context);
                Context.ModalDialogService.ShowDialog(dialog);
            }
        }

        /// <summary>
        /// Enabled only while the quota model is active; the Save kind marks it as a primary
        /// command.
        /// </summary>
        public NamedCommand CmdCreateBookings
        {
            get
            {
                return _cmdCreateBookings ?? (_cmdCreateBookings = new NamedCommand(
                           "CmdCreateBookings".Loc(), 
                           new DelegateCommand(CmdCreateBookingsExecute, () => Model.IsActive))
                       .WithKind(CommandKind.Save));
            }
        }
        public NamedCommand CmdAllocateRooms
        {
            get
            {
                return _cmdAllocateRooms ?? (_cmdAllocateRooms = new NamedCommand(
                           "CmdAssignRooms".Loc(), 
                           new DelegateCommand(CmdAssignRoomsExecute, CmdAllocateRoomsCanExecute)));

            }
        }
        /// <summary>
        /// Opens a dialog that fills in a bulk-change request for the selected reservations.
        /// </summary>
        public NamedCommand CmdBulkOperations
        {
            get
            {
                return _cmdBulkOperations ?? (_cmdBulkOperations = new NamedCommand(
                           "Batch change".Loc(), 
                           new DelegateCommand(CmdBulkOperationsExecute, CmdBulkOperationsCanExecute)));
            }
        }

        NamedCommand _cmdBulkPostCharge;

        /// <summary>
        /// Posts one charge to the folio of every selected reservation and needs the bulk post
        /// charge permission.
        /// </summary>
        public NamedCommand CmdBulkPostCharge => _cmdBulkPostCharge ?? (_cmdBulkPostCharge = new NamedCommand(
            "Bulk post charge".Loc(), 
            new DelegateCommand(CmdBulkPostChargeExecute, CmdBulkPostChargeCanExecute))
            .WithIcon("\uF07A", true)
            .WithToolTip("Bulk post charge to selected bookings".Loc())
            .WithExecutePermissions(TorvitroPermission.Booking_BulkPostCharge));

        public NamedCommand CmdDetachFromGroup
        {
            get
            {
                return _cmdDetachFromGroup ?? (_cmdDetachFromGroup = new NamedCommand(
                           "Detach from group".Loc(),
                           new DelegateCommand(CmdDetachFromGroupExecute, CmdDetachFromGroupCanExecute)));
            }
        }

        /// <summary>
        /// Detaching sends no dialog, only the selected reservations with DetachFromGroup set.
        /// Container is assigned inside the lambda because the operations manager supplies it when
        /// the operation runs. It finishes through BulkOperationComplete like other bulk changes.
        /// SelectedItems is used without a null check, so CmdDetachFromGroupCanExecute is what
        /// guards it.
        /// </summary>
        private void CmdDetachFromGroupExecute()
        {
            var request = new BulkOperationRequest
            {
                Reservations = SelectedItems.Select(s => s.Model).ToList(),
                SourceWorkstationName = Environment.MachineName,
                DetachFromGroup = true
            };

            var opsManager = new NotifyableOperationsManager<BulkOperationResponse, BulkOperationRequest>(Context.TaskManager, Context.ModalDialogService, container: _groupBooking);
            opsManager.ExecuteConfirmableOperationWithNoPayload(c =>
            {
                request.Container = c;
                return new Quirco.Common.Infrastructure.Operations.Operation<BulkOperationResponse>(
                    "Batch change reservations".Loc(), 
                    _groupBooking.Context.BookingService.PerformBulkOperationAsync(request));
            }, BulkOperationComplete, ex => OnError(null, ex));
        }

        private bool CmdDetachFromGroupCanExecute()
        {
            return SelectedItems != null && SelectedItems.Any();
        }

        NamedCommand _cmdChangeContract;

        public NamedCommand CmdChangeContract
        {
            get
            {
                return _cmdChangeContract ?? (_cmdChangeContract = new NamedCommand("Move to other contract".Loc(), 
                    new DelegateCommand(CmdChangeContractExecute, CmdChangeContractCanExecute))
                    .WithIcon("\uF064", true));
            }
        }

        /// <summary>
        /// The dialog picks a target contract item. Once confirmed, each selected reservation's
        /// shared booking is rebound to it locally and nothing goes to the server. HasChanges marks
        /// the group for saving. Clearing Bookings drops rows that were built with the old quota
        /// item in GetReservationsList.
        /// </summary>
        private void CmdChangeContractExecute()
        {
            var dialog = new MoveToContractViewModel(this);
            bool? result = Context.ModalDialogService.ShowDialog(dialog);

            if (result == true && dialog.SelectedItem != null)
            { 
                foreach (var model in SelectedItems)
                {
                    model.Model.SharedBooking.RebindToQuotaItem(dialog.SelectedItem.Model);
                }
                HasChanges = true;
                Bookings = null;
            }
        }

        private bool CmdChangeContractCanExecute()
        {
            return SelectedItems != null && SelectedItems.Any();
        }

        /// <summary>
        /// Bulk changes, contract moves and detaching all require a non-empty selection.
        /// </summary>
        private bool CmdBulkOperationsCanExecute()
        {
            return SelectedItems != null && SelectedItems.Any();
        }
        /// <summary>
        /// Only the request's reservation list and workstation name are set here; the dialog edits
        /// the rest. The operation runs only when the dialog returns true, and cancel or close
        /// leaves everything unchanged.
        /// </summary>
        void CmdBulkOperationsExecute()
        {
            var request = new BulkOperationRequest
            {
                Reservations = SelectedItems.Select(s => s.Model).ToList(),
                SourceWorkstationName = Environment.MachineName
            };
            var dialog = new BulkOperationsViewModel(_groupBooking.Context, request);
            var res = Context.ModalDialogService.ShowDialog(dialog);
            if (res == true)
            {
                var opsManager = new NotifyableOperationsManager<BulkOperationResponse, BulkOperationRequest>(Context.TaskManager, Context.ModalDialogService, container: _groupBooking);
                opsManager.ExecuteConfirmableOperationWithNoPayload(c =>
                {
                    request.Container = c;
                    return new Quirco.Common.Infrastructure.Operations.Operation<BulkOperationResponse>(
                        "Batch change reservations".Loc(), 
                         _groupBooking.Context.BookingService.PerformBulkOperationAsync(request));
                }, BulkOperationComplete,
                ex => OnError(null, ex));
            }
        }

        /// <summary>
        /// The request carries only the folio ids of the selected reservations; the dialog fills in
        /// the charge. Unlike the other operations, failures go to Context.ExceptionHandler, not to
        /// the parent's OnError.
        /// </summary>
        private void CmdBulkPostChargeExecute()
        {
            var request = new BulkPostChargeRequest
            {
                FolioIds = SelectedItems.Select(r => r.Model.FolioId).ToArray(),
            };
            var dialog = new BulkPostChargeViewModel(_groupBooking.Context, _groupBooking.Context.FolioService, request);
            bool? dialogResult = Context.ModalDialogService.ShowDialog(dialog);

            if (dialogResult == true)
            {
                var opsManager = new NotifyableOperationsManager<BulkPostChargeResponse, BulkPostChargeRequest>(Context.TaskManager, Context.ModalDialogService, container: _groupBooking);
                opsManager.ExecuteConfirmableOperationWithNoPayload(c =>
                    {
                        request.Container = c;
                        return new Quirco.Common.Infrastructure.Operations.Operation<BulkPostChargeResponse>(
                            "Bulk post charge to folios".Loc(), 
                            _groupBooking.Context.FolioService.PerformBulkPostChargeOperationAsync(request));
                    }, 
                    (res) =>
                    {
                        CmdBulkPostChargeExecuteOnComplete(request, res);
                    }, 
                    Context.ExceptionHandler);
            }
        }

        private bool CmdBulkPostChargeCanExecute()
        {
            var items = SelectedItems;
            if (items == null)
            {
                return false;
            }
            return items.Any();
        }

        /// <summary>
        /// When some folios fail, the rows whose FolioId is in ErrorFolioIds become the parent's
        /// quota selection, so the user can see which ones failed. The parent then merges from the
        /// server. Example: FoliosCount 10 with 2 error ids reports 8 of 10 at Warning level; with
        /// no errors it reports Information.
        /// </summary>
        void CmdBulkPostChargeExecuteOnComplete(BulkPostChargeRequest request, BulkPostChargeResponse response)
        {
            if (response.ErrorFolioIds.Any())
            {
                var errorItemIds = Bookings.Where(r => response.ErrorFolioIds.Contains(r.FolioId)).Select(b => b.Id).ToArray();
                _groupBooking.UpdateQuotaSelectedItems(errorItemIds);
            }
            _groupBooking.MergeModelFromServer();

            Context.NotificationsManager.Show(response.ErrorFolioIds.Any() ? NotificationLevel.Warning : NotificationLevel.Information,
                "Bulk post charge complete".Loc(),
                "Successfully post charged to {0} of {1} folio(s)".LocFormat(response.FoliosCount - response.ErrorFolioIds.Length, response.FoliosCount));
        }

        /// <summary>
        /// Sends the whole group model and replaces it with the returned model. HasChanges is
        /// cleared because the returned model is now current. The server only schedules the
        /// creation, so the notification says the result arrives later.
        /// </summary>
        private void CmdCreateBookingsExecute()
        {
            var opsManager = new NotifyableOperationsManager<GroupBookingModel>(Context.TaskManager, Context.ModalDialogService, container: _groupBooking);
            opsManager.ExecuteConfirmableOperation(
                container => new Quirco.Common.Infrastructure.Operations.Operation<GroupBookingModel>(
                    "CmdCreateBookingsExecute".Loc(), 
                    _groupBooking.Context.GroupBookingService.CreateBookingsInQuotaAsync(_groupBooking.Model, container), isMain: true),
                mdl =>
                {
                    _groupBooking.UpdateModel(mdl);
                    _groupBooking.HasChanges = false;
                    Context.NotificationsManager.Show(NotificationLevel.ProcessStart, "Mass booking creation".Loc(),
                        "Mass bookings creation is scheduled in background. You will receive notification on complete".Loc());
                },
                ex => OnError(null, ex));
        }

        /// <summary>
        /// Refreshes the parent from the server before reporting. Example: TotalCount 5 with one
        /// error booking id shows 4 of 5 at Warning level.
        /// </summary>
        void BulkOperationComplete(BulkOperationResponse response)
        {
            _groupBooking.MergeModelFromServer();
            Context.NotificationsManager.Show(response.ErrorBookingIds.Any() ? NotificationLevel.Warning : NotificationLevel.Information,
                "Bulk update complete".Loc(),
                "Successfully processed {0} of {1} reservation(s)".LocFormat(response.TotalCount - response.ErrorBookingIds.Length, response.TotalCount));
        }

        /// <summary>
        /// Errors go to the parent's OnError, and its return value is passed back unchanged.
        /// </summary>
        protected override bool OnError(Quirco.Common.Infrastructure.Operations.Operation operation, Exception error)
        {
            return _groupBooking.OnError(operation, error);
        }

        /// <summary>
        /// Keeps the two-way link: the group's Quota points at this model and the model's
        /// GroupBooking points back at the group. The link is skipped while the parent has no
        /// model.
        /// </summary>
        protected override void OnModelUpdated()
        {
            base.OnModelUpdated();
            if (_groupBooking.Model != null)
            {
                _groupBooking.Model.GroupBooking.Quota = this.Model;
                Model.GroupBooking = _groupBooking.Model.GroupBooking;
            }
        }

        /// <summary>
        /// BoundSharedBookings is set to an empty list when null before the group item view model
        /// is built around it.
        /// </summary>
        protected override QuotaItemViewModel BuildQuotaItemViewModel(QuotaItem quotaItem)
        {
            if (quotaItem.BoundSharedBookings == null)
            {
                quotaItem.BoundSharedBookings = new List<SharedBooking>();
            }
            return new GroupBookingQuotaItemViewModel(this, quotaItem, _groupBooking.Context);
        }

        /// <summary>
        /// Order of the result is the menu order. Create bookings appears only for Confirmed or
        /// InHouse groups. The contract, allocation, bulk, detach, key card and Excel commands
        /// appear only when the group has reservations. Status transition commands follow last.
        /// </summary>
        protected override ObservableCollection<ICommand> InitializeMainCommands()
        {
            var res = base.InitializeMainCommands();
            res.Add(CmdCreateBooking);

            var groupStatus = _groupBooking.Model.WorkflowStatus;
            if (groupStatus == GroupBookingStatus.Confirmed || groupStatus == GroupBookingStatus.InHouse)
            {
                res.Add(CmdCreateBookings);
            }
            if (_groupBooking.Model.Reservations != null && _groupBooking.Model.Reservations.Any())
            {
                res.Add(CmdChangeContract);
                res.Add(new SeparatorCommand());
                res.Add(CmdAllocateRooms);
                res.Add(CmdBulkOperations);
                res.Add(CmdBulkPostCharge);
                res.Add(CmdDetachFromGroup);
                res.Add(CmdOpenKeyCardDialog);

                res.Add(new SeparatorCommand());
                res.Add(CmdExportBooking);
                res.Add(CmdImportBooking);
                UpdateBulkOperationsCommands(res);
            }
            return res;
        }

        /// <summary>
        /// Adds mass distribution after the base contract commands.
        /// </summary>
        protected override ObservableCollection<ICommand> InitializeContractCommands()
        {
            var res = base.InitializeContractCommands();
            res.Add(CmdAllocateItems);
            return res;
        }

        private NamedCommand _cmdAllocateItems;
        public NamedCommand CmdAllocateItems
        {
            get
            {
                return _cmdAllocateItems ?? (_cmdAllocateItems = new NamedCommand( "Mass distribution".Loc(),
                        new DelegateCommand(CmdAllocateExecute, CmdAllocateCanExecute)).WithIcon("\uF0C5"));
            }
        }

        /// <summary>
        /// Mass distribution is always enabled.
        /// </summary>
        private bool CmdAllocateCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Opens the allocation dialog with this quota, so it works on this quota's contract items.
        /// </summary>
        private void CmdAllocateExecute()
        {
            var dialog = new Allocation.QuotaItemAllocationViewModel(_groupBooking.Context, this);
            Context.ModalDialogService.ShowDialog(dialog);
        }

        /// <summary>
        /// Builds one command for each status transition that every selected reservation allows.
        /// Transitions from all selected rows are first combined, then kept only if each row lists
        /// them as visible and not denied. Example: row A offers Confirm and Cancel, row B offers
        /// only Cancel, so only Cancel is added. A separator is added whenever the combined set is
        /// non-empty, even if no transition passes.
        /// </summary>
        void UpdateBulkOperationsCommands(ObservableCollection<ICommand> res)
        {
            if (SelectedItems == null) return;
            var toStates = SelectedItems.SelectMany(itm => itm.Model.PossibleStates != null ? itm.Model.PossibleStates : new TransitionDescriptor<ReservationStatus>[0] ).Distinct();

            if (toStates.Any())
                res.Add(new SeparatorCommand());

            foreach (var state in toStates)
            {
                // A row with null PossibleStates fails this check, so any such row in the
                // selection removes every transition.
                if (SelectedItems.All(itm => itm.Model.PossibleStates != null && itm.Model.PossibleStates.Where(s =>s.IsVisible && !s.IsDenied()).Contains(state)))
                {
                    // The transition is passed as the command parameter, and can-execute checks
                    // denial again when the command is evaluated.
                    var cmd = new NamedCommand(state.ActionName,
                        new DelegateCommand<TransitionDescriptor<ReservationStatus>>(MoveToState, descriptor => descriptor != null && !descriptor.IsDenied()), //if descriptor.isDenied cmd is disabled.
                        state);

                    if (state.IsMain)
                    {
                        cmd.WithKind(CommandKind.Save);
                    }

                    if (state.IsDenied())
                    {
                        cmd.ToolTip = string.Join("\n", state.DenyReasons);
                    }

                    res.Add(cmd);
                }
            }
        }

        /// <summary>
        /// Sends the group model, the transition id and the ids of the selected reservations. The
        /// parent is updated from the payload callback, when it has a payload, and again from the
        /// completion callback. Failures reported by the operation go to OnMoveToStateError. An
        /// AggregateException thrown while starting is shown with all inner messages joined.
        /// </summary>
        private void MoveToState(TransitionDescriptor<ReservationStatus> obj)
        {
            try
            {
                var opsManager = new NotifyableOperationsManager<GroupBookingModel>(Context.TaskManager, Context.ModalDialogService, (model) =>
                {
                    if (model.Payload != null)
                    {
                        _groupBooking.UpdateModel(model.Payload);
                    }
                }, container: _groupBooking);
                opsManager.ExecuteConfirmableOperation( 
                container => new Quirco.Common.Infrastructure.Operations.Operation<GroupBookingModel>( 
                    "Change reservation status".Loc(), 
                    _groupBooking.Context.GroupBookingService.ChangeIndividualBookingsStatusAsync( 
                        new ChangeGroupBookingStatusRequest(_groupBooking.Model, obj.TransitionId, container), 
                        SelectedItems.Select(itm => itm.Model.ReservationId).ToList())), model =>
                {
                    _groupBooking.UpdateModel(model);
                }, OnMoveToStateError);
            }
            catch (AggregateException ex)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, "Change reservation status".Loc(),
                    "Reservation status wasn't changed".Loc() + ":\n" + string.Join("; ", ex.InnerExceptions.Select(e => e.Message)) + "\n\n" + "Repeate the operation from an individual booking form".Loc());
            }
        }

        /// <summary>
        /// Shows the failure and returns true to the operations manager.
        /// </summary>
        private bool OnMoveToStateError(Exception ex)
        {
            Context.NotificationsManager.Show(NotificationLevel.Error, "Change reservation status".Loc(),
                "Reservation status wasn't changed".Loc() + ":\n" + ex.Message + "\n\n" + "Repeate the operation from an individual booking form".Loc());
            return true;
        }

        /// <summary>
        /// The dialog receives all group reservations, with the selected rows preselected when
        /// there are any. The parent merges from the server after the dialog closes, whatever the
        /// dialog's result.
        /// </summary>
        private void CmdAssignRoomsExecute()
        {
            var dlg = new AllocateRoomsViewModel(Context,
                _groupBooking.Context.BookingService,
                _groupBooking.Model.Reservations);
            if (SelectedItems != null && SelectedItems.Any())
            {
                dlg.SelectItems(SelectedItems.Select(sb => sb.Model.ReservationId));
            }
            Context.ModalDialogService.ShowDialog(dlg);
            _groupBooking.MergeModelFromServer();
        }

        /// <summary>
        /// Room allocation needs at least one reservation in the group.
        /// </summary>
        private bool CmdAllocateRoomsCanExecute()
        {
            return _groupBooking.Model.Reservations != null && _groupBooking.Model.Reservations.Any();
        }

        /// <summary>
        /// Each spreadsheet row is matched to a reservation by GenericNo. The row is skipped when
        /// no reservation matches, when the guest counts differ or when the main guest is missing.
        /// Problems with document type, authority code or address are recorded but do not stop the
        /// rest of that row. Messages for all rows are gathered and shown together after the valid
        /// rows are applied. Only IOException is caught here.
        /// </summary>
        void CmdImportBookingExecute()
        {
            var ofd = new OpenFileDialog();
            ofd.Filter = "Excel files (*.xlsx)|*.xlsx";

            var errors = new List<string>();
            if (ofd.ShowDialog() != true)
            {
                return;
            }

            try
            {
                var excel = new Groups.ExportImport.BookingImportExcelFile();
                excel.Load(ofd.FileName);

                foreach (var bookingRow in excel.Rows)
                {
                    // The first reservation with this GenericNo is used.
                    var mdl = _groupBooking.Model.Reservations.FirstOrDefault(x => x.GenericNo == bookingRow.GenericNo);
                    if (mdl == null)
                    {
                        errors.Add($"Бронь {bookingRow.GenericNo} не найдена");
                        continue;
                    }
                    if (mdl.Guests.Count != bookingRow.GuestNames.Count)
                    {
                        errors.Add($"Количество гостей для брони {bookingRow.GenericNo} не совпадают");
                        continue;
                    }

                    // Names are assigned by position: the i-th name goes to the i-th guest. This
                    // relies on the count check above.
                    for (int i = 0; i < mdl.Guests.Count; i++)
                    {
                        mdl.Guests[i].SetFullName(bookingRow.GuestNames[i]);
                    }

                    // Gender, birth date, document and address are applied only to the
                    // reservation's main guest.
                    var g = mdl.Guests.FirstOrDefault(guest => guest.Id == mdl.MainGuestId);
                    if (g == null)
                    {
                        errors.Add($"Для брони '{bookingRow.GenericNo}' не найден основной гость");
                        continue;
                    }
                    // Only two gender codes are recognised; any other value, including empty, sets
                    // Sex to null.
                    g.Sex = bookingRow.Gender == "М" ? Gender.Male : (bookingRow.Gender == "Ж" ? Gender.Female : null);

                    // The birth date is copied as read, so an empty cell overwrites the existing
                    // value.
                    g.BirthDate = bookingRow.BirthDate;


                    // Document type is matched by exact name among active types only.
                    var docType = _groupBooking.Dictionaries.DocumentType.GetAllActive()
                        .FirstOrDefault(dt => dt.Name == bookingRow.DocumentTypeName);

                    var docTypeId = docType?.Id;
                    // An empty type name leaves the document untouched. An unknown name adds an
                    // error and also leaves the document untouched.
                    if (!string.IsNullOrEmpty(bookingRow.DocumentTypeName) &&
                        docType == null)
                    {
                        errors.Add($"Для брони '{bookingRow.GenericNo}' не найден тип документа '{bookingRow.DocumentTypeName}'");
                    }
                    else if (!string.IsNullOrEmpty(bookingRow.DocumentTypeName) && docType != null)
                    {
                        // Starts from the reservation's MainGuestDocumentData, or a new
                        // DocumentData when that is null. Series, number, authority and issue date
                        // are overwritten only when the row supplies them.
                        g.DocumentData = mdl.MainGuestDocumentData;
                        if (g.DocumentData == null)
                        {
                            g.DocumentData = new DocumentData();
                        }
                        g.DocumentData.DocumentTypeId = docTypeId;
                        if (!string.IsNullOrEmpty(bookingRow.DocumentSeries))
                        {
                            g.DocumentData.DocumentSeries = bookingRow.DocumentSeries;
                        }
                        if (!string.IsNullOrEmpty(bookingRow.DocumentNumber))
                        {
                            g.DocumentData.DocumentNumber = bookingRow.DocumentNumber;
                        }

                        if (!string.IsNullOrEmpty(bookingRow.DocumentAuthorityOrgan))
                        {
                            // Authority is looked up by code; the found record gives both the
                            // stored code and the issuer text.
                            var authorityOrgan =
                                Context.InfrastructureServiceAsync.AuthorityOrganGetByCode(bookingRow.DocumentAuthorityOrgan);
                            if (authorityOrgan == null)
                            {
                                errors.Add($"Для брони '{bookingRow.GenericNo}' не найден код подразделения '{bookingRow.DocumentAuthorityOrgan}'");
                            }
                            else
                            {
                                g.DocumentData.AuthorityOrganCode = authorityOrgan.AuthorityOrganCode;
                                g.DocumentData.IssuerInfo = authorityOrgan.Name;
                            }
                        }

                        if (bookingRow.DocumentIssueDate != null)
                        {
                            g.DocumentData.IssueDate = bookingRow.DocumentIssueDate;
                        }
                    }
                    if (!string.IsNullOrEmpty(bookingRow.Address))
                    {
                        // Semicolons are removed before the text goes to the DaData address
                        // lookup, and only the first suggestion is used.
                        var address = DaData.GetAddresses(bookingRow.Address.Replace(";", "")).FirstOrDefault();
                        if (address == null)
                        {
                            errors.Add($"Для брони '{bookingRow.GenericNo}' не удалось сопоставить адрес '{bookingRow.Address}'");
                        }
                        else
                        {
                            // Country is matched case-insensitively by name among active
                            // countries; with no match the guest's country is kept.
                            g.Country = Dictionaries.Country.GetAllActive()
                                .FirstOrDefault(c => string.Compare(c.Name, address.data.country, true) == 0)?.Model ?? g.Country;
                            g.Region = address.data.region;
                            g.District = address.data.area;
                            // City type and city fall back to the settlement fields when the city
                            // fields are null.
                            g.SettlementType = address.data.city_type_full ?? address.data.settlement_type_full;
                            g.City = address.data.city ?? address.data.settlement;
                            // For one street type the bare street name is stored; for all others
                            // the name with its type.
                            g.Street = address.data.street_type == "ул" ? address.data.street : address.data.street_with_type;
                            g.HouseNo = address.data.house;
                            g.BuildingNo = address.data.block;
                            g.FlatNo = address.data.flat;
                            g.Zip = address.data.postal_code;
                        }
                    }
                }
                // UpdateModel is rerun on the same model to refresh view state after the in-place
                // edits. HasChanges is set even when errors occurred, so valid rows are saved with
                // the group; nothing is sent here.
                this.UpdateModel(this.Model);
                HasChanges = true;
                if (errors.Any())
                {
                    Context.NotificationsManager.Show(NotificationLevel.Error, "Ошибки импорта", "Следующие брони содержали ошибки: \n" + string.Join("; ", errors));
                }
            }
            catch (IOException ex)
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, "An error while opening the file".Loc(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Address registry is created on first use and shared by later imports.
        /// </summary>
        public DaDataAutocompleteRegistry DaData => _daData ?? (_daData = new DaDataAutocompleteRegistry(Context.TaskManager));

        DaDataAutocompleteRegistry _daData;

        /// <summary>
        /// The default file name uses the group's number. All group reservations are written, and
        /// the saved file is then opened through the shell.
        /// </summary>
        void CmdExportBookingExecute()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = @"Excel files (*.xlsx)|*.xlsx",
                FileName = $"Group #{_groupBooking.GenericNo}.xlsx"
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                var excel = new Groups.ExportImport.ExportBooking(saveFileDialog.FileName, _groupBooking);
                excel.Process(_groupBooking.Model.Reservations);
                Process.Start(new ProcessStartInfo(saveFileDialog.FileName) { UseShellExecute = true });
            }
        }



        bool CmdExportRoomsCanExecute()
        {
            return _groupBooking.Model.Reservations != null && _groupBooking.Model.Reservations.Any();
        }
        /// <summary>
        /// Chooses the contract item dialog title for add versus change.
        /// </summary>
        protected override string GetItemEditTitle(bool isNew)
        {
            return isNew ? "Add a contract item in gourp booking".Loc() : "Change a contract item in group booking".Loc();
        }

        /// <summary>
        /// Set through IActiveAware; the event fires only when the value actually changes.
        /// </summary>
        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value) return;
                _isActive = value;
                IsActiveChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
        public event EventHandler IsActiveChanged;

        /// <summary>
        /// The parent is refreshed from the server before the base class handles the deletion.
        /// </summary>
        protected override void OnQuotaItemDeleted()
        {
            _groupBooking.MergeModelFromServer();
            base.OnQuotaItemDeleted();
        }
        #endregion
    }
}
