/*
 * Dialog view model for adding a payment to a folio: it wraps an AddPaymentRequestViewModel as its
 * DataContext and also serves as the payment processing context handed to that request. A
 * destination folio can be picked through an auto-complete search or set by id, and either way the
 * folio's info is loaded to fill the list of destination pockets and preselect one. A change of
 * transaction code in the DataContext clears the custom commands and message and re-checks whether
 * OK is allowed. CmdOkCanExecute blocks fiscal payment methods that need detailed transactions
 * when none are present, and OnApplyException turns a server validation fault into an updated
 * model plus an error notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalDevices;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class AddPaymentDialogViewModel : FolioDialogOperationViewModel<AddPaymentRequestViewModel>, IPaymentProcessingContext
    {
        private readonly IFolioServiceAsync _folioService;

        private BalanceTransferTargetType _balanceTransferType;

        public AddPaymentDialogViewModel(
            FolioViewModel folio,
            Func<FolioDialogOperationViewModel<AddPaymentRequestViewModel>, AddPaymentRequestViewModel, Func<Exception, bool>, bool> onApplyAction,
            IFolioServiceAsync folioService,
            ViewModelContext context,
            PaymentProcessorFactory paymentProcessorFactory,
            AddPaymentRequest request)
            : base(folio, null, onApplyAction)
        {
            // ReSharper disable once VirtualMemberCallInContructor
            DataContext = new AddPaymentRequestViewModel(folio, request, Context, paymentProcessorFactory, this);
            // The handler is attached right after DataContext is created, so every later
            // TransactionCode change resets the dialog state tied to the previous code and re-runs
            // CmdOkCanExecute.
            DataContext.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(DataContext.TransactionCode))
                {
                    CustomCommands = null;
                    Message = null;
                    CmdOk.RaiseCanExecuteChanged();
                }
            };
            _folioService = folioService;
        }

        /// <summary>
        /// Доступные способы перемещения фолио
        /// </summary>
        public BalanceTransferTargetType BalanceTransferType
        {
            get { return _balanceTransferType; }
            set
            {
                _balanceTransferType = value;
                OnPropertyChanged(nameof(BalanceTransferType));
            }
        }

        private AutoCompleteBoxItemsViewModel _folioLookupItemsViewModel;

        public AutoCompleteBoxItemsViewModel FolioLookupItemsViewModel
        {
            get
            {
                // Built lazily on first read and then reused; its results keep only FolioInfo
                // items and wrap each in a FolioInfoViewModel.
                if (_folioLookupItemsViewModel == null)
                {
                    _folioLookupItemsViewModel = new AutoCompleteBoxItemsViewModel(
                        Context.TaskManager,
                        FolioLookupOperationBuilder,
                        true,
                        true,
                        (models) => models.OfType<FolioInfo>().Select(a => new FolioInfoViewModel(a, Context))
                    );
                }
                return _folioLookupItemsViewModel;
            }
        }

        private FolioInfoViewModel _destinationFolio;

        [ChildViewModel]
        public FolioInfoViewModel DestinationFolio
        {
            get
            {
                return _destinationFolio;
            }
            set
            {
                _destinationFolio = value;
                // Copies the selected folio's id into DestinationFolioId, whose setter starts the
                // info load that rebuilds the pocket list; choosing null clears the id but leaves
                // the current pockets in place.
                DestinationFolioId = _destinationFolio?.FolioId;
                OnPropertyChanged(nameof(DestinationFolio));
            }
        }

        private long? _destinationFolioId;

        [UiAspect]
        public long? DestinationFolioId
        {
            get
            {
                return _destinationFolioId;
            }
            set
            {
                _destinationFolioId = value;
                // На был выбран Folio по Ид,  обновляем Info
                if (_destinationFolioId.HasValue)
                {
                    Folio.GetFolioInfoAsync(_destinationFolioId.Value, OnDestinationFolioInfoLoaded);
                }
                OnPropertyChanged(nameof(DestinationFolioId));
            }
        }

        private List<FolioPocketInfoViewModel> _availableDestinationPockets;

        [UiAspect]
        [ChildViewModel]
        [AffectedByProperties("DestinationFolioId, DestinationFolio")]
        public List<FolioPocketInfoViewModel> AvailableDestinationPockets
        {
            get { return _availableDestinationPockets; }
            private set
            {
                _availableDestinationPockets = value;
                OnPropertyChanged(nameof(AvailableDestinationPockets));
            }
        }

        /// <summary>
        /// Builds the search run by the folio auto-complete: at most 15 matches for the typed text,
        /// with the dialog's own folio removed so a payment cannot target its source. The Task is
        /// created unstarted, so running it is left to whoever receives the Operation.
        /// </summary>
        private Operation<IEnumerable> FolioLookupOperationBuilder(string arg)
        {
            var filter = new SearchFolioFilter()
            {
                Query = arg,
                MaxRows = 15
            };

            return new Operation<IEnumerable>(
                Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("Search..."),
                (new System.Threading.Tasks.Task<IEnumerable>(() => _folioService.SearchFoliosAsync(filter).Result
                    .Where(a => a.FolioId != Folio.Id).AsEnumerable())),
                false);
        }

        private void OnDestinationFolioInfoLoaded(List<FolioInfo> obj)
        {
            // Single expects exactly one folio for the requested id and throws on zero or several.
            var folio = obj.Single();
            var pockets = new List<FolioPocketInfoViewModel>();
            foreach (var pocket in folio.Pockets)
            {
                pockets.Add(new FolioPocketInfoViewModel(pocket, Context.Dictionaries));
            }
            AvailableDestinationPockets = pockets;
            // Preselects the pocket whose standard pocket id equals the transaction code's default
            // pocket id, else the first pocket, else null when the folio has no pockets. For
            // example, with pockets of standard ids 3 and 7 and a default of 7, the second pocket
            // is chosen; with a default of 9, the first.
            DataContext.DestinationPocket = AvailableDestinationPockets.FirstOrDefault(p => p.Model.StandardFolioPocketId == DataContext.TransactionCode?.DefaultFolioPocketId) ??  AvailableDestinationPockets.FirstOrDefault();
        }

        public override string Title => Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("Add a payment");

        protected override string GetSaveCommandName()
        {
            return Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("Add new");
        }

        protected override bool OnApplyException(Exception arg)
        {
            // Only a validation fault for AddPaymentRequest is handled here: the first entity in
            // its detail replaces the request model, an error notification is shown, and true is
            // returned. Any other exception returns false.
            var validationFault = arg as FaultException<ValidationFault<AddPaymentRequest>>;
            if (validationFault != null)
            {
                DataContext.UpdateModel(validationFault.Detail.Entities.First());
                Context.NotificationsManager.Show(NotificationLevel.Error, Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("FolioManager_AddPayment_Добавление_платежа"), validationFault.Message);
                return true;
            }
            return false;
        }

        [AffectedByProperties(nameof(CustomCommands))]
        public IEnumerable<ICommand> SecondaryCommands => _customCommands;

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        public ICommand[] CustomCommands
        {
            get { return _customCommands; }
            set
            {
                _customCommands = value;
                OnPropertyChanged(nameof(CustomCommands));
            }
        }

        public CurrentWorkstation CurrentWorkstation => Context.CurrentWorkstation;
        public NotificationsManager NotificationsManager => Context.NotificationsManager;

        private string _message;
        private ICommand[] _customCommands;

        private bool _showCardInput;
        public bool ShowCardInput
        {
            get { return _showCardInput; }
            set
            {
                _showCardInput = value;
                OnPropertyChanged(nameof(ShowCardInput));
            }
        }

        public string CardNo
        {
            // Reads and writes DataContext.CardNo directly, raising the change on this view model
            // as well.
            get { return DataContext.CardNo; }
            set
            {
                DataContext.CardNo = value;
                OnPropertyChanged(nameof(CardNo));
            }
        }

        public TransactionViewModel[] OrderDetails => DataContext.DetailedTransactions;

        public decimal? MaxAmount
        {
            get { return DataContext.MaxAmount; }
            set
            {
                // Writes straight to DataContext without raising a change notification on this
                // view model.
                DataContext.MaxAmount = value;
            }
        }

        protected override bool CmdOkCanExecute()
        {
            // For transaction codes that need fiscal processing, the result comes from this check
            // alone and base.CmdOkCanExecute is not consulted; Message is cleared first so an
            // earlier warning does not linger.
            if (DataContext?.TransactionCode?.NeedFiscalProcessing == true)
            {
                Message = "";

                // if not Коррекция прихода
                if (DataContext?.Model?.PaymentKind != PaymentKind.CorrectionIncome && Context.CurrentProperty.PropertyConfiguration.Model.FolioSettings.RequireDetailedFiscalization == true)
                {
                    if (!(DataContext?.Model?.DetailedTransactions != null && DataContext.Model.DetailedTransactions.Any()))
                    {
                        Message = Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("This payment method can only be used with details");
                        return false;
                    }
                }
                return true;
            }

            return base.CmdOkCanExecute();
        }
    }
}
