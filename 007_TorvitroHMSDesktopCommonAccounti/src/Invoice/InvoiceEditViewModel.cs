/*
 * An abstract editor card, also used as a modal dialog with a bool? result, for one financial
 * document tied to a folio. Users set its type, blank, number, date range, notes and base
 * document, and pick processed folio transactions to include. Adding or removing a transaction
 * marks the card changed and recomputes the balance stored on the model. Saving sends the model
 * and the chosen transactions to the folio service. On success the folio owner gets the returned
 * model, the folio is notified, Result becomes true and CmdClosedExecuted is raised. Derived
 * classes customise commands, the balance, the transaction list and number editing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Invoice
{
    public abstract class InvoiceEditViewModel : EntityCardViewModel<Entities.Invoice>, IBaseModalDialogViewModel<bool?>
    {
        #region Private fields
        /// <summary>
        /// Used to swap the model's invoice blank for the instance ResolveReference returns, both
        /// on model updates and when a blank is picked.
        /// </summary>
        private readonly ModelMap _modelMap;
        /// <summary>
        /// A new aggregator per card instance, not a shared one, exposed to derived classes.
        /// </summary>
        protected readonly IEventAggregator LocalEventAggregator;
        private MoneyViewModel _balance;
        private DateRangeViewModel _dateRange;
        private AutoCompleteBoxItemsViewModel _invoiceBlankAutoCompleteBoxItemsViewModel;
        private InvoiceBlankViewModel _invoiceBlankViewModel;
        private ObservableCollection<TransactionViewModel> _selectedTransactions;
        private ObservableCollection<TransactionViewModel> _transactions;
        private ObservableCollection<ICommand> _commands;
        private InvoiceViewModel _baseInvoice;       
        #endregion


        #region Public Properties
        public FolioViewModel Folio { get; }
        #endregion

        protected InvoiceEditViewModel(FolioViewModel folio, Entities.Invoice model, ViewModelContext context, ModelMap modelMap) : base(context, false)
        {
            // Folio and _modelMap must be set before UpdateModel, because OnModelUpdated resolves
            // the blank through _modelMap and recomputes the balance from transactions paired with
            // Folio.Pockets.
            Folio = folio;
            _modelMap = modelMap;
            LocalEventAggregator = new EventAggregator();
            UpdateModel(model);
        }

        #region Overrides of EntityCardViewModel<Invoice>

        protected override string GetCmdSaveTitle()
        {
            // A new document whose type requires a blank gets "Create and save"; otherwise new
            // ones show "Create" and existing ones "Save".
            string saveTitle = IsNew ? Loc("Create") : Loc("Save");
            if (InvoiceType.RequiresBlank && IsNew)
                return Loc("Create and save");
            return saveTitle;
        }

        public virtual bool AllowNumberEdit => true;
        /// <summary>
        /// False when no currency is set; true only for a foreign currency, because the conversion
        /// date matters only then.
        /// </summary>
        public bool AllowCurrencyExchangeDateEdit => Model.CurrencyId.HasValue && Model.CurrencyId != Model.LocalCurrencyId;

        #endregion
        public AutoCompleteBoxItemsViewModel InvoiceBlankAutoCompleteBoxItemsViewModel
        {
            get
            {
                // Built once. Each query runs an operation on the task manager that blocks on
                // GetInvoiceBlanksAsync inside its own task. It returns up to 50 New or Reserved
                // blanks matching the text and the current invoice type (a null type id when no
                // type is set). The models are wrapped as InvoiceBlankViewModel.
                return _invoiceBlankAutoCompleteBoxItemsViewModel ?? (_invoiceBlankAutoCompleteBoxItemsViewModel =
                    new AutoCompleteBoxItemsViewModel(Context.TaskManager,
                        invoiceBlankName => new Operation<IEnumerable>(Loc("Load document templates"),
                            new Task<IEnumerable>(() =>
                            {
                                IFolioServiceAsync folioService = Folio.FolioService;
                                var filter = new InvoiceBlankFilter
                                {
                                    Query = invoiceBlankName,
                                    Statuses = new List<InvoiceBlankStatus> {InvoiceBlankStatus.New, InvoiceBlankStatus.Reserved},
                                    Limit = 50,
                                    InvoiceTypeId = InvoiceType?.Id
                                };
                                return (IEnumerable) folioService.GetInvoiceBlanksAsync(filter).Result.AsEnumerable();
                            }), false), true, true,
                        models =>
                            models.OfType<InvoiceBlank>().Select(ib => new InvoiceBlankViewModel(Context, ib))));
            }
        }

        #region [Child viewmodels]

        [ChildViewModel]
        public InvoiceBlankViewModel InvoiceBlankViewModel
        {
            get
            {
                // Lazily wraps the model's blank and stays null while the model has none.
                if (_invoiceBlankViewModel == null && Model.InvoiceBlank != null)
                    _invoiceBlankViewModel = new InvoiceBlankViewModel(Context, Model.InvoiceBlank);
                return _invoiceBlankViewModel;
            }
            set
            {
                if (_invoiceBlankViewModel == value)
                    return;
                _invoiceBlankViewModel = value;
                // Id, navigation reference and GenericNo are kept in step, so clearing the blank
                // also clears the document number.
                Model.InvoiceBlankId = value?.Model.Id;
                Model.InvoiceBlank = value == null
                    ? null
                    : _modelMap.ResolveReference(value.Model, (Func<InvoiceBlank, InvoiceBlank>) null);
                GenericNo = value?.GenericNo;
                OnPropertyChanged(nameof(InvoiceBlankViewModel));
            }
        }

        /// <summary>
        /// Offered transactions are processed, not auto-corrections, and either free or already on
        /// this document. The list is cached after the first read.
        /// </summary>
        [UiAspect]
        public virtual ObservableCollection<TransactionViewModel> Transactions =>
            _transactions ?? (_transactions =
                new ObservableCollection<TransactionViewModel>(Folio.OriginTransactions.Where(t =>
                    t.Status == TransactionStatus.Processed && !t.IsAutoCorrection &&
                    (t.Invoice == null || Model.Equals(t.Invoice.Model)))));

        [ChildViewModel]
        public ObservableCollection<TransactionViewModel> SelectedTransactions
        {
            get
            {
                if (_selectedTransactions == null)
                {
                    // Built once from the model's transactions, each paired with the folio pocket
                    // whose model equals its pocket (null when none matches).
                    _selectedTransactions =
                        new ObservableCollection<TransactionViewModel>(
                            Model.Transactions.Select(t => new TransactionViewModel(
                                Folio.Pockets.FirstOrDefault(fp => Equals(fp.Model, t.FolioPocket)),
                                t, Context, null)));
                    // Hooked only when the collection is created, so every later add or remove
                    // flags changes and refreshes the balance.
                    _selectedTransactions.CollectionChanged += SelectedTransactionsOnCollectionChanged;
                }
                return _selectedTransactions;
            }
        }
        #endregion
                

        public InvoiceTypeViewModel InvoiceType
        {
            // Resolved from the dictionary by id each time. A null assignment always writes id 0
            // and raises the change.
            get { return Dictionaries.InvoiceType.Get(Model.InvoiceTypeId); }
            set
            {
                if (value == null || Model.InvoiceTypeId != value.Id)
                {
                    Model.InvoiceTypeId = value?.Model.Id ?? 0;
                    OnPropertyChanged(nameof(InvoiceType));
                }
            }
        }

        [ChildViewModel]
        public bool Strict => Model.Strict;

        /// <summary>
        /// Gives the type name plus ": creating" for a new document, otherwise the type name, "#"
        /// and the document number; relies on InvoiceType resolving.
        /// </summary>
        public override string DisplayName => InvoiceType.Name + (Model.IsNew ? Loc(": creating") : " " + Loc("#") + Model.GenericNo);

        [ChildViewModel]
        public DateRangeViewModel DateRange
        {
            get
            {
                // Null only if the model has no range, which OnModelUpdated prevents by creating
                // an empty one.
                return _dateRange ?? (_dateRange = Model.DateRange == null
                           ? null
                           : new DateRangeViewModel(Model.DateRange));
            }
            set
            {
                _dateRange = value;
                OnPropertyChanged(nameof(DateRange));
            }
        }
        
        [UiAspect]
        public MoneyViewModel Balance
        {
            // A missing model balance shows as 0. Setting this to null makes the next read rebuild
            // it from the model.
            get { return _balance ?? (_balance = new MoneyViewModel(Dictionaries, Model.LocalCurrencyBalance ?? 0.0M, Model.LocalCurrencyId)); }
            set
            {
                _balance = value;
                OnPropertyChanged(nameof(Balance));
            }
        }

        public InvoiceStatus Status
        {
            // The model stores status as a string; EntityEnum converts in both directions, and the
            // setter skips equal values.
            get { return EntityEnum<InvoiceStatus>.Parse(Model.Status); }
            set
            {
                if (Model.Status == (string) (EntityEnum<InvoiceStatus>) value)
                    return;
                Model.Status = (string) (EntityEnum<InvoiceStatus>) value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public event EventHandler CmdClosedExecuted;

        public bool? Result { get; private set; }

        public DialogDisplayMode DialogDisplayMode => DialogDisplayMode.Normal;

        public string GenericNo
        {
            get { return Model.GenericNo; }
            set
            {
                if (Model.GenericNo == value)
                    return;
                Model.GenericNo = value;
                OnPropertyChanged(nameof(GenericNo));
            }
        }

        public string Notes
        {
            get { return Model.Notes; }
            set
            {
                Model.Notes = value;
                OnPropertyChanged(nameof(Notes));
            }
        }

        public DateTime? CurrencyConversionDate
        {
            get { return Model.CurrencyConversionDate; }
            set
            {
                Model.CurrencyConversionDate = value;
                OnPropertyChanged(nameof(CurrencyConversionDate));
            }
        }

        private void SelectedTransactionsOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            HasChanges = true;
            UpdateBalance();
        }
        
        protected virtual void UpdateBalance()
        {
            // For example, selected amounts of 100 and -30 give a balance of 70. The currency
            // comes from the first selected transaction, or from the current property's local
            // currency when none are selected.
            Model.LocalCurrencyBalance = SelectedTransactions.Sum(t => t.LocalCurrencyAmountWithChildren);
            Model.LocalCurrencyId = SelectedTransactions.Any() ? SelectedTransactions.First().LocalCurrencyId : Context.CurrentProperty.LocalCurrencyId;
            // Clearing the cached view raises the change and forces a rebuild from the new totals.
            Balance = null;
        }

        public override void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        {
            SaveInProgress = true;
            // Recomputed first so the model sent to the service carries the current totals.
            UpdateBalance();
            KeepCardOpenOnSave = keepCardOpen;
            var operations = new NotifyableOperationsManager<FolioOperationResponse>(Context.TaskManager,
                Context.ModalDialogService, nc => { });
            // Each selected model is replaced by the equal instance in the folio's origin
            // transactions; selections with no match are dropped.
            var selectedTransactions = SelectedTransactions.Select(t => t.Model)
                .Select(selectedTransaction => Folio.OriginTransactions.Select(x => x.Model)
                    .FirstOrDefault(x => x.Equals(selectedTransaction)))
                .Where(model => model != null).ToList();
            // The request carries the owner's property id and model, this document with its
            // transactions, and the confirmation context nc. Success runs InvoiceSaved and then
            // the caller's callback; failure goes to OnError.
            operations.ExecuteConfirmableOperationWithNoPayload(nc =>
                new Operation<FolioOperationResponse>(Loc("Financial document change"),
                    Folio.FolioService.CreateUpdateInvoiceAsync(
                        new FolioServiceRequestWithContainer<CreateUpdateInvoiceRequest>(Folio.Owner.PropertyId,
                            Folio.Owner.Model,
                            new CreateUpdateInvoiceRequest(Model, selectedTransactions), nc)), true), m =>
            {
                InvoiceSaved(m);
                successCallback?.Invoke();
            }, ex => OnError(null, ex)
            );
        }

        private void InvoiceSaved(FolioOperationResponse response)
        {
            // The owner takes the server's model. It stays flagged as changed when the response
            // reports the data as not saved.
            Folio.Owner.UpdateModel(response.Model);
            Folio.Owner.HasChanges = !response.DataSaved;
            Folio.InvoiceChanged();
            Result = true;
            // Saving also closes the dialog, since CmdCancelExecute raises CmdClosedExecuted.
            CmdCancelExecute();
        }

        protected override void OnModelUpdated()
        {
            // Empty defaults are set before the base update, so later reads never meet a null list
            // or range.
            if (Model.Transactions == null)
                Model.Transactions = new List<Entities.Transaction>();
            if (Model.DateRange == null)
                Model.DateRange = new DateRange();
            Model.InvoiceBlank = _modelMap.ResolveReference(Model.InvoiceBlank, (Func<InvoiceBlank, InvoiceBlank>)null);
            base.OnModelUpdated();
            // Dropping the commands makes the next read rebuild them through BuildCommands for the
            // new model.
            Commands = null;

            UpdateBalance();
        }

        protected override void CmdCancelExecute()
        {
            // Cancel only raises the close event and does not touch Result, which stays null
            // unless a save succeeded.
            CmdClosedExecuted?.Invoke(this, new EventArgs());
        }
        
        [UiAspect]
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                return _commands ?? (_commands = BuildCommands(new ObservableCollection<ICommand>()));
            }
            set
            {
                _commands = value;
                OnPropertyChanged(nameof(Commands));
            }
        }

        public IEnumerable<InvoiceViewModel> AvailableInvoicesToBased
        {
            // Excludes this document and any document directly based on it, so two documents
            // cannot be picked as each other's base.
            get { return Folio.Invoices.Where(x => x.Id != Id && x.Model.BasedOnInvoiceId != Id); }
        }

        public InvoiceViewModel BaseInvoice
        {
            get
            {
                // Lazily wraps the model's base document; null when it has none.
                if (_baseInvoice == null && Model.BasedOnInvoice != null)
                    _baseInvoice = new InvoiceViewModel(Folio, Context, Model.BasedOnInvoice);
                return _baseInvoice;
            }
            set
            {
                _baseInvoice = value;
                // Reference and id are set together; assigning null clears both.
                Model.BasedOnInvoice = value?.Model;
                Model.BasedOnInvoiceId = value?.Model?.Id;
                OnPropertyChanged(nameof(BaseInvoice));
            }
        }

        protected virtual ObservableCollection<ICommand> BuildCommands(ObservableCollection<ICommand> commands)
        {
            // Returns the collection unchanged; derived cards add their own commands here.
            return commands;
        }

        protected override void InitializeMainCommands(ObservableCollection<ICommand> mainCommands)
        {
            base.InitializeMainCommands(mainCommands);
            // Cancel is added to the main commands and removed from the secondary ones, so it is
            // listed only once.
            mainCommands.Add(CmdCancel);
        }

        protected override void InitializeSecondaryCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeSecondaryCommands(commands);
            commands.Remove(CmdCancel);
        }
    }
}
