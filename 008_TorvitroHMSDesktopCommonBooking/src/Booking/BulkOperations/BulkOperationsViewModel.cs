/*
 * Collects the settings for one batch change over a set of reservations and writes each one
 * straight into the BulkOperationRequest held in Model. Scalar properties read and write Model
 * fields and raise change notifications. Tag editors, marketing data, the stay-price editor and
 * the invoice-blank picker are built on first read and cached. Rate, room-type and package
 * settings share one ChangeRateRoomTypeRequest, created by the first write to any of them. Closing
 * the dialog copies the tags-to-delete and package selections into Model before the base class
 * finishes the close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Booking.BulkOperations;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Common.Booking.Shared.ViewModelWrappers;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF.Behaviours;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Quirco.Common.Mvvm.Collections;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks;
using System.Collections;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Common.Booking.Booking.BulkOperations
{
    /// <summary>
    /// Modal dialog with Apply and Close buttons. It passes itself to Tags as the IHasTagsEntity
    /// whose SerializedTags are edited.
    /// </summary>
    public class BulkOperationsViewModel : BaseModalDialogViewModel<bool?>, IHasTagsEntity
    {
        /// <summary>
        /// Wraps each ReservationDto of model.Reservations in a ReservationDtoViewModel built with
        /// the shared context. The third argument supplies a fresh empty DTO when the collection
        /// needs a new item.
        /// </summary>
        public NestedObservableCollection<BL.Contracts.Booking.ReservationDto, ReservationDtoViewModel> Reservations { get; }

        public Infrastructure.Dictionaries.DictionaryRegistry Dictionaries => _context.Dictionaries;

        private readonly BookingModuleViewModelContext _context;

        /// <summary>
        /// The request that every property edits. It is the object passed to the constructor,
        /// filled in place, so the caller's instance holds the choices made in the dialog.
        /// </summary>
        protected readonly BulkOperationRequest Model;
        private TagsViewModel _tags;

        private TagsViewModel _tagsToDelete;
        private MarketingDataViewModel _marketingData;
        private ChangeStayPriceViewModel _changePrice;

        /// <summary>
        /// Holds the tags to delete outside Model until the dialog closes.
        /// </summary>
        private TagsWrapper _serializedTagsToDelete;
        private Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks.InvoiceBlankViewModel _invoiceBlankViewModel;
        private AutoCompleteBoxItemsViewModel _invoiceBlankAutoCompleteBoxItemsViewModel;

        public BulkOperationsViewModel(BookingModuleViewModelContext context, BulkOperationRequest model) : base(Loc("Batch change reservations"))
        {
            _context = context;
            Model = model;

            Reservations = new NestedObservableCollection<BL.Contracts.Booking.ReservationDto, ReservationDtoViewModel>(model.Reservations, m => new ReservationDtoViewModel(m, context), () => new BL.Contracts.Booking.ReservationDto());

            // Apply is the default button and closes with true; Close is the cancel button and
            // closes with false.
            WithButton(Loc("Apply"), Quirco.Common.Mvvm.Commands.CommandKind.Ok, isDefault: true, isCancel: false,
                result: true);
            WithButton(Loc("Close"), Quirco.Common.Mvvm.Commands.CommandKind.Cancel, isDefault: false, isCancel: true,
                result: false);
        }

        public BookingModuleViewModelContext Context => _context;

        public string Comment
        {
            get { return Model.Comment; }
            set
            {
                if (Model.Comment == value) return;
                Model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        public string SerializedTags
        {
            get { return Model.SerializedTags; }
            set
            {
                if (Model.SerializedTags == value) return;
                Model.SerializedTags = value;
                OnPropertyChanged(() => SerializedTags);
            }
        }

        /// <summary>
        /// Built once, from the value Model.SerializedTagsToDelete has at first read. Later edits
        /// stay in the wrapper until CmdCloseDialogExecute copies them back to Model.
        /// </summary>
        public TagsWrapper SerializedTagsToDelete => _serializedTagsToDelete ?? (_serializedTagsToDelete = new TagsWrapper(Model.SerializedTagsToDelete));

        /// <summary>
        /// Tags edits SerializedTags on this view model, while TagsToDelete edits the separate
        /// wrapper. Both are created for the Reservation entity type.
        /// </summary>
        public TagsViewModel Tags => _tags ?? (_tags = new TagsViewModel(_context.Dictionaries, this, _context.SecurityContext, typeof(Entities.Reservation)));
        public TagsViewModel TagsToDelete => _tagsToDelete ?? (_tagsToDelete = new TagsViewModel(_context.Dictionaries, SerializedTagsToDelete, _context.SecurityContext, typeof(Entities.Reservation)));


        /// <summary>
        /// Маркетинг
        /// </summary>
        public MarketingDataViewModel MarketingData => _marketingData ?? (_marketingData = new MarketingDataViewModel(Model.MarketingData, Dictionaries));

        /// <summary>
        /// Id нового тарифа
        /// </summary>
        public long? NewRateId
        {
            // Returns null while no rate request exists.
            get { return Model.RateRequest?.NewRateId; }
            set
            {
                // The first write to any rate-request property creates the shared request, even
                // when the written value is null, so Model.RateRequest is non-null from then on.
                if (Model.RateRequest == null)
                    Model.RateRequest = new ChangeRateRoomTypeRequest();
                Model.RateRequest.NewRateId = value;
                OnPropertyChanged(() => NewRateId);
            }
        }


        /// <summary>
        /// Id нового типа номера
        /// </summary>
        public long? NewRoomTypeId
        {
            get { return Model.RateRequest?.NewRoomTypeId; }
            set
            {
                if (Model.RateRequest == null)
                    Model.RateRequest = new ChangeRateRoomTypeRequest();
                Model.RateRequest.NewRoomTypeId = value;
                OnPropertyChanged(() => NewRoomTypeId);
            }
        }

        /// <summary>
        /// Причина не перерасчитывать цену
        /// </summary>
        public long? DontRecalcPriceReasonId
        {
            get { return Model.RateRequest?.DontRecalcPriceReasonId; }
            set
            {
                if (Model.RateRequest == null)
                    Model.RateRequest = new ChangeRateRoomTypeRequest();
                Model.RateRequest.DontRecalcPriceReasonId = value;
                OnPropertyChanged(() => DontRecalcPriceReasonId);
            }
        }
        /// <summary>
        /// Дата, с которой меняем тариф
        /// </summary>
        public DateTime? RateApplyFrom
        {
            get { return Model.RateRequest?.ApplyFrom; }
            set
            {
                if (Model.RateRequest == null)
                    Model.RateRequest = new ChangeRateRoomTypeRequest();
                Model.RateRequest.ApplyFrom = value;
                OnPropertyChanged(() => RateApplyFrom);
            }
        }
        /// <summary>
        /// Дата, по которую меняем тариф
        /// </summary>
        public DateTime? RateApplyTo
        {
            get { return Model.RateRequest?.ApplyTo; }
            set
            {
                if (Model.RateRequest == null)
                    Model.RateRequest = new ChangeRateRoomTypeRequest();
                Model.RateRequest.ApplyTo = value;
                OnPropertyChanged(() => RateApplyTo);
            }
        }
        /// <summary>
        /// Пакеты для добавления
        /// </summary>
        public List<object> AddPackages { get; set; }

        /// <summary>
        /// Пакеты для удаления
        /// </summary>
        public List<object> RemovePackages { get; set; }
        /// <summary>
        /// Новая дата заезда
        /// </summary>
        public DateTime? NewArrivalDate
        {
            get { return Model.NewArrivalDate; }
            set
            {
                // Unlike Comment and SerializedTags, the date and flag setters write and notify
                // even when the value is unchanged.
                Model.NewArrivalDate = value;
                OnPropertyChanged(() => NewArrivalDate);
            }
        }
        /// <summary>
        /// Новая дата выезда
        /// </summary>
        public DateTime? NewDepartureDate
        {
            get { return Model.NewDepartureDate; }
            set
            {
                Model.NewDepartureDate = value;
                OnPropertyChanged(() => NewDepartureDate);
            }
        }

        public bool UpdatePrice
        {
            get { return Model.UpdatePrice; }
            set
            {
                Model.UpdatePrice = value;
                OnPropertyChanged(() => UpdatePrice);
            }
        }
        /// <summary>
        /// Пересчитать цены
        /// </summary>
        public bool RecalculatePrice
        {
            get { return Model.RecalculatePrice; }
            set
            {
                Model.RecalculatePrice = value;
                OnPropertyChanged(() => RecalculatePrice);
            }
        }

        /// <summary>
        /// Поменять цену
        /// </summary>
        public ChangeStayPriceViewModel ChangePrice
        {
            get
            {
                if (_changePrice == null)
                {
                    // With no reservations nothing is built and null is returned. The field stays
                    // null, so the next read tries again.
                    if (Model.Reservations?.Any() == true)
                    {
                        var firstRes = Model.Reservations.First();
                        var prop = Dictionaries.Property.Get(firstRes.PropertyId);

                        // The range runs from the earliest arrival to the latest departure over
                        // all reservations, for example arrivals on days 1 and 3 with departures
                        // on days 5 and 7 give days 1 to 7. The first reservation's stay charge
                        // unit, and its property's check-in and check-out times for that unit,
                        // decide how the range is cut into stay ranges.
                        var availableRanges = DateRangesHelper.BuildStayDateRanges(new Entities.Shared.DateRange(Model.Reservations.Min(r => r.ArrivalDate), Model.Reservations.Max(r => r.DepartureDate)), firstRes.StayChargeUnit, prop.Model.GetCheckinTime(firstRes.StayChargeUnit), prop.Model.GetCheckoutTime(firstRes.StayChargeUnit))
                            .Select(dr => new TimelineRepresentation(dr, firstRes.StayChargeUnit)).ToArray();

                        // The editor writes into Model.PriceUpdateRequest, so price choices land
                        // in the same request object.
                        _changePrice = new ChangeStayPriceViewModel(_context, Model.PriceUpdateRequest, availableRanges);
                    }

                }
                return _changePrice;
            }
        }




        public long? CreateInvoiceTypeId
        {
            get { return Model.CreateInvoiceTypeId; }
            set
            {
                Model.CreateInvoiceTypeId = value;
                OnPropertyChanged(() => CreateInvoiceTypeId);

                // Changing the invoice type drops the chosen blank. The setter below also clears
                // Model.StartingInvoiceBlank, so the getter does not rebuild a wrapper around the
                // old blank.
                InvoiceBlankViewModel = null;
            }
        }

        public InvoiceBlankViewModel InvoiceBlankViewModel
        {
            get
            {
                if (_invoiceBlankViewModel == null)
                {
                    // Builds the wrapper only when an invoice type is chosen and Model already
                    // holds a starting blank. Otherwise it returns null and retries on the next
                    // read.
                    if (CreateInvoiceTypeId.HasValue && Model.StartingInvoiceBlank != null)
                    {
                        _invoiceBlankViewModel = new InvoiceBlankViewModel(_context, Model.StartingInvoiceBlank);
                    }
                }
                return _invoiceBlankViewModel;
            }
            set
            {
                if (_invoiceBlankViewModel == value) return;
                _invoiceBlankViewModel = value;
                // Keeps Model.StartingInvoiceBlank in step with the selection, including null when
                // it is cleared.
                Model.StartingInvoiceBlank = value?.Model;
                OnPropertyChanged("InvoiceBlankViewModel");
            }
        }


        /// <summary>
        /// The items source is built once and cached. Each lookup reads CreateInvoiceTypeId when it
        /// runs, so lookups made after a type change filter by the new type.
        /// </summary>
        [AffectedByProperties("CreateInvoiceTypeId")]
        public AutoCompleteBoxItemsViewModel InvoiceBlankAutoCompleteBoxItemsViewModel
        {
            get
            {
                if (_invoiceBlankAutoCompleteBoxItemsViewModel == null)
                {
                    // For each typed text it runs an operation that asks the folio service for at
                    // most 50 blanks in New status that match the text and the current invoice
                    // type. Inside the task it waits on the async call's Result. Each returned
                    // InvoiceBlank is wrapped in an InvoiceBlankViewModel, and items of any other
                    // type are dropped.
                    _invoiceBlankAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(
                        _context.TaskManager,
                        invoiceBlankName => new Operation<IEnumerable>(Loc("Load document templates"),
                            new System.Threading.Tasks.Task<IEnumerable>(() => _context.FolioService.GetInvoiceBlanksAsync(
                                new InvoiceBlankFilter()
                                {
                                    Query = invoiceBlankName,
                                    Statuses = new List<InvoiceBlankStatus>()
                                    {
                                        InvoiceBlankStatus.New
                                    },
                                    Limit = 50,
                                    InvoiceTypeId = CreateInvoiceTypeId //Передаем тип инвойсов
                                }).Result.AsEnumerable()), false),
                        true,
                        true,
                        (models) => models.OfType<InvoiceBlank>()
                            .Select(ib => new InvoiceBlankViewModel(_context, ib)));
                }
                return _invoiceBlankAutoCompleteBoxItemsViewModel;
            }
        }

        public bool CreateInvoiceSkipIfExists
        {
            get { return Model.InvoiceSkipIfExists; }
            set
            {
                Model.InvoiceSkipIfExists = value;
                OnPropertyChanged(() => CreateInvoiceSkipIfExists);
            }
        }

        public long? CancellationReasonId
        {
            get { return Model.CancellationReasonId; }
            set
            {
                Model.CancellationReasonId = value;
                OnPropertyChanged(() => CancellationReasonId);
            }
        }

        /// <summary>
        /// A new dictionary is built on every read. Keys are localized captions; values are what
        /// Model.TransitionId stores, with "Don't change" mapping to null.
        /// </summary>
        public Dictionary<string, string> TransitionIds => new Dictionary<string, string>()
        {
            {Loc("Don't change"), null},
            {Loc("Check in"), "InHouse"},
            {Loc("Check out"), "Out"},
            {Loc("Cancel"),  "Cancel"},
        };

        protected override void CmdCloseDialogExecute(bool? result)
        {
            // Copies the edited tags-to-delete into Model whatever the result is.
            Model.SerializedTagsToDelete = SerializedTagsToDelete.SerializedTags;
            // Package lists are written only when at least one of them has items; the rate request
            // is created first if it is missing. A null list stays null. Each element must be a
            // boxed long, because Cast<long> throws InvalidCastException for any other type.
            if (AddPackages?.Any() == true || RemovePackages?.Any() == true)
            {
                if (Model.RateRequest == null)
                    Model.RateRequest = new ChangeRateRoomTypeRequest();
                Model.RateRequest.AddPackages = AddPackages?.Cast<long>().ToList();
                Model.RateRequest.RemovePackages = RemovePackages?.Cast<long>().ToList();
            }

            // The base close runs last, after Model holds every choice.
            base.CmdCloseDialogExecute(result);
        }

        public string TransitionId { get { return Model.TransitionId; } set { Model.TransitionId = value; OnPropertyChanged(()=>TransitionId); } }

        /// <summary>
        /// Создать отдельные брони из групповой
        /// </summary>
        public bool SplitReservations { get { return Model.SplitReservations; } set { Model.SplitReservations = value; OnPropertyChanged(() => SplitReservations); } }
    }
}
