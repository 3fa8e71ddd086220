/*
 * Runs the folio tab of one booking. It narrows the inherited transaction-code lists by booking
 * status and gathers the folios that transactions can be moved to. It builds print, invoice,
 * service and payment dialogs with booking data filled in, and adds payer details to fiscal
 * receipts. Most members override hooks of the generic auto-transfer folio base class. They all
 * read the owning BookingViewModel, reachable as both Owner and Booking. The two code lists are
 * cached once filled, so they keep the booking status seen at that first successful read.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Booking.Folio
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows.Input;


    using Common.Booking;
    using Common.Booking.Shared;
    using Quirco.Common.DeviceIntergration.Fiscals;


    using Folio;

    using Infrastructure.Dictionaries.ViewModels;

    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.BL.Contracts.Booking;
    using Torvitro.HMS.BL.Contracts.Folio;
    using Torvitro.HMS.BL.Contracts.Reporting;
    using Torvitro.HMS.BL.Contracts.Services;
    using Torvitro.HMS.Desktop.BookingModule.Booking.PrintableForms;
    using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;
    using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
    using Torvitro.HMS.Desktop.BookingModule.Shared;
    using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
    using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
    using Torvitro.HMS.Desktop.Common.Accounting.AutoTransfer;
    using Torvitro.HMS.Desktop.Common.Accounting.Dialogs;
    using Torvitro.HMS.Desktop.Common.Accounting.Folio;
    using Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments;
    using Torvitro.HMS.Desktop.Common.Accounting.Invoice;
    using Torvitro.HMS.Desktop.Common.Accounting.Services;
    using Torvitro.HMS.Desktop.Common.Accounting.Shared;
    using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;
    using Torvitro.HMS.Desktop.Common.Booking.Shared;
    using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;
    using Torvitro.HMS.Entities.Security;
    using Torvitro.HMS.Entities.Shared;

    using Unity;

    using Quirco.Common.Infrastructure.Configuration;
    using Quirco.Common.Infrastructure.Exceptions;
    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.HotKeys;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Mvvm.Operations;
    using Quirco.Common.Mvvm.ViewModels.Attributes;
    using Quirco.Common.Reporting;
    using Quirco.Common.WPF.HotKeys;
    using Quirco.SimpleLocalizer;



    public sealed class BookingFolioViewModel :
        FolioWithAutoTransferViewModel<BookingViewModel, BookingModel>, IHasHotKey, IFolioWithAutoTransferViewModel
    {
        #region Поля

        /// <summary>
        /// Backing field for AddChargeOpened. It is written only through the property setter, which
        /// also raises the change notification.
        /// </summary>
        private bool _addChargeOpened;
        /// <summary>
        /// Cache for the filtered revenue codes. It stays null until the getter runs while
        /// Owner.Status is non-empty. After that, nothing in this class rebuilds it.
        /// </summary>
        private ObservableCollection<TransactionCodeViewModel> _availableRevenueCodes;
        /// <summary>
        /// Cache for the filtered payment codes. It follows the same rules as the revenue cache: it
        /// is filled once, on the first read with a status.
        /// </summary>
        private ObservableCollection<TransactionCodeViewModel> _availablePaymentCodes;

        #endregion

        #region Конструктор

        /// <summary>
        /// The base constructor runs first and receives the booking as owner and BookingFolio as
        /// the printable form type. Only then is the folio model applied, so inherited setup is
        /// complete before UpdateModel sees the data.
        /// </summary>
        public BookingFolioViewModel(
            BookingViewModel booking,
            ViewModelContext context,
            Folio model,
            IReportFactory reportFactory,
            IFolioServiceAsync folioService,
            PaymentProcessorFactory paymentProcessorFactory)
            : base(booking, folioService, context, PrintableFormDtoType.BookingFolio, reportFactory, paymentProcessorFactory)
        {
            UpdateModel(model);
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Mirrors the owning booking's status, the same value that gates and drives the code
        /// filtering below.
        /// </summary>
        public string Status => Owner.Status;

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public override ObservableCollection<TransactionCodeViewModel> AvailableRevenueCodes
        {
            get
            {
                // While the status is null or empty the getter returns null and caches nothing, so
                // a later read can still fill the list. The true flag selects revenue mode in
                // FilterTransactionCodes. Whether non-cash payments are allowed is evaluated at
                // that moment and baked into the cached result.
                if (_availableRevenueCodes == null && !string.IsNullOrEmpty(Owner.Status))
                {
                    _availableRevenueCodes = FilterTransactionCodes(
                        base.AvailableRevenueCodes,
                        true,
                        Owner.Status,
                        CanAcceptNonCashPayments());
                }

                return _availableRevenueCodes;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public override ObservableCollection<TransactionCodeViewModel> AvailablePaymentCodes
        {
            get
            {
                // Same deferred pattern as the revenue list, with false selecting payment mode. A
                // status change after the first fill does not rebuild this list.
                if (_availablePaymentCodes == null && !string.IsNullOrEmpty(Owner.Status))
                {
                    _availablePaymentCodes = FilterTransactionCodes(
                        base.AvailablePaymentCodes,
                        false,
                        Owner.Status,
                        CanAcceptNonCashPayments());
                }

                return _availablePaymentCodes;
            }
        }

        /// <summary>
        /// Lazily yields transfer targets in a fixed order: base folios, the main guest's profile
        /// folio, qualifying split parts, related reservations, company, paying company, group
        /// booking, then agent accounts. Duplicates are not removed here. Targets known only by id
        /// are built with FolioService plus the id, while already loaded folios are wrapped
        /// directly.
        /// </summary>
        protected override IEnumerable<FolioInfoViewModel> GetAvailableDestinationFolios()
        {
            foreach (var folio in base.GetAvailableDestinationFolios())
            {
                yield return folio;
            }

            // MainGuest is dereferenced without a check, so it must be set. Only a missing profile
            // or profile folio is tolerated.
            if (Booking.MainGuest.GuestProfileViewModel?.Folio != null)
            {
                yield return new FolioInfoViewModel(Booking.MainGuest.GuestProfileViewModel.Folio, Context);
            }

            if (Owner.IsSplitted && Owner.SplitReservations != null && Owner.SplitReservations.Any())
            {
                foreach (var r in Owner.SplitReservations)
                {
                    // Leaves out this booking's own reservation, unsaved parts and parts without a
                    // folio. Only in-house, reservation or temporary-out parts are offered; a part
                    // in any other status is skipped.
                    if (r.Id != Owner.Id && r.Folio != null && !r.IsNew && r.Status.IsOneOf(
                            ReservationStatus.InHouse,
                            ReservationStatus.Reservation,
                            ReservationStatus.TemporaryOut))
                    {
                        var folioInfo = new FolioInfoViewModel(r.Folio, Context);
                        // Only split-part entries get the part's booking status copied onto their
                        // folio info model.
                        folioInfo.Model.Extra.BookingStatus = r.Status;
                        yield return folioInfo;
                    }
                }
            }

            if (Owner.RelatedReservations != null && Owner.RelatedReservations.Any())
            {
                foreach (var r in Owner.RelatedReservations)
                {
                    // Related reservations supply just a folio id, so the entry is built from the
                    // id and FolioService and labelled with that reservation's GenericNo.
                    yield return new FolioInfoViewModel(r.FolioId, Context, FolioService)
                                     {
                                         Model =
                                             {
                                                 GenericNo = r.GenericNo
                                             }
                                     };
                }
            }

            // CompanyProfileId is used here as an object carrying FolioId, Folio and GenericNo. A
            // loaded Folio is wrapped as is; otherwise the id is used, with the company's
            // GenericNo as label.
            if (Owner.CompanyProfileId?.FolioId != null)
            {
                if (Owner.CompanyProfileId.Folio != null)
                {
                    yield return new FolioInfoViewModel(Owner.CompanyProfileId.Folio, Context);
                }
                else
                {
                    yield return new FolioInfoViewModel(Owner.CompanyProfileId.FolioId.Value, Context, FolioService)
                                     {
                                         Model =
                                             {
                                                 GenericNo = Owner.CompanyProfileId.GenericNo
                                             }
                                     };
                }
            }

            // Same loaded-or-by-id choice for the paying company's folio.
            if (Owner.PayingCompanyProfileId?.FolioId != null)
            {
                if (Owner.PayingCompanyProfileId.Folio != null)
                {
                    yield return new FolioInfoViewModel(Owner.PayingCompanyProfileId.Folio, Context);
                }
                else
                {
                    yield return new FolioInfoViewModel(Owner.PayingCompanyProfileId.FolioId.Value, Context, FolioService)
                                     {
                                         Model =
                                             {
                                                 GenericNo = Owner.PayingCompanyProfileId.GenericNo
                                             }
                                     };
                }
            }

            // For group bookings QuotaInfo is dereferenced without a check, so it must be
            // non-null. A loaded group folio is preferred over one built from its FolioId.
            if (Owner.IsGroupBooking)
            {
                if (Owner.QuotaInfo.GroupBooking?.Folio != null)
                {
                    yield return new FolioInfoViewModel(Owner.QuotaInfo.GroupBooking.Folio, Context);
                }
                else if (Owner.QuotaInfo.GroupBooking?.FolioId != null)
                {
                    yield return new FolioInfoViewModel(Owner.QuotaInfo.GroupBooking.FolioId, Context, FolioService);
                }
            }

            if (Owner.ReservationAgents != null && Owner.ReservationAgents.Any())
            {
                foreach (var agent in Owner.ReservationAgents)
                {
                    // Agents without an account or without a folio id on it contribute nothing.
                    if (agent.Account?.FolioId != null)
                    {
                        yield return new FolioInfoViewModel(agent.Account.FolioId.Value, Context, FolioService);
                    }
                }
            }
        }

        /// <summary>
        /// Alias of Owner with the booking-specific type, used by the rest of the class.
        /// </summary>
        public BookingViewModel Booking => Owner;

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool AddChargeOpened
        {
            get
            {
                return _addChargeOpened;
            }
            set
            {
                _addChargeOpened = value;
                OnPropertyChanged("AddChargeOpened");
            }
        }
        #endregion

        #region Реализация GuestFolioViewModel

        /// <summary>
        /// Transaction-level rights: correcting and deleting a transaction each list only their own
        /// booking-folio permission.
        /// </summary>
        protected override FolioCommandPermissions GetTransactionLevelPermissions()
        {
            return new FolioCommandPermissions
                       {
                           CmdCorrectTransactionPermission = new[]
                                                                      {
                                                                          TorvitroPermission.Booking_Folio_CorrectTransaction
                                                                      },
                           CmdDeleteTransactionPermission = new[]
                                                                     {
                                                                         TorvitroPermission.Booking_Folio_DeleteTransaction
                                                                     }
                       };
        }

        /// <summary>
        /// Folio-level rights: every command lists Booking_Folio_Change. Correcting also lists the
        /// correct-transaction permission, and fiscalizing also lists cashbox access.
        /// </summary>
        protected override FolioCommandPermissions GetFolioLevelPermissions()
        {
            return new FolioCommandPermissions
                       {
                           CmdAddChargePermission = new[]
                                                             {
                                                                 TorvitroPermission.Booking_Folio_Change
                                                             },
                           CmdAddPaymentPermission = new[]
                                                              {
                                                                  TorvitroPermission.Booking_Folio_Change
                                                              },
                           CmdCorrectTransactionPermission = new[]
                                                                      {
                                                                          TorvitroPermission.Booking_Folio_Change,
                                                                          TorvitroPermission.Booking_Folio_CorrectTransaction
                                                                      },
                           CmdDeleteTransactionPermission = new[]
                                                                     {
                                                                         TorvitroPermission.Booking_Folio_Change
                                                                     },
                           CmdChangeCommentPermissions = new[]
                                                                  {
                                                                      TorvitroPermission.Booking_Folio_Change
                                                                  },
                           CmdFiscalizePermission = new[]
                                                              {
                                                                  TorvitroPermission.Booking_Folio_Change,
                                                                  TorvitroPermission.Cashbox_Access
                                                              }
                       };
        }

        /// <summary>
        /// Has two paths. If the report definition names a view model type, that type is resolved
        /// from a fresh Unity container holding the dialog, this folio, context, report factory,
        /// chosen transactions, report parameters and definition. Otherwise a BookingFolioFormDto
        /// is built directly.
        /// </summary>
        protected override PrintableFormDto CreatePrintableForm(PrintFolioDialogViewModel printDialog, List<TransactionViewModel> transactionsToPrint)
        {
            var report = ReportFactory.GetReportDefinition(printDialog.SelectedPrintableFormViewModel.ReportUri);
            if (!string.IsNullOrEmpty(report.ViewModelType))
            {
                // Type.GetType returns null when the stored type name cannot be found. That case
                // becomes a localized ApplicationException naming both the form URI and the type.
                var type = System.Type.GetType(report.ViewModelType);

                if (type == null)
                {
                    throw new ApplicationException(
                        $"{"Form".Loc()} {printDialog.SelectedPrintableFormViewModel.ReportUri}, {"typeNotFound".Loc()}: {report.ViewModelType}, {"contact support service".Loc()}");
                }

                // A new container per call keeps these registrations local to this one print
                // request.
                var container = new UnityContainer();
                container.RegisterInstance(printDialog);
                container.RegisterInstance(this);
                container.RegisterInstance(Context);
                container.RegisterInstance(ReportFactory);
                container.RegisterInstance(transactionsToPrint);
                container.RegisterInstance(report.Parameters);
                container.RegisterInstance(report);

                // The resolved object is cast to BookingFolioFormDto, so the configured type must
                // be that class or derive from it. Unity fills its constructor from the instances
                // registered above.
                return (BookingFolioFormDto)container.Resolve(type);
            }
            else
            {
                var dto =
                    new BookingFolioFormDto(printDialog, this, Context, ReportFactory, transactionsToPrint)
                        as PrintableFormDto;
                // Only this direct path attaches the booking's print log request; a resolved form
                // is returned exactly as constructed.
                dto.PrintFormRequest = dto.PrintFormLogRequest(Booking);

                return dto;
            }
        }

        /// <summary>
        /// A booking validation fault is handled here: the first entity in the fault detail
        /// replaces the booking model, and an error notification shows the fault message. Entities
        /// must hold at least one item or First throws. Returning true reports the error as
        /// handled; any other exception goes to the base handler.
        /// </summary>
        protected override bool FolioOperationErrorHandler(Exception arg)
        {
            var exception = arg as FaultException<ValidationFault<BookingModel>>;
            if (exception != null)
            {
                Owner.UpdateModel(exception.Detail.Entities.First());
                Context.NotificationsManager.Show(
                    Quirco.Common.Mvvm.Notifications.NotificationLevel.Error,
                    "ValidationError".Loc(),
                    exception.Message);
                return true;
            }

            return base.FolioOperationErrorHandler(arg);
        }

        /// <summary>
        /// Instruction-level auto-transfer rights: each command lists only its own
        /// auto-transfer-instruction permission.
        /// </summary>
        protected override AutoTransferCommandPermissions GetInstructionLevelAutoTransferPermissions()
            => new AutoTransferCommandPermissions
                   {
                       CmdAddPermission = new[]
                                              {
                                                 TorvitroPermission.Booking_AutoTransferInstruction_CreateNew
                                              },
                       CmdAnnulatePermission = new[]
                                              {
                                                 TorvitroPermission.Booking_AutoTransferInstruction_Annulate
                                              },
                       CmdDeletePermission = new[]
                                              {
                                                 TorvitroPermission.Booking_AutoTransferInstruction_Delete
                                              },
                       CmdEditPermission = new[]
                                                  {
                                                      TorvitroPermission.Booking_AutoTransferInstruction_Modify
                                                  },
                   };

        /// <summary>
        /// Folio-level auto-transfer rights: every command lists Booking_Modify alongside the
        /// matching instruction permission.
        /// </summary>
        protected override AutoTransferCommandPermissions GetFolioLevelAutoTransferPermissions()
            => new AutoTransferCommandPermissions
                   {
                       CmdAddPermission = new[]
                                              {
                                                  TorvitroPermission.Booking_Modify,
                                                  TorvitroPermission.Booking_AutoTransferInstruction_CreateNew
                                              },
                       CmdAnnulatePermission = new[]
                                              {
                                                  TorvitroPermission.Booking_Modify,
                                                  TorvitroPermission.Booking_AutoTransferInstruction_Annulate
                                              },
                       CmdDeletePermission = new[]
                                              {
                                                  TorvitroPermission.Booking_Modify,
                                                  TorvitroPermission.Booking_AutoTransferInstruction_Delete
                                              },
                       CmdEditPermission = new[]
                                                  {
                                                      TorvitroPermission.Booking_Modify,
                                                      TorvitroPermission.Booking_AutoTransferInstruction_Modify
                                                  },
                   };

        /// <summary>
        /// Builds a composite of two or three forms, in order: the invoice, then its base invoice
        /// tagged "Base" when one exists, then the booking form. The composite carries the
        /// booking's print log request.
        /// </summary>
        public override PrintableFormDto GetInvoicePrintingForm(PrintableFormViewModel printableForm, InvoiceViewModel invoiceViewModel)
        {
            var compositeForm = new CompositePrintableForm(printableForm, Context, ReportFactory);

            compositeForm.Forms.Add(new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel, null));

            if (invoiceViewModel.BaseInvoice != null)
            {
                compositeForm.Forms.Add(new PrintableInvoiceFormDto(printableForm, Context, ReportFactory, invoiceViewModel.BaseInvoice, "Base"));
            }

            compositeForm.Forms.Add(new BookingPrintableFormDto(printableForm, Context, ReportFactory, Booking, null));
            compositeForm.PrintFormRequest = compositeForm.PrintFormLogRequest(Booking);
            return compositeForm;
        }

        /// <summary>
        /// Adds the folios of non-primary split reservations to the base set. Union and Distinct
        /// compare by the view models' own equality. The presence check reads
        /// Booking.Model.SplitReservations, while the items come from Booking.SplitReservations.
        /// </summary>
        public override IEnumerable<FolioViewModel> GetSharedFolios()
        {
            if (this.Booking.Model.SplitReservations != null)
            {
                return
                    base.GetSharedFolios()
                        .Union(
                            this.Booking.SplitReservations.Where(sr => !sr.IsPrimary)
                                .Select(sr => sr.Folio)).Distinct();
            }

            return base.GetSharedFolios();
        }

        /// <summary>
        /// Yields entries guest by guest. Each guest gives an email entry when the address is
        /// non-empty, then one phone entry per non-empty number. For example, a guest with an email
        /// and two phones yields three entries, and a guest with neither yields none.
        /// </summary>
        protected override IEnumerable<PaymentContactInfo> GetContactInfos()
        {
            foreach (var guest in this.Booking.ReservationGuests)
            {
                if (!string.IsNullOrEmpty(guest.Email))
                {
                    yield return new PaymentContactInfo(
                        guest.FullName,
                        PaymentContactType.Email,
                        guest.Email);
                }

                if (guest.Phones != null)
                {
                    foreach (GuestPhoneViewModel phone in guest.Phones)
                    {
                        if (!string.IsNullOrEmpty(phone.PhoneNumber))
                        {
                            yield return new PaymentContactInfo(
                                guest.FullName,
                                PaymentContactType.Phone,
                                phone.PhoneNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the richest template context. A transaction with a timeline id uses exactly that
        /// timeline item. Otherwise it uses the first non-deleted item whose span contains the
        /// scheduled calendar day, both ends inclusive. Failing both, it returns a plain context
        /// without booking data. For example, an item running from day 3 to day 5 matches a
        /// transaction scheduled on day 5.
        /// </summary>
        public override TransactionTemplateContext GetTransactionTemplateData(Transaction tran)
        {
            // The pocket is null when Pockets is null or no pocket has the transaction's pocket
            // id. It is passed on unchanged in every branch.
            var pocket = this.Pockets?.FirstOrDefault(p => p.Id == tran.FolioPocketId);

            // This id path uses First, so the item must exist or First throws. It also does not
            // skip deleted items, unlike the date search below.
            if (tran.TimelineId.HasValue)
            {
                return new BookingTransactionTemplateContext(
                    new TransactionViewModel(pocket, tran, Context),
                    this.Booking.Timeline.Items.First(x => x.Id == tran.TimelineId),
                    this.Booking.MainGuest);
            }

            var timelineItem =
                this.Booking.Timeline.Items.FirstOrDefault(
                    x => x.DateFrom.Date <= tran.ScheduledDate.Date && tran.ScheduledDate.Date <= x.DateTo.Date
                         && !x.IsDeleted);

            if (timelineItem != null)
            {
                return new BookingTransactionTemplateContext(
                    new TransactionViewModel(pocket, tran, Context),
                    timelineItem,
                    this.Booking.MainGuest);
            }

            return new TransactionTemplateContext(new TransactionViewModel(pocket, tran, Context));
        }

        /// <summary>
        /// The base charge dialog gets the booking's discount, looked up in the discount dictionary
        /// by DiscountId.
        /// </summary>
        public override AddTransactionDialogViewModel BuildChargeItemDialogModel()
        {
            var ti = base.BuildChargeItemDialogModel();
            ti.DataContext.Discount = Dictionaries.Discount.Get(this.Booking.DiscountId);

            return ti;
        }

        public override bool SupportsServiceItems => true;

        /// <summary>
        /// The service dialog starts at quantity 1 and uses the ranges from BuildStayRanges. The
        /// context is cast to BookingModuleViewModelContext for the availability service, so any
        /// other context type makes the cast throw.
        /// </summary>
        public override ServiceItemAddViewModel BuildServiceItemAddViewModel()
        {
            var service = new ServiceItemAddViewModel(
                Context,
                new AddServiceRequest { Quantity = 1 },
                this.FolioService,
                this.Booking.Model,
                ((BookingModuleViewModelContext)this.Context).AvailabilityService,
                this.StayIntervals);

            if (this.Booking.Timeline.SelectedItem != null)
            {
                // Both HasChanges flags are reset after preselecting the timeline's selected item,
                // so that preselection alone does not count as an unsaved edit.
                service.SetSelectedItem(this.Booking.Timeline.SelectedItem);
                service.ServiceItem.HasChanges = service.HasChanges = false;
            }

            return service;
        }

        /// <summary>
        /// Recomputed on every read, because BuildStayRanges builds a new array each time.
        /// </summary>
        public override IStayDateRangeInfo[] StayIntervals => this.BuildStayRanges();

        /// <summary>
        /// The hot key is F plus the global main-command modifiers, described as the folio tab. It
        /// is bound to the booking folio position and is not global; no action delegate is
        /// supplied.
        /// </summary>
        public Key HotKey => Key.F;

        public ModifierKeys[] HotKeyModifierKeys =>
            new[]
                {
                    HotKeyGlobalRegistry.MainCommandsModifiers
                };

        public Action HotKeyAction => null;

        public string HotKeyDescription => "Tab folio".Loc();

        public HotKeyPositionEnum HotKeyPosition => HotKeyPositionEnum.BookingFolio;

        public bool IsGlobalHotKey => false;

        #endregion

        #region Методы

        /// <summary>
        /// Takes the timeline items that implement IStayDateRangeInfo and appends one extra
        /// staying-time range starting at the last item's DateTo. The range is skipped when that
        /// last item has EarlyInLateOut set. For example, a last stay ending on day 10 adds a range
        /// from day 10 to day 11. An empty timeline gives an empty array.
        /// </summary>
        private IStayDateRangeInfo[] BuildStayRanges()
        {
            var timelineItems =
                Booking.Timeline.Items.OfType<IStayDateRangeInfo>().ToList();

            var lastTl = timelineItems.LastOrDefault();

            if (lastTl != null && !lastTl.EarlyInLateOut)
            {
                var tl4Service = new TimelineRepresentation(
                    new StayDateRange(lastTl.DateTo, lastTl.DateTo.AddDays(1), StayDateRangeType.StayingTime),
                    
                    // ReSharper disable once PossibleInvalidOperationException
                    (StayChargeUnit)this.Booking.Model.Reservation.StayChargeUnit);
                timelineItems.Add(tl4Service);
            }

            return timelineItems.ToArray();
        }
        #endregion

        /// <summary>
        /// Invoice payments are prefilled with the booking's loyalty card number.
        /// </summary>
        protected override AddPaymentDialogViewModel CreateInvoicePaymentItem(Invoice invoice)
        {
            var item = base.CreateInvoicePaymentItem(invoice);

            item.CardNo = Booking.LoyaltyCardNo;

            return item;
        }

        /// <summary>
        /// Ordinary payment dialogs get the same loyalty card prefill as invoice payments.
        /// </summary>
        public override AddPaymentDialogViewModel BuildPaymentDialogViewModel()
        {
            var item = base.BuildPaymentDialogViewModel();

            item.CardNo = Booking.LoyaltyCardNo;

            return item;
        }

        /// <summary>
        /// After base processing, fills in the receipt's counterparty and recipient from the
        /// transaction's pocket. Company and paying-company pockets take the chosen company's data,
        /// and the call throws if that company is missing or lacks a tax number. When the guest
        /// setting is on, guest pockets take the main guest's data.
        /// </summary>
        protected override void PostProcessFiscalRequest(IFiscalPrinterRequest request, Transaction tran)
        {
            base.PostProcessFiscalRequest(request, tran);

            // No matching pocket is tolerated, but Pockets itself must be non-null here, unlike in
            // GetTransactionTemplateData.
            var pocket = this.Pockets.FirstOrDefault(p => p.Id == tran.FolioPocketId);
            var standardFolioPocket = Dictionaries.StandardFolioPocket.Get(pocket?.StandardFolioPocketId);
            if (standardFolioPocket != null)
            {
                if (standardFolioPocket.FolioPocketPayer == StandardFolioPocketPayer.Company ||
                    standardFolioPocket.FolioPocketPayer == StandardFolioPocketPayer.CompanyPayer)
                {
                    // Company pockets use CompanyProfileId; paying-company pockets use
                    // PayingCompanyProfileId.
                    var account = standardFolioPocket.FolioPocketPayer == StandardFolioPocketPayer.Company
                                      ? this.Booking.CompanyProfileId
                                      : this.Booking.PayingCompanyProfileId;

                    // With no payer on the booking, a KnownException ends the fiscal processing
                    // before the receipt is touched.
                    if (account == null)
                    {
                        throw new KnownException(
                            "Фискализация невозможна",
                            $"Приём фискализируемой оплаты невозможен: у кармана не задан плательщик (компания или компания-плательщик)");
                    }

                    // ReSharper disable once SimplifyConditionalTernaryExpression
                    var dontRequireTIN = ConfigurationManager.Get("Fiscalization:DontRequireTIN", false) ? true : false;
                    // An empty tax number throws unless the Fiscalization:DontRequireTIN setting
                    // is true; that setting defaults to false.
                    if (string.IsNullOrEmpty(account.TaxIdentificationNumber) && !dontRequireTIN)
                    {
                        throw new KnownException(
                            "Фискализация невозможна",
                            $"Приём фискализируемой оплаты невозможен: у плательщика '{account.NameOnFolio}' не задан ИНН");
                    }

                    // Copies the payer's name, tax number, legal address data and bank details
                    // onto the receipt's counterparty.
                    request.Check.Contragent.Name = account.NameOnFolio;
                    request.Check.Contragent.Inn = account.TaxIdentificationNumber;
                    request.Check.Contragent.ZipCode = account.LegalAddressZip;
                    request.Check.Contragent.City = account.Ogrn;
                    request.Check.Contragent.Country = account.Kpp;
                    request.Check.Contragent.Address = account.LegalAddress;
                    request.Check.Contragent.BankName = account.BankName;
                    request.Check.Contragent.BankAccountNumber = account.PaymentAccount;

                    // The recipient's bank data comes from the business unit with the
                    // transaction's BusinessUnitId. When no unit matches, both fields are set to
                    // null.
                    var bunit = this.Dictionaries.BusinessUnit.FirstOrDefault(bu => bu.Id == tran.BusinessUnitId);
                    request.Check.Recipient.BankName = bunit?.BankName;
                    request.Check.Recipient.PaymentAccount = bunit?.PaymentAccount;
                }
            }

            // When this setting is on, the block runs for every pocket type. It sets the recipient
            // bank fields again from the same business-unit lookup, so a company pocket ends with
            // the same values.
            if (ConfigurationManager.Get<bool>("Fiscalization:PassGuestAsContragentOnFiscalization", false))
            {
                if (standardFolioPocket != null && standardFolioPocket.FolioPocketPayer == StandardFolioPocketPayer.Guest)
                {
                    var mainGuest = this.Booking.MainGuest;
                    request.Check.Contragent.Name = mainGuest.FullNameNoTitle;
                    request.Check.Contragent.ZipCode = mainGuest.Zip;
                    request.Check.Contragent.City = mainGuest.City;
                    request.Check.Contragent.Country = mainGuest.Country?.Name;
                    // Street and house number are joined with a comma even when either is empty.
                    // For example, an empty street with house 5 gives ", 5".
                    request.Check.Contragent.Address = $"{mainGuest.Street}, {mainGuest.HouseNo}";
                    request.Check.Contragent.Inn = mainGuest.TaxNumber;
                }

                var businessUnit = this.Dictionaries.BusinessUnit.FirstOrDefault(bu => bu.Id == tran.BusinessUnitId);

                request.Check.Recipient.BankName = businessUnit?.BankName;
                request.Check.Recipient.PaymentAccount = businessUnit?.PaymentAccount;
            }
        }

        /// <summary>
        /// The folio counts as root only when its booking is primary; a null booking counts as not
        /// root.
        /// </summary>
        public override bool IsRoot => this.Booking?.IsPrimary ?? false;


        /// <summary>
        /// Shows a dialog listing each split reservation by GenericNo and main guest name. It
        /// proceeds only if the dialog is confirmed and at least one item has an invoice type. It
        /// then sends a SyncVouchers request built from the booking model and the items' requests.
        /// On success the booking model is replaced with the result and InvoiceTransactions is
        /// cleared; errors go to the booking's OnError.
        /// </summary>
        protected override void CmdSyncVouchersExecute()
        {
            // Offers one entry per split reservation; a booking whose model has no split list has
            // nothing to offer.
            if (Booking.Model.SplitReservations == null)
            {
                return;
            }

            var dialog = new VoucherSyncDialogViewModel(
                Context,
                Dictionaries,
                FolioService,
                Booking.SplitReservations.Select(r => new SyncVouchersSharedBookingItem
                                                          {
                                                              GenericNo = r.GenericNo,
                                                              FullName = r.MainGuest.FullNameNoTitle
                                                          }).ToArray());

            // The dialog returns a nullable bool, and only an explicit true continues, so both
            // false and null end the command.
            var res = this.Context.ModalDialogService.ShowDialog<bool?>(dialog);
            if (res == true)
            {
                if (dialog.SharedBookingItems.Any(sbi => sbi.InvoiceType != null))
                {
                    // The operation's notification container is placed into the request itself,
                    // and the result callback runs only after the server returns the updated
                    // booking.
                    new NotifyableOperationsManager<BookingModel>(Context.TaskManager, Context.ModalDialogService)
                        .ExecuteConfirmableOperation(
                            nc => new Operation<BookingModel>(
                                "Add transactions".Loc(),
                                this.Booking.BookingService.SyncVouchersAsync(
                                    new SyncVouchersRequest
                                        {
                                            Booking = this.Booking.Model,
                                            Container = nc,
                                            SharedBookingItems = dialog.SharedBookingItems.Select(sbi => sbi.Model.GetRequest()).ToArray()
                                        }),
                                true),
                            a =>
                                {
                                    this.Booking.UpdateModel(a);
                                    this.InvoiceTransactions = null;
                                },
                            ex => this.Booking.OnError(null, ex));
                }
            }
        }

        /// <summary>
        /// Always enabled; the execute method itself returns early when the booking model has no
        /// split list.
        /// </summary>
        protected override bool CmdSyncVouchersCanExecute()
        {
            return true;
        }
    }
}
