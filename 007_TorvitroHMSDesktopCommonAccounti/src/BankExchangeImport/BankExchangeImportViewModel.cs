/*
 * Holds the settings for importing payments from a bank exchange file: the file name, transaction
 * codes for individual, company and direct-bill payments, the distribution mode and the
 * outgoing-payment flag. Most settings are written straight into BankExchangeImportModel. The
 * model starts with the current property's id and follows later property changes through the event
 * aggregator. Analyze needs a file that exists, and Import, which is exposed as the card's save
 * command, needs transaction codes; each code setter re-checks whether Import can run. There is no
 * load operation, and CmdCancel is null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Infrastructure._1cParser;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using Prism.Commands;


namespace Torvitro.HMS.Desktop.Common.Accounting.BankExchangeImport
{
    public partial class BankExchangeImportViewModel : CardViewModel<BankExchangeImportModel>, IHasIcon
    {
        private readonly ITaskManager _taskManager;
        private readonly IFolioServiceAsync _folioServiceAsync;
        private readonly ViewModelContext _context;
        private string _fileName;
        /// <summary>
        /// Backing field for CmdSave, which is created on first read.
        /// </summary>
        private NamedCommand _cmdImport;
        private NamedCommand _cmdAnalyze;
        private BankExchangeData _bankExchangeData;
        private TransactionCodeViewModel _companyBankTransactionCode;
        private TransactionCodeViewModel _individualBankTransactionCode;
        private TransactionCodeViewModel _directBillTransactionCode;

        public BankExchangeImportViewModel(ViewModelContext context, IModalDialogService modalDialogService,
            IFolioServiceAsync folioServiceAsync, bool loadModelOnActivation = false)
            : base(context.TaskManager, modalDialogService, loadModelOnActivation)
        {
            _taskManager = context.TaskManager;
            _folioServiceAsync = folioServiceAsync;
            _context = context;
            // This subscription keeps Model.PropertyId in step with the property currently
            // selected in the application.
            context.EventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(CurrentPropertyChangedHandler);
            // The model must exist before the transaction codes are assigned, because their
            // setters write ids into Model.
            UpdateModel(new BankExchangeImportModel() { PropertyId = _context.CurrentProperty.Id });
            // The individual and company codes both default to the same code: the first active,
            // non-deleted, non-revenue prepayment code. If there is none, both are null and Import
            // stays disabled.
            IndividualBankTransactionCode =
                CompanyBankTransactionCode =
                    context.Dictionaries.TransactionCode.FirstOrDefault(
                        tc =>
                            !tc.IsRevenue && tc.IsActive && !tc.DeletedDate.HasValue &&
                            tc.PaymentType == PaymentType.Prepayment);
            // Defaults to the first active, non-deleted, non-revenue in-house collection code; a
            // null value still lets Import run, but only in DirectBill mode.
            DirectBillTransactionCode =
                context.Dictionaries.TransactionCode.FirstOrDefault(
                    tc =>
                        !tc.IsRevenue && tc.IsActive && !tc.DeletedDate.HasValue &&
                        tc.PaymentType == PaymentType.InhouseCollection);
        }

        private void CurrentPropertyChangedHandler(long obj)
        {
            Model.PropertyId = obj;
        }

        public DictionaryRegistry Dictionaries
        {
            get { return _context.Dictionaries; }
        }



        public override string DisplayName
        {
            get { return "Import bank exchange".Loc(); }
        }

        public string Icon
        {
            get { return "\uf019"; }
        }

        protected override Operation<BankExchangeImportModel> GetLoadOperation()
        {
            // Returns null because the model is built in the constructor and not loaded.
            return null;
        }

        public override NamedCommand CmdSave
        {
            get
            {
                // Created once. The hot key is registered on S with two modifier sets, Control and
                // Control plus Shift.
                return _cmdImport ?? (_cmdImport = new NamedCommand(
                    "Import selected payments".Loc(),
                    new DelegateCommand(CmdImportExecute, CmdImportCanExecute))
                    .WithIcon("\uF019")
                    .WithKind(CommandKind.Save)
                    .WithHotKey(Key.S, modifiers: new[] { ModifierKeys.Control, ModifierKeys.Control | ModifierKeys.Shift }));
            }
        }

        [UiAspect]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                // An equal value returns early, so neither Analyze's re-check nor the change
                // notification fires.
                if (_fileName == value)
                {
                    return;
                }
                _fileName = value;
                // Analyze's availability depends on the file name, so it is re-checked on every
                // change.
                CmdAnalyze.RaiseCanExecuteChanged();
                OnPropertyChanged("FileName");
            }
        }

        private bool CmdImportCanExecute()
        {
            // Both bank codes are required. The direct-bill code is needed only outside DirectBill
            // mode; for example, in DirectBill mode with a null direct-bill code and both bank
            // codes set, this returns true.
            return IndividualBankTransactionCode != null && CompanyBankTransactionCode != null &&
                   (DistributionMode == PaymentDistributionMode.DirectBill || DirectBillTransactionCode != null);
        }

        public NamedCommand CmdAnalyze
        {
            get
            {
                return _cmdAnalyze ?? (_cmdAnalyze = new NamedCommand(
                    "Analyze".Loc(),
                    new DelegateCommand(CmdAnalyzeExecute, CmdAnalyzeCanExecute)));
            }
        }

        [UiAspect]
        public BankExchangeData BankExchangeData
        {
            get { return _bankExchangeData; }
            set
            {
                _bankExchangeData = value;
                OnPropertyChanged("BankExchangeData");
            }
        }

        /// <summary>
        /// Every read sets each outgoing payment's amount in the model itself to its negative, so
        /// later reads leave it negative.
        /// </summary>
        public List<BankExchangeImportItemViewModel> Documents
        {
            get
            {
                if (Model?.Items != null)
                {
                    foreach (var d in Model.Items)
                    {
                        if (d.IsOutgoingPayment)
                        {
                            // Abs followed by negation makes 150 into -150 and leaves -150 as
                            // -150.
                            d.Document.Amount = -Math.Abs(d.Document.Amount);
                        }
                    }
                    // New item view models are built on every read, so any state held in them is
                    // lost between reads.
                    return Model.Items.Select(x => new BankExchangeImportItemViewModel(x, _folioServiceAsync, _context)).ToList();
                }
                // Returns an empty list rather than null when there is no model or no items.
                return new List<BankExchangeImportItemViewModel>();
            }
        }

        [UiAspect]
        public TransactionCodeViewModel IndividualBankTransactionCode
        {
            get { return _individualBankTransactionCode; }
            set
            {
                if (_individualBankTransactionCode == value)
                {
                    return;
                }
                _individualBankTransactionCode = value;
                // A cleared code is stored as id 0, whereas the direct-bill setter stores null.
                Model.IndividualBankTransactionCodeId = value?.Id ?? 0;
                OnPropertyChanged("IndividualBankTransactionCode");
                // Every code change re-checks whether Import can run, because CmdImportCanExecute
                // reads all three codes.
                CmdSave.RaiseCanExecuteChanged();
            }
        }

        [UiAspect]
        public PaymentDistributionMode DistributionMode
        {
            // The mode is read from and written to the model directly, with no check for an equal
            // value.
            get { return Model.Mode; }
            set
            {
                Model.Mode = value;
                OnPropertyChanged("DistributionMode");
            }
        }

        [UiAspect]
        public TransactionCodeViewModel CompanyBankTransactionCode
        {
            get { return _companyBankTransactionCode; }
            set
            {
                if (_companyBankTransactionCode == value)
                {
                    return;
                }
                _companyBankTransactionCode = value;
                Model.CompanyBankTransactionCodeId = value?.Id ?? 0;
                OnPropertyChanged("CompanyBankTransactionCode");
                CmdSave.RaiseCanExecuteChanged();
            }
        }

        [UiAspect]
        public TransactionCodeViewModel DirectBillTransactionCode
        {
            get { return _directBillTransactionCode; }
            set
            {
                if (_directBillTransactionCode == value)
                {
                    return;
                }
                _directBillTransactionCode = value;
                Model.DirectBillTransactionCodeId = value?.Id;
                OnPropertyChanged("DirectBillTransactionCode");
                CmdSave.RaiseCanExecuteChanged();
            }
        }


        [UiAspect]
        public bool ProcessOutgoingPayments
        {
            get { return Model.ProcessOutgoingPayments; }
            set
            {
                Model.ProcessOutgoingPayments = value;
                OnPropertyChanged("ProcessOutgoingPayments");
            }
        }

        private bool CmdAnalyzeCanExecute()
        {
            // Needs a non-empty name and a file that exists when the check runs. It is re-checked
            // only when FileName changes, so a file deleted later still leaves Analyze enabled
            // until then.
            return !string.IsNullOrEmpty(FileName) && File.Exists(FileName);
        }

        public override NamedCommand CmdCancel
        {
            // Overrides the base cancel command with null.
            get { return null; }
        }
    }
}
