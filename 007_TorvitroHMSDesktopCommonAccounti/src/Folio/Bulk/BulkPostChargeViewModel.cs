/*
 * Backs a modal dialog that posts one set of charges to several folios at once, writing the user's
 * choices straight into the BulkPostChargeRequest passed to the constructor. The constructor looks
 * up the folios named by the request's FolioIds and adds the post command. The list of chargeable
 * service variants is built on the first read of ServiceItems. On confirm, variants with a
 * positive quantity become transaction requests stamped with the dialog's comment and scheduled
 * date. The dialog then closes with true, and the caller's request object holds the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Folio.Bulk;
using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;


namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Bulk
{
    public class BulkPostChargeViewModel : BaseModalDialogViewModel<bool?>
    {
        #region Private fields
        private readonly ViewModelContext _context;

        private readonly IFolioServiceAsync _folioService;

        /// <summary>
        /// The request from the constructor; Comment, IsScheduled and ScheduledDate read and write
        /// it directly instead of keeping their own copies.
        /// </summary>
        protected readonly BulkPostChargeRequest Model;

        /// <summary>
        /// Cache behind ServiceItems; it stays null until that property is first read.
        /// </summary>
        private List<AddTransactionServiceItemViewModel> _serviceItems;

        protected static ILog Log = LogManager.GetLogger<BulkPostChargeViewModel>();

        #endregion PrivateFields

        #region Properties

        public NestedObservableCollection<FolioInfo, FolioInfoViewModel> FoliosInfos { get; }

        public DictionaryRegistry Dictionaries => _context.Dictionaries;

        public ViewModelContext Context => _context;

        public string Comment
        {
            get { return Model.Comment; }
            set
            {
                // Skipping equal values means no change notification is raised when the text has
                // not changed.
                if (value == Model.Comment)
                    return;
                Model.Comment = value;

                OnPropertyChanged(nameof(Comment));
            }
        }

        /// <summary>
        /// Scheduling starts from the current date of the context's current property.
        /// </summary>
        public DateTime MinimumScheduledDate => Context.CurrentProperty.CurrentDate;

        public DateTime? MaximumScheduledDate => null;

        public bool IsScheduled
        {
            get { return !Model.PostImmediately; }
            set
            {
                Model.PostImmediately = !value;
                // Turning scheduling on also sets the date to MinimumScheduledDate, and turning it
                // off clears it to null; both go through the ScheduledDate setter, which raises
                // its own notification.
                ScheduledDate = value ? (DateTime?)MinimumScheduledDate : null;
                OnPropertyChanged(nameof(IsScheduled));
            }
        }

        /// <summary>
        /// Отложенная дата размещения начислений
        /// </summary>
        public DateTime? ScheduledDate
        {
            get { return Model.ScheduledDate; }
            set
            {
                if (Model.ScheduledDate == value)
                    return;
                Model.ScheduledDate = value;
                OnPropertyChanged(nameof(ScheduledDate));
            }
        }

        /// <summary>
        /// Варианты стандартных кошельков для выбора
        /// </summary>
        [UiAspect]
        public IEnumerable<StandardFolioPocketViewModel> AvailableStandardPockets => _context.Dictionaries.StandardFolioPocket;

        /// <summary>
        /// Выбранный типовой кошелек
        /// </summary>
        public StandardFolioPocketViewModel StandardFolioPocket { get; set; }

        public List<AddTransactionServiceItemViewModel> ServiceItems
        {
            get
            {
                if (_serviceItems == null)
                {
                    _serviceItems = new List<AddTransactionServiceItemViewModel>();
                    // A service is kept only if it has at least one variant that is not
                    // package-only and its MarkingCategory is empty; because MarkingCategory is
                    // tested on the service, a service with one is dropped entirely, and a null
                    // ServiceVariants fails the == true test.
                    var serviceItems = Dictionaries.ServiceItem.GetAllActive().Where(s => s.ServiceVariants?.Any(x => !x.IsPackageOnly && string.IsNullOrEmpty(s.MarkingCategory)) == true).ToList();

                    Log.Info($"Найдено услуг для вывода вариантов: '{serviceItems.Count}'");
                    foreach (var service in serviceItems)
                    {
                        // One row per non-package variant, so a service with three such variants
                        // yields three rows.
                        foreach (var serviceItemVariant in service.ServiceVariants.Where(x => !x.IsPackageOnly))
                        {
                            _serviceItems.Add(GetAddTransactionServiceItemViewModel(service, serviceItemVariant));
                        }
                    }
                }

                return _serviceItems;
            }
        }

        private AddTransactionServiceItemViewModel GetAddTransactionServiceItemViewModel(ServiceItemViewModel service, ServiceItemVariantViewModel serviceItemVariant)
        {
            var transactionDetails = new TransactionDetails
            {
                TransactionCode = service.TransactionCode?.Code ?? service.ServiceGroup?.DefaultTransactionCode?.Code,
                ServiceItemVariantId = serviceItemVariant?.Id,
                Count = 0
            };
            var serviceItemViewModel = new AddTransactionServiceItemViewModel(transactionDetails, Context)
            {
                ServiceItem = service,
                ServiceItemVariant = serviceItemVariant
            };
            return serviceItemViewModel;
        }

        #endregion Properties

        #region Constructors

        public BulkPostChargeViewModel(ViewModelContext context, IFolioServiceAsync folioService, BulkPostChargeRequest request)
            : base(Loc("Bulk post charge"))
        {
            _context = context;
            _folioService = folioService;
            Model = request;

            var filters = new SearchFolioFilter { FoliosIds = request.FolioIds };
            // The folio lookup runs synchronously inside the constructor, filtered by the
            // request's folio IDs.
            var folioInfos = _folioService.SearchFolios(filters);

            FoliosInfos = new NestedObservableCollection<FolioInfo, FolioInfoViewModel>(
                folioInfos,
                fi => new FolioInfoViewModel(fi, context),
                () => new FolioInfo());

            var commandBulkPostCharge = new NamedCommand(key: Loc("Post charge"), command: new DelegateCommand(CmdBulkPostChargeExecute))
                .WithKind(CommandKind.OK)
                .WithDefaultFlag(true)
                .WithIcon("\uF07A", false);
            MainCommands.Add(commandBulkPostCharge);

            // The Close button is registered with isVisible false.
            WithButton(Loc("Close"), false, CommandKind.Cancel, true, isVisible: false);
        }

        #endregion Constructors


        #region Commands

        private void CmdBulkPostChargeExecute()
        {
            // Only rows with Quantity above zero become transaction requests.
            var selectedServiceViewModels = _serviceItems.Where(s => s.Quantity > 0).ToList();
            Model.AddTransactionRequests = selectedServiceViewModels.Select(s =>
            {
                // Each row's own TransactionDetails object is filled in place and reused as the
                // request, not copied.
                var t = s.Model;
                t.Name = s.ServiceItemName;
                t.Amount = s.Total?.Amount;
                t.Comment = Comment;
                t.ScheduledDate = ScheduledDate;
                return t;
            }).ToList();
            // Stays null when no standard pocket was chosen.
            Model.StandardFolioPocketId = StandardFolioPocket?.Id;



            // Passing true makes the dialog result true.
            CmdCloseDialogExecute(true);
        }

        #endregion Commands

    }
}
