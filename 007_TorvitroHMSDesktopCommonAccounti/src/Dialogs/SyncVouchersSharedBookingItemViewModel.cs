/*
 * View model for one shared booking item in voucher sync. It offers only the invoice types that
 * require a blank and preselects the first one, writing the chosen type's id into the model. A
 * starting invoice blank is chosen through an auto-complete that searches new blanks of the
 * selected type, and the choice is written back as the model's StartingBlankId. WithoutBlank is
 * stored on the model and switches the blank picker on or off through InvoiceBlankViewModelEnable.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    public class SyncVouchersSharedBookingItemViewModel : ViewModel<SyncVouchersSharedBookingItem>
    {
        private readonly ViewModelContext _context;
        private readonly IFolioServiceAsync _folioService;
        private InvoiceBlank _startingInvoiceBlank;

        public SyncVouchersSharedBookingItemViewModel(
            ViewModelContext context, 
            DictionaryRegistry dictionaries,
            IFolioServiceAsync folioService,
            SyncVouchersSharedBookingItem sharedBookingItem)
        {
            _context = context;
            _folioService = folioService;
            Dictionaries = dictionaries;

            // ViewModel обновляется после установки контекста, котрый определяет доступные Dictionaries
            UpdateModel(sharedBookingItem);

            // Выбираем типы счетов только приемлемые для выбора бланка
            InvoiceTypes = new ObservableCollection<InvoiceTypeViewModel>(Dictionaries.InvoiceType.Where(t => t.RequiresBlank));

            // Выбирает первое значение как значение по умолчанию
            InvoiceType = InvoiceTypes.FirstOrDefault();
        }

        private InvoiceBlankViewModel _invoiceBlankViewModel;

        public DictionaryRegistry Dictionaries { get; }

        public InvoiceBlankViewModel InvoiceBlankViewModel
        {
            get
            {
                if (_invoiceBlankViewModel == null && InvoiceType != null && _startingInvoiceBlank != null)
                {
                    _invoiceBlankViewModel = new InvoiceBlankViewModel(_context, _startingInvoiceBlank);
                }
                return _invoiceBlankViewModel;
            }
            set
            {
                // Assigning the same instance again does nothing; otherwise the blank, its model
                // and Model.StartingBlankId change together, and null clears the id.
                if (_invoiceBlankViewModel == value) return;
                _invoiceBlankViewModel = value;
                _startingInvoiceBlank = value?.Model;
                Model.StartingBlankId = value?.Model.Id;
                OnPropertyChanged(nameof(InvoiceBlankViewModel));
            }
        }

        public long? StartingBlankId => _startingInvoiceBlank?.Id;

        public string FullName => Model.FullName;

        public ObservableCollection<InvoiceTypeViewModel> InvoiceTypes { get; }

        private InvoiceTypeViewModel _invoiceType;

        public InvoiceTypeViewModel InvoiceType
        {
            get { return _invoiceType; }
            set
            {
                // The constructor can assign null when no invoice type requires a blank; the model
                // id is then left as it was.
                _invoiceType = value;
                if (value != null) Model.InvoiceTypeId = value.Id;
                OnPropertyChanged(nameof(InvoiceType));
            }
        }

        public bool WithoutBlank
        {
            get { return Model.WithoutBlank; }
            set
            {
                // The equality check means only real changes reach the model and raise
                // WithoutBlank, which also refreshes InvoiceBlankViewModelEnable.
                if (Model.WithoutBlank == value) return;
                Model.WithoutBlank = value;
                OnPropertyChanged(nameof(WithoutBlank));
            }
        }

        [AffectedByProperties(nameof(WithoutBlank))]
        public bool InvoiceBlankViewModelEnable => !WithoutBlank;

        private AutoCompleteBoxItemsViewModel _invoiceBlankAutoCompleteBoxItemsViewModel;

        /// <summary>
        /// Наличные счета (бланки) доступные по выбранному InvoiceType и фильтру. Используется в строке поиска
        /// </summary>
        [AffectedByProperties(nameof(InvoiceType))]
        public AutoCompleteBoxItemsViewModel InvoiceBlankAutoCompleteBoxItemsViewModel
        {
            get
            {
                // Created only once an invoice type exists and then reused. The search reads
                // InvoiceType when each query runs, so later type changes apply to new searches.
                // Example: typing "A1" with type 5 selected asks for up to 50 blanks with status
                // New, type 5 and query "A1", and each returned InvoiceBlank is wrapped in an
                // InvoiceBlankViewModel.
                if (_invoiceBlankAutoCompleteBoxItemsViewModel == null && InvoiceType != null)
                {
                    _invoiceBlankAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(
                        _context.TaskManager,
                        GetModelsOperationBuilder: (invoiceBlankName) =>
                            new Quirco.Common.Infrastructure.Operations.Operation<System.Collections.IEnumerable>(
                                Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("Load document templates"),
                                new System.Threading.Tasks.Task<System.Collections.IEnumerable>(() =>
                                    _folioService
                                        .GetInvoiceBlanksAsync(new InvoiceBlankFilter
                                        {
                                            Query = invoiceBlankName,
                                            Statuses = new[] { InvoiceBlankStatus.New }.ToList(),
                                            Limit = 50,
                                            InvoiceTypeId = InvoiceType.Id
                                        })
                                        .Result.AsEnumerable()),
                                false),
                        canSearchNotEmptyQueryOnly: true,
                        canSearchByEnter: true,
                        modelsTransformation: (models) =>
                            models.OfType<InvoiceBlank>().Select(ib => new InvoiceBlankViewModel(_context, ib))
                    );
                }
                return _invoiceBlankAutoCompleteBoxItemsViewModel;
            }
        }
    }
}
