using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
using Torvitro.HMS.Desktop.Common.Accounting.Services;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Prism.Commands;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// Folio of an owner (booking, profile, group booking), independent of the owner's type: its
    /// pockets, transactions, invoices and the operations the owner-typed folio carries out.
    /// </summary>
    public abstract class FolioViewModel : ContextAwareViewModel<Entities.Folio>, IHasCommands
    {
        private ObservableCollection<ICommand> _commands;
        private FolioCommandPermissions _folioLevelCommandPermissions;
        private FolioCommandPermissions _transactionLevelCommandPermissions;
        private ObservableCollection<FolioPocketViewModel> _pockets;
        private ObservableCollection<InvoiceViewModel> _invoices;
        private List<TransactionViewModel> _originTransactions;
        private ObservableCollection<TransactionViewModel> _transactions;
        private ObservableCollection<TransactionViewModel> _selectedTransactionsInternal;
        private List<TransactionViewModel> _invoiceTransactions;
        private ObservableCollection<TransactionCodeViewModel> _availableRevenueCodes;
        private ObservableCollection<TransactionCodeViewModel> _availablePaymentCodes;
        private ObservableCollection<FolioViewMode> _availableViewModes;
        private FolioViewMode _selectedViewMode;
        private MoneyViewModel _expectedPayments;
        private MoneyViewModel _total;
        private bool _showForecast;
        private bool _showCorrections;
        private bool _hasPocketView;
        private bool _supportsFutureTransactions;
        private NamedCommand _cmdSyncVouchers;
        private ServicesListViewModel _services;

        protected FolioViewModel(IFolioOwnerViewModel<FolioViewModel> owner, ViewModelContext context, IFolioServiceAsync folioService,
            IReportFactory reportFactory, PaymentProcessorFactory paymentProcessorFactory)
            : base(context)
        {
            Owner = owner;
            FolioService = folioService;
            ReportFactory = reportFactory;
            PaymentProcessorFactory = paymentProcessorFactory;
        }

        /// <summary>
        /// The view model that holds this folio.
        /// </summary>
        public IFolioOwnerViewModel<FolioViewModel> Owner { get; }

        public IFolioServiceAsync FolioService { get; }

        protected IReportFactory ReportFactory { get; }

        protected PaymentProcessorFactory PaymentProcessorFactory { get; }

        public long Id => Model.Id;

        public string Name => Model.Name;

        public string GenericNo => Model.GenericNo;

        public FolioType Type => Model.Type;

        public DateTime? CurrencyExchangeDate => Model.CurrencyExchangeDate;

        public long TaxSchemaId => Model.TaxSchemaId;

        /// <summary>
        /// The services ordered on the folio, with the commands to add and delete them.
        /// </summary>
        public ServicesListViewModel Services => _services ?? (_services = new ServicesListViewModel(Context, this));

        /// <summary>
        /// False for a folio that shares its invoices with another (root) folio, such as a split
        /// reservation that is not the primary one.
        /// </summary>
        public virtual bool IsRoot => true;

        /// <summary>
        /// Set while a payment is being processed, so a second one cannot start meanwhile.
        /// </summary>
        public bool PaymentProcessingStarted { get; protected set; }

        [UiAspect]
        public bool HasPocketView
        {
            get { return _hasPocketView; }
            set
            {
                _hasPocketView = value;
                _availableViewModes = null;
                OnPropertyChanged(nameof(HasPocketView));
            }
        }

        /// <summary>
        /// Whether charges may be scheduled for a future date.
        /// </summary>
        [UiAspect]
        public bool SupportsFutureTransactions
        {
            get { return _supportsFutureTransactions; }
            set
            {
                _supportsFutureTransactions = value;
                OnPropertyChanged(nameof(SupportsFutureTransactions));
            }
        }

        /// <summary>
        /// Whether the owner loads the folio with all its transactions (no load limit) next time.
        /// </summary>
        [UiAspect]
        public bool LoadFullFolio { get; set; }

        public virtual bool SupportsServiceItems => false;

        /// <summary>
        /// Shows scheduled transactions in pocket balances (and, for auto-transfer folios, the
        /// transactions the transfer rules would make).
        /// </summary>
        [UiAspect]
        public bool ShowForecast
        {
            get { return _showForecast; }
            set
            {
                if (_showForecast == value)
                    return;
                _showForecast = value;
                OnPropertyChanged(nameof(ShowForecast));
                ApplyTransactionFilter();
            }
        }

        /// <summary>
        /// Shows the negative splits of corrected transactions in the grid.
        /// </summary>
        [UiAspect]
        public bool ShowCorrections
        {
            get { return _showCorrections; }
            set
            {
                _showCorrections = value;
                OnPropertyChanged(nameof(ShowCorrections));
            }
        }

        #region Permissions

        protected virtual FolioCommandPermissions GetFolioLevelPermissions()
        {
            return new FolioCommandPermissions();
        }

        protected virtual FolioCommandPermissions GetTransactionLevelPermissions()
        {
            return new FolioCommandPermissions();
        }

        /// <summary>
        /// Permissions the user needs on the folio for each command; read once.
        /// </summary>
        public FolioCommandPermissions FolioLevelCommandPermissions =>
            _folioLevelCommandPermissions ?? (_folioLevelCommandPermissions = GetFolioLevelPermissions());

        /// <summary>
        /// Permissions a selected transaction must grant for each command; read once.
        /// </summary>
        public FolioCommandPermissions TransactionLevelCommandPermissions =>
            _transactionLevelCommandPermissions ?? (_transactionLevelCommandPermissions = GetTransactionLevelPermissions());

        #endregion

        #region Pockets and transactions

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<FolioPocketViewModel> Pockets =>
            _pockets ?? (_pockets = new ObservableCollection<FolioPocketViewModel>(
                (Model?.Pockets ?? new List<FolioPocket>()).Select(p => new FolioPocketViewModel(this, p, Context, Invoices))));

        /// <summary>
        /// Pockets transactions may be posted to: all but the hidden system pocket.
        /// </summary>
        public IEnumerable<FolioPocketViewModel> AvailablePockets =>
            Pockets.Where(p => p.StandardFolioPocket?.SystemCode != StandardFolioPocket.SysHidden);

        /// <summary>
        /// The first available pocket in the order of the standard pockets.
        /// </summary>
        public FolioPocketViewModel DefaultPocket =>
            AvailablePockets.OrderBy(p => p.StandardFolioPocket?.SortOrder ?? int.MaxValue).FirstOrDefault();

        /// <summary>
        /// Transactions of all pockets as stored, in posting order.
        /// </summary>
        public IEnumerable<TransactionViewModel> OriginTransactions => GetAllOriginTransactions();

        protected List<TransactionViewModel> GetAllOriginTransactions()
        {
            return _originTransactions ?? (_originTransactions = Pockets
                .Where(p => p.Transactions != null)
                .SelectMany(p => p.Transactions)
                .OrderBy(t => t.ScheduledDate)
                .ThenBy(t => t.Model.CreatedDate)
                .ToList());
        }

        /// <summary>
        /// The transactions the folio shows; derived folios may show others (a forecast).
        /// </summary>
        protected virtual List<TransactionViewModel> GetAllTransactions()
        {
            return GetAllOriginTransactions();
        }

        /// <summary>
        /// Transactions shown in the grid: those that are not part of a group transaction.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<TransactionViewModel> Transactions
        {
            get
            {
                if (_transactions == null)
                    ApplyTransactionFilter();
                return _transactions;
            }
        }

        /// <summary>
        /// Builds the shown transactions anew and drops the totals made from the former ones.
        /// </summary>
        protected void ApplyTransactionFilter()
        {
            _transactions = new ObservableCollection<TransactionViewModel>(
                GetAllTransactions().Where(t => t.GroupTransactionId == null));
            _expectedPayments = null;
            _total = null;
            OnPropertyChanged(nameof(Transactions));
            OnPropertyChanged(nameof(ExpectedPayments));
            OnPropertyChanged(nameof(Total));
        }

        /// <summary>
        /// Transactions the user has selected; commands work on them.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<TransactionViewModel> SelectedTransactions { get; } = new ObservableCollection<TransactionViewModel>();

        /// <summary>
        /// The selection as the grid holds it; here the same collection as SelectedTransactions.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual ObservableCollection<TransactionViewModel> SelectedTransactionsInternal
        {
            get { return _selectedTransactionsInternal ?? SelectedTransactions; }
            set
            {
                _selectedTransactionsInternal = value;
                OnPropertyChanged(nameof(SelectedTransactionsInternal));
            }
        }

        /// <summary>
        /// Sum of the scheduled transactions (not auto-corrections) in local currency.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual MoneyViewModel ExpectedPayments
        {
            get
            {
                return _expectedPayments ?? (_expectedPayments = new MoneyViewModel(Dictionaries,
                    Transactions.Where(t => t.Status == TransactionStatus.Scheduled && !t.IsAutoCorrection).Sum(t => t.LocalCurrencyAmountWithChildren),
                    Model.LocalCurrencyId));
            }
            set
            {
                _expectedPayments = value;
                OnPropertyChanged(nameof(ExpectedPayments));
            }
        }

        /// <summary>
        /// Sum of all shown transactions in local currency.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public MoneyViewModel Total
        {
            get
            {
                return _total ?? (_total = new MoneyViewModel(Dictionaries,
                    Transactions.Sum(t => t.LocalCurrencyAmountWithChildren), Model.LocalCurrencyId));
            }
            set
            {
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }

        /// <summary>
        /// Revenue of the pockets' transactions that the server did not send.
        /// </summary>
        public decimal FolioNotLoadedRevenueSum => Pockets.Sum(p => p.FolioPocketSummary?.NotLoadedRevenueSum ?? 0);

        /// <summary>
        /// Payments of the pockets' transactions that the server did not send.
        /// </summary>
        public decimal FolioNotLoadedPaymentsSum => Pockets.Sum(p => p.FolioPocketSummary?.NotLoadedPaymentsSum ?? 0);

        protected override void OnModelUpdated()
        {
            _pockets = null;
            _invoices = null;
            _originTransactions = null;
            _invoiceTransactions = null;
            _transactions = null;
            _expectedPayments = null;
            _total = null;
            SelectedTransactions.Clear();
            base.OnModelUpdated();
        }

        #endregion

        #region Invoices

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<InvoiceViewModel> Invoices =>
            _invoices ?? (_invoices = new ObservableCollection<InvoiceViewModel>(
                (Model?.Invoices ?? new List<Entities.Invoice>()).Select(i => new InvoiceViewModel(this, Context, i)).OrderBy(i => i, new InvoiceOrderingComparer())));

        /// <summary>
        /// Lines of the non-strict invoices, as transactions; setting null makes them rebuilt.
        /// </summary>
        public List<TransactionViewModel> InvoiceTransactions
        {
            get
            {
                return _invoiceTransactions ?? (_invoiceTransactions =
                    Invoices.Where(i => !i.Model.Strict).SelectMany(i => i.Items).ToList());
            }
            set
            {
                _invoiceTransactions = value;
                OnPropertyChanged(nameof(InvoiceTransactions));
            }
        }

        /// <summary>
        /// Rebuilds the invoices and the transactions that refer to them after an invoice was
        /// created, changed or cancelled.
        /// </summary>
        public void InvoiceChanged()
        {
            _invoices = null;
            _invoiceTransactions = null;
            _pockets = null;
            _originTransactions = null;
            ApplyTransactionFilter();
            OnPropertyChanged(nameof(Invoices));
            OnPropertyChanged(nameof(InvoiceTransactions));
            OnPropertyChanged(nameof(Pockets));
        }

        public virtual PrintableFormDto GetInvoicePrintingForm(PrintableFormViewModel printableForm, InvoiceViewModel invoiceViewModel)
        {
            return new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel, null);
        }

        #endregion

        #region Shared folios

        /// <summary>
        /// Folios whose invoices may take this folio's transactions; this folio itself.
        /// </summary>
        public virtual IEnumerable<FolioViewModel> GetSharedFolios()
        {
            yield return this;
        }

        /// <summary>
        /// The root folio among the shared folios, this folio when none is root.
        /// </summary>
        public FolioViewModel GetRootFolio()
        {
            return GetSharedFolios().FirstOrDefault(f => f != null && f.IsRoot) ?? this;
        }

        protected virtual IEnumerable<FolioInfoViewModel> GetAvailableDestinationFolios()
        {
            yield break;
        }

        /// <summary>
        /// Folios transactions of this folio may be transferred to.
        /// </summary>
        public List<FolioInfoViewModel> AvailableDestinationFolios => GetAvailableDestinationFolios().ToList();

        #endregion

        #region View modes

        public ObservableCollection<FolioViewMode> AvailableViewModes
        {
            get
            {
                if (_availableViewModes == null)
                {
                    _availableViewModes = new ObservableCollection<FolioViewMode>
                    {
                        new FolioViewMode(FolioViewMode.ViewMode.Transactions, "\xF03A", SimpleLocalizerMixin.Loc("Transactions"))
                    };
                    if (HasPocketView)
                        _availableViewModes.Add(new FolioViewMode(FolioViewMode.ViewMode.Pockets, "\xF0DB", SimpleLocalizerMixin.Loc("Pockets")));
                    _availableViewModes.Add(new FolioViewMode(FolioViewMode.ViewMode.Documents, "\xF0F6", SimpleLocalizerMixin.Loc("Documents")));
                }
                return _availableViewModes;
            }
        }

        public FolioViewMode SelectedViewMode
        {
            get { return _selectedViewMode ?? (_selectedViewMode = AvailableViewModes.First()); }
            set
            {
                _selectedViewMode = value;
                OnPropertyChanged(nameof(SelectedViewMode));
            }
        }

        #endregion

        #region Transaction codes

        /// <summary>
        /// Active revenue codes; derived folios filter them for their owner.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual ObservableCollection<TransactionCodeViewModel> AvailableRevenueCodes =>
            _availableRevenueCodes ?? (_availableRevenueCodes = new ObservableCollection<TransactionCodeViewModel>(
                Dictionaries.TransactionCode.GetAllActive().Where(c => c.IsRevenue)));

        /// <summary>
        /// Active payment codes; derived folios filter them for their owner.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual ObservableCollection<TransactionCodeViewModel> AvailablePaymentCodes =>
            _availablePaymentCodes ?? (_availablePaymentCodes = new ObservableCollection<TransactionCodeViewModel>(
                Dictionaries.TransactionCode.GetAllActive().Where(c => !c.IsRevenue)));

        /// <summary>
        /// Codes of the given kind allowed for a booking or group booking in the given status;
        /// non-cash payments only when the folio has a non-cash transfer pocket.
        /// </summary>
        protected ObservableCollection<TransactionCodeViewModel> FilterTransactionCodes(IEnumerable<TransactionCodeViewModel> codes,
            bool isRevenue, string ownerStatus, bool canAcceptNonCashPayments)
        {
            return new ObservableCollection<TransactionCodeViewModel>(codes.Where(c =>
                c.IsRevenue == isRevenue &&
                (c.Model.ApplicableReservationStatuses == null || !c.Model.ApplicableReservationStatuses.Any() || c.Model.ApplicableReservationStatuses.Any(s => s.ReservationStatus == ownerStatus)) &&
                (c.Model.ApplicableGroupBookingStatuses == null || !c.Model.ApplicableGroupBookingStatuses.Any() || c.Model.ApplicableGroupBookingStatuses.Any(s => s.GroupBookingStatus == ownerStatus)) &&
                (canAcceptNonCashPayments || c.PaymentType != PaymentType.NonCash)));
        }

        /// <summary>
        /// Codes of the given kind allowed for a profile of the given account type; non-cash
        /// payments only when the folio has a non-cash transfer pocket.
        /// </summary>
        protected ObservableCollection<TransactionCodeViewModel> FilterTransactionCodes(IEnumerable<TransactionCodeViewModel> codes,
            AccountType accountType, bool isRevenue, bool canAcceptNonCashPayments)
        {
            var accountTypeCode = (string)(EntityEnum<AccountType>)accountType;
            return new ObservableCollection<TransactionCodeViewModel>(codes.Where(c =>
                c.IsRevenue == isRevenue &&
                (c.Model.ApplicableAccountTypes == null || !c.Model.ApplicableAccountTypes.Any() || c.Model.ApplicableAccountTypes.Any(a => a.AccountType == accountTypeCode)) &&
                (canAcceptNonCashPayments || c.PaymentType != PaymentType.NonCash)));
        }

        #endregion

        #region Commands

        [UiAspect]
        public ObservableCollection<ICommand> Commands
        {
            get
            {
                if (_commands == null)
                {
                    _commands = new ObservableCollection<ICommand>();
                    InitializeCommands(_commands);
                }
                return _commands;
            }
        }

        protected virtual void InitializeCommands(ObservableCollection<ICommand> commands)
        {
            commands.Add(CmdSyncVouchers);
            // One command creating an invoice for each invoice type that fits the folio.
            foreach (var cmdCreateInvoice in new CreateInvoiceViewModel(this).Commands)
                commands.Add(cmdCreateInvoice);
        }

        /// <summary>
        /// Sends the vouchers (invoices) of shared bookings to the server; only folios of split
        /// bookings offer it.
        /// </summary>
        public NamedCommand CmdSyncVouchers => _cmdSyncVouchers ?? (_cmdSyncVouchers =
            new NamedCommand(SimpleLocalizerMixin.Loc("Synchronize vouchers"), new DelegateCommand(CmdSyncVouchersExecute, CmdSyncVouchersCanExecute)));

        protected virtual bool CmdSyncVouchersCanExecute()
        {
            return false;
        }

        protected virtual void CmdSyncVouchersExecute()
        {
        }

        #endregion

        #region Payments and charges

        /// <summary>
        /// Contacts a fiscal receipt may be sent to.
        /// </summary>
        public IEnumerable<PaymentContactInfo> ContactInfos => GetContactInfos().ToList();

        protected virtual IEnumerable<PaymentContactInfo> GetContactInfos()
        {
            yield break;
        }

        protected void CmdAddPaymentExecute()
        {
            Context.ModalDialogService.ShowDialog(BuildPaymentDialogViewModel());
        }

        public virtual AddPaymentDialogViewModel BuildPaymentDialogViewModel()
        {
            return new AddPaymentDialogViewModel(this, AddPayment, FolioService, Context, PaymentProcessorFactory,
                new AddPaymentRequest());
        }

        /// <summary>
        /// Opens the payment dialog for the unpaid rest of the invoice.
        /// </summary>
        public void AddInvoicePayment(Entities.Invoice invoice)
        {
            Context.ModalDialogService.ShowDialog(CreateInvoicePaymentItem(invoice));
        }

        protected virtual AddPaymentDialogViewModel CreateInvoicePaymentItem(Entities.Invoice invoice)
        {
            return new AddPaymentDialogViewModel(this, AddPayment, FolioService, Context, PaymentProcessorFactory,
                new AddPaymentRequest
                {
                    Invoice = invoice,
                    Amount = invoice.LocalCurrencyBalance ?? 0
                });
        }

        protected abstract bool AddPayment(FolioDialogOperationViewModel<AddPaymentRequestViewModel> dialog, AddPaymentRequestViewModel paymentRequest, Func<Exception, bool> exceptionHandler);

        public abstract bool TransferTransactions(TransferTransactionsRequest request, Action success, Func<Exception, bool> exceptionHandler);

        public abstract void SearchFoliosAsync(SearchFolioFilter filter, Action<List<FolioInfo>> onCompleteAction);

        public abstract void GetFolioInfoAsync(long folioId, Action<List<FolioInfo>> onCompleteAction);

        /// <summary>
        /// Dialog for adding a service; null where the folio takes no services.
        /// </summary>
        public virtual ServiceItemAddViewModel BuildServiceItemAddViewModel()
        {
            return null;
        }

        public abstract void AddServiceItem(AddServiceRequestViewModel serviceItem);

        /// <summary>
        /// Stay intervals of the owner, offered as dates of services and transfer rules.
        /// </summary>
        public virtual IStayDateRangeInfo[] StayIntervals => new IStayDateRangeInfo[0];

        /// <summary>
        /// Data the templates of transaction names (fiscal names) are filled from.
        /// </summary>
        public virtual TransactionTemplateContext GetTransactionTemplateData(Transaction tran)
        {
            var pocket = Pockets.FirstOrDefault(p => p.Id == tran.FolioPocketId);
            return new TransactionTemplateContext(new TransactionViewModel(pocket, tran, Context));
        }

        /// <summary>
        /// Puts the owner model the server returned into the owner.
        /// </summary>
        public void OwnerUpdated(FolioOperationResponse response)
        {
            Owner.UpdateModel(response.Model);
            Owner.HasChanges = !response.DataSaved;
        }

        #endregion
    }
}
