/*
 * A folio view model base that adds auto-transfer instructions, a pay-master mass transfer command
 * and a forecast preview built from a server dry run. The add/update, delete and annul methods
 * each queue a FolioServiceRequest on the task manager. On success they push the returned folio
 * into the owner through UpdateModel and set HasChanges from DataSaved. On every model update the
 * cached dry run and preview are dropped, and a new dry run may be requested; its result feeds
 * TransactionsPreview, which can replace the shown transaction list and drives ExpectedPayments.
 * Selections made in the shown list are mapped back to the origin transactions by model equality.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Prism.Commands;

namespace Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer
{
    /// <summary>
    /// Specifies all operations that could be done with <see cref="FolioViewModel"/> that support auto transfer.
    /// </summary>
    /// <typeparam name="TOwnerModel">Type of the owner model, that contains this folio.</typeparam>
    /// <typeparam name="TOwnerViewModel">Type of the owner ViewModel, that contains this folio.</typeparam>
    public abstract class FolioWithAutoTransferViewModel<TOwnerViewModel, TOwnerModel> :
        FolioViewModel<TOwnerViewModel, TOwnerModel>
        where TOwnerViewModel : ViewModel<TOwnerModel>, IFolioOwnerViewModel<FolioViewModel> where TOwnerModel : IHasFolio
    {
        /// <summary>
        /// Created on first read of AutoTransferConfiguration; the setter can replace it, including
        /// with null, which causes a fresh instance on the next read.
        /// </summary>
        private AutoTransferConfigurationViewModel<TOwnerViewModel, TOwnerModel> _autoTransferConfiguration;
        /// <summary>
        /// Cache for GetFolioLevelAutoTransferPermissions; null until
        /// FolioLevelAutoTransferPermissions is first read.
        /// </summary>
        private AutoTransferCommandPermissions _folioLevelAutoTransferPermissions;
        /// <summary>
        /// Cache for GetInstructionLevelAutoTransferPermissions; null until
        /// InstructionLevelAutoTransferPermissions is first read.
        /// </summary>
        private AutoTransferCommandPermissions _instructionLevelAutoTransferPermissions;
        /// <summary>
        /// Preview list built from _autoTransferDryRun; null means it is rebuilt on the next read
        /// of TransactionsPreview.
        /// </summary>
        private List<TransactionViewModel> _transactionsPreview;
        /// <summary>
        /// Backing collection whose CollectionChanged event mirrors UI selection into
        /// SelectedTransactions.
        /// </summary>
        private ObservableCollection<TransactionViewModel> _selectedTransactionsInternal;

        /// <summary>
        /// Supplied by subclasses; read through the cached InstructionLevelAutoTransferPermissions
        /// property.
        /// </summary>
        protected abstract AutoTransferCommandPermissions GetInstructionLevelAutoTransferPermissions();

        /// <summary>
        /// Supplied by subclasses; read through the cached FolioLevelAutoTransferPermissions
        /// property.
        /// </summary>
        protected abstract AutoTransferCommandPermissions GetFolioLevelAutoTransferPermissions();

        protected FolioWithAutoTransferViewModel(TOwnerViewModel owner, IFolioServiceAsync folioService,
            ViewModelContext context, PrintableFormDtoType? printableFormType, IReportFactory reportFactory,
            PaymentProcessorFactory paymentProcessorFactory) : base(owner, folioService, context, printableFormType, reportFactory, paymentProcessorFactory)
        {
        }

        [ChildViewModel(CleaningType = ViewModelCleaningType.All)]
        public AutoTransferConfigurationViewModel<TOwnerViewModel, TOwnerModel> AutoTransferConfiguration
        {
            get
            {
                if (_autoTransferConfiguration == null)
                {
                    // The configuration receives this folio, the context and the folio service.
                    _autoTransferConfiguration = new AutoTransferConfigurationViewModel<TOwnerViewModel, TOwnerModel>(this, Context, FolioService);
                }
                return _autoTransferConfiguration;
            }
            set { _autoTransferConfiguration = value; }
        }

        protected internal AutoTransferCommandPermissions InstructionLevelAutoTransferPermissions
        {
            get
            {
                if (_instructionLevelAutoTransferPermissions == null)
                {
                    // Computed once and reused; if the override returns null, it is called again
                    // on every read.
                    _instructionLevelAutoTransferPermissions = GetInstructionLevelAutoTransferPermissions();
                }
                return _instructionLevelAutoTransferPermissions;
            }
        }

        /// <summary>
        /// Same caching as the instruction-level property, written with ??; a null result is not
        /// cached.
        /// </summary>
        protected internal AutoTransferCommandPermissions FolioLevelAutoTransferPermissions =>
            _folioLevelAutoTransferPermissions ?? (_folioLevelAutoTransferPermissions = GetFolioLevelAutoTransferPermissions());

        /// <summary>
        /// Creates empty <see cref="AutoTransferInstruction"/> to use for opening the instruction editor.
        /// </summary>
        /// <returns>Empty auto transfer instruction.</returns>
        protected internal virtual AutoTransferInstruction
            CreateAutoTransferInstruction()
        {
            // DateFrom comes from the first stay interval that is not early-in/late-out, and
            // DateTo from the last such interval. First and Last throw if no such interval exists.
            // The instruction starts with NoTransfer division mode.
            return new AutoTransferInstruction
            {
                FolioId = Id,
                DateFrom = StayIntervals.First(si => !si.EarlyInLateOut).DateFrom,
                DateTo = StayIntervals.Last(si => !si.EarlyInLateOut).DateTo,
                TransferDivisionMode = TransferDivisionMode.NoTransfer
            };
        }

        /// <summary>
        /// Add or update currently edited autotransfer instruction.
        /// </summary>
        /// <param name="dialog">The parent dialog containing the <paramref name="instruction"/>.</param>
        /// <param name="instruction">The currently edited <see cref="AutoTransferInstructionViewModel"/>.</param>
        /// <param name="exceptionHandler">Handler for handling exceptions.</param>
        /// <returns>Always true; the instruction is saved asynchronously.</returns>
        public bool AddOrUpdateAutoTransferInstruction(FolioDialogOperationViewModel<AutoTransferInstructionViewModel>
            dialog, AutoTransferInstructionViewModel instruction, Func<Exception, bool> exceptionHandler)
        {
            // Queues the save and returns at once. On success the dialog closes before the owner
            // model is replaced. On failure the caller's handler runs first, and
            // FolioOperationErrorHandler runs only if that handler returns false.
            Context.TaskManager.Execute(
                new Operation<FolioOperationResponse>(Loc("Change autotransfer instructions"),
                    FolioService.CreateOrUpdateAutoTransferInstructionAsync(
                        new FolioServiceRequest<AutoTransferInstruction>(Owner.PropertyId,
                            Owner.Model, instruction.Model))),
                operation =>
                {
                    dialog.Close();
                    Owner.UpdateModel(operation.Model);
                    // HasChanges stays true when the server reports the data as not saved.
                    HasChanges = !operation.DataSaved;
                },
                exception => exceptionHandler(exception) || FolioOperationErrorHandler(exception));
            return true;
        }

        /// <summary>
        /// Delete instruction from the folio.
        /// </summary>
        /// <param name="instruction">The autotransfer instruction to delete.</param>
        public void DeleteAutoTransferInstruction(AutoTransferInstructionViewModel instruction)
        {
            // The request carries the property id, the whole owner model and the instruction
            // model.
            var request = new FolioServiceRequest<AutoTransferInstruction>(Owner.PropertyId, Owner.Model,
                instruction.Model);

            // There is no dialog to close here, so errors go straight to
            // FolioOperationErrorHandler.
            Context.TaskManager.Execute(
                new Operation<FolioOperationResponse>(Loc("Delete autotransfer instructions"),
                    FolioService.DeleteAutoTransferInstructionAsync(request)),
                operation =>
                {
                    Owner.UpdateModel(operation.Model);
                    HasChanges = !operation.DataSaved;
                },
                FolioOperationErrorHandler);
        }

        /// <summary>
        /// Annulate instruction in the folio.
        /// </summary>
        /// <param name="instruction">The autotransfer instruction to annulate.</param>
        public void AnnulateAutoTransferInstruction(AutoTransferInstructionViewModel instruction)
        {
            // Same flow as deletion, but it calls the annul service method instead.
            var request = new FolioServiceRequest<AutoTransferInstruction>(Owner.PropertyId, Owner.Model,
                instruction.Model);

            Context.TaskManager.Execute(
                new Operation<FolioOperationResponse>(Loc("Cancel autotransfer insturctions"),
                    FolioService.AnnulateAutoTransferInstructionAsync(request)),
                operation =>
                {
                    Owner.UpdateModel(operation.Model);
                    HasChanges = !operation.DataSaved;
                },
                FolioOperationErrorHandler);
        }

        /// <summary>
        /// Opens the pay-master dialog with a request that holds only the property id; the dialog
        /// calls PayMasterApply when the user applies it.
        /// </summary>
        private void CmdPayMasterExecute()
        {
            var viewModel = new PayMasterDialogViewModel(
                this,
                new MassTransferRequest
                {
                    PropertyId = Owner.PropertyId
                },
                PayMasterApply);
            Context.ModalDialogService.ShowDialog(viewModel);
        }

        /// <summary>
        /// Guards PayMasterApply against a second apply while a mass transfer is still running;
        /// both the success and the error callbacks clear it.
        /// </summary>
        private bool _payMasterInProgress;
        private bool PayMasterApply(FolioDialogOperationViewModel<MassTransferRequest> dialog, MassTransferRequest request, Func<Exception, bool> errorHandler)
        {
            // A repeated apply while the flag is set sends nothing and returns false.
            if (_payMasterInProgress)
            {
                return false;
            }
            else
            {
                _payMasterInProgress = true;
            }
            // The source folio ids come from the rows selected in the dialog; the cast relies on
            // the dialog passed in being a PayMasterDialogViewModel.
            request.SourceFolioIds = ((PayMasterDialogViewModel)dialog).SelectedItems.Select(f => f.FolioId).ToArray();
            // The operation is built by a lambda that ExecuteConfirmableOperation invokes,
            // wrapping MassTransferAsync around the request and the owner model.
            new NotifyableOperationsManager<FolioOperationResponse, TOwnerModel>(Context.TaskManager, Context.ModalDialogService).
               ExecuteConfirmableOperation(c => new Operation<FolioOperationResponse>(Loc("Transferring"), FolioService.MassTransferAsync(
                   new FolioServiceRequestWithContainer<MassTransferRequest>(Owner.PropertyId, Owner.Model, request, c))),
                   res =>
                   {
                       _payMasterInProgress = false;
                       // Shows a notification only when at least one transaction moved; a null
                       // AffectedTransactions is treated as none, because of ?. and == true.
                       if (res.AffectedTransactions?.Any() == true)
                           Context.NotificationsManager.Show(NotificationLevel.Information, Loc("Transfer complete"), LocFormat("Transactions moved: {0}", res.AffectedTransactions.Length));
                       // The owner is refreshed from the returned folio before the dialog closes.
                       Owner.UpdateModel(res.Model);
                       dialog.Close();
                   },
                   e =>
                   {
                       _payMasterInProgress = false;
                       return errorHandler(e);
                   }
               );
            // Returns false on every path; the dialog is closed only by the success callback after
            // the transfer finishes.
            return false;
        }

        protected override void InitializeCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeCommands(commands);
            // Adds the Pay master command to the base commands; it is visible only to users
            // holding Folio_PayMaster.
            commands.Add(new NamedCommand(Loc("Pay master"), new DelegateCommand(CmdPayMasterExecute))
                .WithIcon("\uF0E8", false)
                .WithViewPermissions(TorvitroPermission.Folio_PayMaster));

        }
        #region Preview changes

        [ChildViewModel(TrackInChangesAndErrorTracker = false, CleaningType = ViewModelCleaningType.All)]
        [UiAspect]
        private List<TransactionViewModel> TransactionsPreview
        {
            get
            {
                // The list is built only when a dry-run result exists and no cached list remains.
                if (_transactionsPreview == null && _autoTransferDryRun != null)
                {
                    // Flattens the transactions of all pockets, skipping pockets with a null list,
                    // deleted transactions and any transaction tied to a group by id or by
                    // reference. Rows are ordered by invoice, then status, scheduled date, posted
                    // date (unposted counts as now), and then Id, or CreatedDate ticks when Id is
                    // the default.
                    var notSelectedTransactions = _autoTransferDryRun.Pockets.Where(p => p.Transactions != null)
                        .SelectMany(p => p.Transactions)
                        .Where(t => !t.IsDeleted && !t.GroupTransactionId.HasValue &&
                                    t.GroupTransaction == null)
                        .OrderBy(t => t.Invoice, Entities.Invoice.InvoiceComparer)
                        .ThenBy(a => a.Status)
                        .ThenBy(a => a.ScheduledDate)
                        .ThenBy(a => a.PostedDate ?? DateTime.Now)
                        .ThenBy(a => a.Id != default ? a.Id : a.CreatedDate.Ticks).ToList();
                    _transactionsPreview = new List<TransactionViewModel>();
                    foreach (var notSelectedTransaction in notSelectedTransactions)
                    {
                        // Transactions without a positive pocket id are left out. Single throws if
                        // the pocket id is missing from Pockets or appears there more than once.
                        if (notSelectedTransaction.FolioPocketId > 0)
                            _transactionsPreview.Add(new TransactionViewModel(Pockets.Single(a => a.Id == notSelectedTransaction.FolioPocketId), notSelectedTransaction, Context, null));
                    }                         
                }
                return _transactionsPreview;
            }
            set
            {
                Trace.WriteLine($"Setting TransactionsPreview to {value}");
                _transactionsPreview = value;
            }
        }
        #endregion

        #region Transactions

        /// <summary>
        /// Both caches are cleared before the base update runs, so any read during that update
        /// cannot show a preview from the previous model.
        /// </summary>
        protected override void OnModelUpdated()
        {
            _autoTransferDryRun = null;
            TransactionsPreview = null;
            base.OnModelUpdated();
            // New or null models are never dry-run.
            if (Model != null && !Model.IsNew)
            {
                var owner = Owner as IHistoryAwareViewModel;
                // A dry run needs the flag on and at least one transfer instruction configured.
                if (DryRunAutotransfer && AutoTransferConfiguration.TotalTransferInstructionsCount > 0)
                {
                    // Skipped while the owner's history mode is active. An owner that does not
                    // implement IHistoryAwareViewModel, or has no History, still gets the dry run.
                    if (owner?.History == null || !owner.History.HistoryModeActive)
                    {
                        // The result goes to OnDryRunComplete; errors go to the context's general
                        // exception handler.
                        Context.TaskManager.Execute(
                            new Quirco.Common.Infrastructure.Operations.Operation<Entities.Folio>(Loc("Load autotransfer transactions")
                                , FolioService.DryRunAutoTransferAsync(Owner.PropertyId, Model))
                            ,
                            OnDryRunComplete,
                            Context.ExceptionHandler);
                    }
                }
            }
        }


        [ChildViewModel(TrackInChangesAndErrorTracker = false, CleaningType = ViewModelCleaningType.All)]
        public override ObservableCollection<TransactionViewModel> SelectedTransactionsInternal
        {
            get
            {
                if (_selectedTransactionsInternal == null)
                {
                    // Created on first read and subscribed to the mirroring handler.
                    _selectedTransactionsInternal = new ObservableCollection<TransactionViewModel>();
                    _selectedTransactionsInternal.CollectionChanged += SelectedTransactionInternalChanged;
                }
                return _selectedTransactionsInternal;
            }
            set
            {
                // Detaches the handler from the previous collection before it is replaced.
                if (_selectedTransactionsInternal != null)
                    _selectedTransactionsInternal.CollectionChanged -= SelectedTransactionInternalChanged;
                _selectedTransactionsInternal = value;
                OnPropertyChanged(nameof(SelectedTransactionsInternal));
            }
        }

        /// <summary>
        /// Shown rows may be preview copies rather than the origin view models. Each added or
        /// removed item is therefore matched against GetAllOriginTransactions by Model.Equals, and
        /// items with no match are ignored.
        /// </summary>
        private void SelectedTransactionInternalChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset carries no items, so the mirror is cleared explicitly.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                SelectedTransactions.Clear();
            }

            var all = GetAllOriginTransactions();
            if (e.NewItems != null)
            {
                foreach (TransactionViewModel item in e.NewItems)
                {
                    TransactionViewModel tr = all.FirstOrDefault((a => a.Model.Equals(item.Model)));
                    if (tr != null)
                        SelectedTransactions.Add(tr);
                }
            }

            if (e.OldItems != null)
            {
                foreach (TransactionViewModel item in e.OldItems)
                {
                    TransactionViewModel it = all.FirstOrDefault((a => a.Model.Equals(item.Model)));
                    if (it != null)
                        SelectedTransactions.Remove(it);
                }
            }
        }

        #endregion

        protected override List<TransactionViewModel> GetAllTransactions()
        {
            // With ShowForecast on and a dry run loaded, the preview replaces the base list; if
            // either condition fails, the base list is used.
            return !ShowForecast || TransactionsPreview == null ? base.GetAllTransactions() : TransactionsPreview;
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        [AffectedByProperties(nameof(TransactionsPreview))]
        [UiAspect]
        public override MoneyViewModel ExpectedPayments
        {
            get
            {
                // Sums scheduled, non-auto-correction transactions including children, in local
                // currency. For example, scheduled 100 and 50 plus a posted 30 give 150. The
                // currency is taken from the first preview row.
                if (TransactionsPreview != null && TransactionsPreview.Any())
                {
                    var sum = TransactionsPreview
                        .Where(t => t.Status == TransactionStatus.Scheduled && !t.IsAutoCorrection)
                        .Sum(t => t.LocalCurrencyAmountWithChildren);
                    return new MoneyViewModel(Dictionaries, sum, TransactionsPreview.First().LocalCurrencyId);
                }
                // Falls back to the base value when there is no preview or the preview is empty.
                return base.ExpectedPayments;
            }
        }

        private Entities.Folio _autoTransferDryRun;

        /// <summary>
        /// Stores the dry-run folio and drops the cached preview so it is rebuilt from this folio.
        /// It then reapplies the filter and clears ExpectedPayments and Total.
        /// </summary>
        private void OnDryRunComplete(Entities.Folio folio)
        {
            _autoTransferDryRun = folio;
            TransactionsPreview = null;
            ApplyTransactionFilter();
            ExpectedPayments = null;
            Total = null;
        }

        /// <summary>
        /// Defaults to false, so no dry run is requested unless a subclass overrides it or a caller
        /// sets it.
        /// </summary>
        public virtual bool DryRunAutotransfer { get; set; }

        /// <summary>
        /// Holds the permission sets for the add, edit, annul and delete instruction commands;
        /// subclasses fill them through the abstract getters.
        /// </summary>
        protected internal class AutoTransferCommandPermissions
        {
            public Permission[] CmdAddPermission { get; set; }

            public Permission[] CmdEditPermission { get; set; }

            public Permission[] CmdAnnulatePermission { get; set; }

            public Permission[] CmdDeletePermission { get; set; }
        }
    }
}
