/*
 * Shows one parsed bank statement entry in the import list and lets the user pick the company and
 * booking folios it should post to. Read-only properties pass through fields of the wrapped
 * document; Status and ErrorText write to the wrapped item and raise change notifications.
 * Choosing a company folio also sets the item's status and message. Each folio picker gets a
 * lazily built autocomplete source that runs a folio search through the context's task manager.
 * Only the three-argument constructor supplies the folio service, task manager and context, which
 * the lookups and folio wrappers need.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Common.Accounting.BankExchangeImport {

    public class BankExchangeImportItemViewModel : ViewModel<BankExchangeImportItem> {

        private readonly IFolioServiceAsync _folioServiceAsync;
        private readonly Quirco.Common.Infrastructure.Operations.ITaskManager _taskManager;
        private readonly ViewModelContext _context;

        public BankExchangeImportItemViewModel(BankExchangeImportItem model) { UpdateModel(model); }

        #region IsSelected

        /// <summary>
        /// Tied to Status, so a change to Status also refreshes this value.
        /// </summary>
        [AffectedByProperties(nameof(Status))]
        public bool IsSelected {
            // True only when the status is NotImported. Any other status, AlreadyImported
            // included, reads as false.
            get => Model.Status != BankExchangeItemStatus.AlreadyImported &&
                   Model.Status == BankExchangeItemStatus.NotImported;
            set {
                // Items that were already imported cannot have their selection changed.
                if (Model.Status == BankExchangeItemStatus.AlreadyImported)
                    return;

                // Checking the box stores NotImported and unchecking stores NotImportedSelected.
                // The getter then reads these statuses back as true and false.
                Model.Status = value
                    ? BankExchangeItemStatus.NotImported
                    : BankExchangeItemStatus.NotImportedSelected;

                OnPropertyChanged("IsSelected");
            }
        }

        [AffectedByProperties(nameof(Status))]
        public bool IsEnabled { get => Model.Status != BankExchangeItemStatus.AlreadyImported; }
        #endregion

        #region Status

        public BankExchangeItemStatus Status {
            get => Model.Status;
            set {
                Model.Status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        #endregion

        #region Title

        public string Title { get => Model.Document.Title; }
        #endregion

        #region Number

        public string Number { get => Model.Document.Number; }
        #endregion

        #region Date

        public DateTime Date { get => Model.Document.Date; }
        #endregion

        #region Amount

        public decimal Amount { get => Model.Document.Amount; }
        #endregion

        #region PayerAccountName

        public string PayerAccountName {
            // Joins name and tax number, for example "Acme (ИНН: 7701234567)". The label part is
            // fixed Russian text.
            get => Model.Document.PayerAccount.Name + " (ИНН: " + Model.Document.PayerAccount.INN + ")";
        }
        #endregion

        #region PayerAccountINN

        public string PayerAccountINN { get => Model.Document.PayerAccount.INN; }

        #endregion

        #region PayerAccountINNOwn

        /// <summary>
        /// A null INN counts as length 0, so it falls through to "Other".
        /// </summary>
        public string PayerAccountINNOwn { get => GetInnOwn(Model.Document.PayerAccount.INN?.Length ?? 0); }

        /// <summary>
        /// Classifies by digit count only, with no validation. A 10-character INN gives "Entity", a
        /// 12-character one gives "Individual", and lengths like 9 or 0 give "Other".
        /// </summary>
        private string GetInnOwn(int length) {
            if (length == 10)
                return Loc("Entity");

            if (length == 12)
                return Loc("Individual");

            return Loc("Other");
        }
        #endregion
        #region PaymentPurpose

        public string PaymentPurpose { get => Model.Document.PaymentPurpose; }
        #endregion

        #region ErrorText

        public string ErrorText {
            get => Model.ErrorText;
            set {
                Model.ErrorText = value;
                OnPropertyChanged("ErrorText");
            }
        }
        #endregion

        #region DestinationCompanyFolio

        [UiAspect]
        public FolioInfoViewModel DestinationCompanyFolio {
            get {

                // Wraps the model's folio on first read and caches the wrapper. If Model.FolioInfo
                // is replaced later without going through this setter, the old wrapper is still
                // returned.
                if (_destinationCompanyFolio == null && Model.FolioInfo != null)
                    _destinationCompanyFolio = new FolioInfoViewModel(Model.FolioInfo, _context);

                return _destinationCompanyFolio;
            }
            set {

                _destinationCompanyFolio = value;

                // Keeps the model in step with the chosen wrapper. Clearing the selection clears
                // Model.FolioInfo.
                Model.FolioInfo = value?.Model;

                // Clearing the folio marks the item as folio not found with "Account not found".
                // Choosing one resets it to NotImported with "Awaiting import". Any earlier status
                // is overwritten either way.
                if (value == null) {
                    Status = BankExchangeItemStatus.LynxFolioNotFound;
                    ErrorText = "Счёт не найден";
                } else {
                    Status = BankExchangeItemStatus.NotImported;
                    ErrorText = "Ожидает загрузки";
                }

                OnPropertyChanged("DestinationCompanyFolio");
            }
        }
        private FolioInfoViewModel _destinationCompanyFolio;
        #endregion
        #region DestinationBookingFolio

        [UiAspect]
        public FolioInfoViewModel DestinationBookingFolio {
            get {
                // Built and cached the same way as the company folio. Setting it does not touch
                // Status or ErrorText.
                if (_destinationBookingFolio == null && Model.BookingFolioInfo != null)
                    _destinationBookingFolio = new FolioInfoViewModel(Model.BookingFolioInfo, _context);

                return _destinationBookingFolio;
            }
            set {

                _destinationBookingFolio = value;

                Model.BookingFolioInfo = value?.Model;

                OnPropertyChanged("DestinationBookingFolio");
            }
        }
        private FolioInfoViewModel _destinationBookingFolio;

        #endregion

        public BankExchangeImportItemViewModel(
            BankExchangeImportItem model,
            IFolioServiceAsync folioServiceAsync,
            ViewModelContext context) {

            _folioServiceAsync = folioServiceAsync;
            _taskManager = context.TaskManager;
            _context = context;
            UpdateModel(model);
        }

        #region CompanyFolioLookupItemsViewModel
        /// <summary>
        /// Created once on first access. Results that are not FolioInfo are dropped by OfType; the
        /// rest are wrapped for display.
        /// </summary>
        public AutoCompleteBoxItemsViewModel CompanyFolioLookupItemsViewModel {
            get {
                if (_companyFolioLookupItemsViewModel == null) {
                    _companyFolioLookupItemsViewModel =
                        new AutoCompleteBoxItemsViewModel(
                            _taskManager,
                            FolioLookupOperationBuilder,
                            fireOnlyIfReceivedTextChanged: true,
                            fireOnlyIfPropChanged: true,
                            convertion: models =>
                                models.OfType<FolioInfo>().Select(a => new FolioInfoViewModel(a, _context)));
                }

                return _companyFolioLookupItemsViewModel;
            }
        }

        private AutoCompleteBoxItemsViewModel _companyFolioLookupItemsViewModel;

        private Quirco.Common.Infrastructure.Operations.Operation<System.Collections.IEnumerable>
            FolioLookupOperationBuilder(string arg) {
            SearchFolioFilter filter;
            // Searches all folio types for the typed text, capped at 15 rows.
            filter = new SearchFolioFilter { Query = arg, MaxRows = 15 };
            // The Task is built with its constructor, so it is not started here; running it is
            // left to the operation's executor. Its body blocks on the async search by reading
            // Result.
            return new Quirco.Common.Infrastructure.Operations.Operation<System.Collections.IEnumerable>("Поиск связанных счетов...",
                new System.Threading.Tasks.Task<System.Collections.IEnumerable>(
                    () => _folioServiceAsync.SearchFoliosAsync(filter).Result.AsEnumerable()));
        }

        #endregion

        #region BookingFolioLookupItemsViewModel

        public AutoCompleteBoxItemsViewModel BookingFolioLookupItemsViewModel {
            get {
                if (_bookingFolioLookupItemsViewModel == null) {
                    _bookingFolioLookupItemsViewModel =
                        new AutoCompleteBoxItemsViewModel(_taskManager,
                            BookingFolioLookupOperationBuilder,
                            fireOnlyIfReceivedTextChanged: true, fireOnlyIfPropChanged: true,
                            convertion: models =>
                                models.OfType<FolioInfo>().Select(a => new FolioInfoViewModel(a, _context)));
                }

                return _bookingFolioLookupItemsViewModel;
            }
        }

        private AutoCompleteBoxItemsViewModel _bookingFolioLookupItemsViewModel;

        private Quirco.Common.Infrastructure.Operations.Operation<System.Collections.IEnumerable>
            BookingFolioLookupOperationBuilder(string arg) {
            SearchFolioFilter filter;
            // Same as the company search, but limited to booking folios.
            filter = new SearchFolioFilter { Query = arg, MaxRows = 15, FolioType = FolioType.Booking };

            return new Quirco.Common.Infrastructure.Operations.Operation<System.Collections.IEnumerable>("Поиск связанных счетов...",
                new System.Threading.Tasks.Task<System.Collections.IEnumerable>(
                    () => _folioServiceAsync.SearchFoliosAsync(filter).Result.AsEnumerable()));
        }

        #endregion
    }
}
