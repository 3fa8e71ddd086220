/*
 * Runs the front desk module. It registers the main commands: a new-booking wizard on Ctrl+N, a
 * shared-booking wizard that needs a permission, and walk-in. It builds the navigation sections,
 * which are booking lists plus availability views, and some sections appear only when permissions
 * or dictionary data allow. It also exposes navigation methods that open booking, group booking,
 * company or guest profile cards, or the booking wizard, and can scroll the opened card to an
 * anchor. The constructor subscribes the notification service to availability, exchange-rate,
 * room-status, reservation and folio change events.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.BookingModule.Availability;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.BookingModule.BookingList;
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.BookingModule.Commands;
using Torvitro.HMS.Desktop.BookingModule.Groups;
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Torvitro.HMS.Desktop.BookingModule.Groups.Commands;
using Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Shared;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Events;
using WaitListViewModel = Torvitro.HMS.Desktop.BookingModule.BookingList.WaitListViewModel;

namespace Torvitro.HMS.Desktop.BookingModule
{
    public class BookingModuleViewModel : TorvitroModuleViewModel
    {
        /// <summary>
        /// Both services are only held so they can be passed to the availability view models that
        /// the section factories create.
        /// </summary>
        private readonly IAvailabilityServiceAsync _availabilityService;
        private readonly IReportFactory _reportFactory;

        public BookingModuleViewModelContext Context { get; }

        public BookingModuleViewModel(IRecentItemsModel recent,
            INotificationServiceAsync notificationService,
            BookingModuleViewModelContext context,
            IModalDialogService modalDialogService,
            IAvailabilityServiceAsync availabilityService,
            IReportFactory reportFactory) : base(
            context.ClientContext,
            recent,
            context.RegionManager,
            context.EventAggregator,
            modalDialogService)
        {
            _availabilityService = availabilityService;
            _reportFactory = reportFactory;
            Context = context;

            // Each event is identified by its type's full name, so renaming or moving an event
            // type changes the subscribed key.
            notificationService.Subscribe(typeof(PropertyAvailabilityChangedEvent).FullName,
                typeof(CurrencyExchangeRateChangedEvent).FullName,
                typeof(RoomStatusChangedEvent).FullName,
                typeof(ReservationChangedEvent).FullName,
                typeof(FolioChangedEvent).FullName);
        }

        public override Key HotKey => Key.D1;

        public override string ModuleIcon => "\uf0f3";

        public override string ModuleName => "Front desk".Loc();

        protected override System.Collections.ObjectModel.ObservableCollection<IModuleCommand> InitializeMainCommands()
        {
            var res = base.InitializeMainCommands();

            // A null model factory means the wizard opens with no prefilled booking, unlike
            // CreateBooking, which supplies one.
            res.Add(new OpenBookingWizardCommand(this, this.Context, null)
                .WithHotKey(Key.N, modifiers: ModifierKeys.Control));
            // Only an exact Permit result adds the shared wizard; any other evaluation result
            // leaves the command out of the list.
            if (Context.SecurityContext.CurrentPrincipal.CheckPermission(TorvitroPermission.Booking_CreateNewShared) == Quirco.Common.Entities.Permissions.PermissionEvaluationResult.Permit)
            {
                res.Add(new OpenSharedBookingWizardCommand(this, Context));
            }

            res.Add(new WalkInModuleCommand(this, Context, null));

            return res;
        }

        protected override System.Collections.ObjectModel.ObservableCollection<NavigationIntent> InitializeSections()
        {
            var result = base.InitializeSections();

            // Each section gets a factory delegate rather than a view model, so every invocation
            // builds a new list view model that shares this module and Context.
            result.Add(new ViewNavigationIntent(this, "Arrivals".Loc(), "ArrivalsListView", () => new ArrivalsListViewModel(this, Context)) { Icon = "\uf072" });
            result.Add(new ViewNavigationIntent(this, "In House".Loc(), "InhouseListView", () => new InHouseListViewModel(this, Context)) { Icon = "\uf084" });
            result.Add(new ViewNavigationIntent(this, "Due Out".Loc(), "DeparturesListView", () => new DeparturesListViewModel(this, Context)) { Icon = "\uf0f2" });
            result.Add(new ViewNavigationIntent(this, "Wait List".Loc(), "WaitListView", () => new WaitListViewModel(this, Context)) { Icon = "\uf017" });
            // Unlike its neighbours, Unpaid goes through the base helper with a permission
            // argument instead of a direct Add.
            AddSectionWithPermissionCheck(result, new ViewNavigationIntent(this, "Unpaid".Loc(), "UnpaidListView", () => new UnpaidListViewModel(this, Context)) { Icon = "\uf0d6" },
                TorvitroPermission.Booking_UnpaidListView_Access);
            // Search is built from a new default BookingFilter and, unlike the other lists, is not
            // given Context.
            result.Add(new ViewNavigationIntent(this, "Search".Loc(), "SearchListView", () => new BookingListViewModel(this, new BookingFilter())) { Icon = "\uf002" });

            // Room availability is added unconditionally and is the only section that also takes
            // the report factory besides lodging availability.
            result.Add(new ViewNavigationIntent(this, "RoomsAvailability", "PropertyAvailabilityView", () => new RoomTypeAvailabilityViewModel(this, Context, _availabilityService, _reportFactory)) { Icon = "\uf00a" });

            // The lodging class is looked up by system code; if no class has that code, lodging is
            // null and the lodging section is skipped.
            var lodging = Context.Dictionaries.RoomTypeClass.FirstOrDefault(rtc => rtc.SystemCode == RoomTypeClass.SysLodging);

            // The class must also have at least one usable room type: active, with no DeletedDate,
            // and linked to the class. For example, if every lodging room type has been deleted,
            // the section stays hidden.
            if (lodging != null && Context.Dictionaries.RoomType.Any(
                    rt => rt.Model.IsActive && rt.DeletedDate == null && rt.RoomTypeClassId == lodging.Id))
            {
                result.Add(new ViewNavigationIntent(
                        this,
                        "LodgingsAvailability",
                        "PropertyAvailabilityView",
                        () =>
                            new LodgingPropertyAvailabilityViewModel(
                                this,
                                Context,
                                _availabilityService,
                                _reportFactory))
                    {
                        Icon = "\uf00a"
                    });
            }

            // The services view appears only if some active, undeleted service item has a
            // TotalQuantity; items with a null quantity do not count.
            if (Context.Dictionaries.ServiceItem.Any(
                si => si.IsActive && si.DeletedDate == null && si.TotalQuantity.HasValue))
            {
                result.Add(new ViewNavigationIntent(
                        this,
                        "Services availability",
                        "PropertyAvailabilityView",
                        () => new ServicesAvailabilityViewModel(this, Context, _availabilityService))
                    { Icon = "\uf00a" });
            }

            return result;
        }

        [NavigationMethod]
        protected void OpenBooking(long id, string anchorName = null)
        {
            var bookingInfo = new BookingModel
            {
                Id = id,
                Reservation = new Reservation { Id = id },
                PropertyId = Context.CurrentProperty.Id
            };

            var viewModel = new Booking.BookingViewModel(this, bookingInfo, Context, true);

            new OpenBookingCommand(this, viewModel).Execute();

            // Anchor navigation runs only after the open command has executed, and a null or empty
            // anchor skips it.
            if (!string.IsNullOrEmpty(anchorName))
            {
                viewModel.TryNavigateToAnchor(anchorName);
            }
        }

        [NavigationMethod]
        protected void OpenBookingByGenericNo(string genericNo, string anchorName = null)
        {
            // When the number contains a dot, only the second dot-separated segment is kept. For
            // example, "X.123" becomes "123", and "X.123.4" also becomes "123".
            if (genericNo.Contains('.'))
            {
                genericNo = genericNo.Split('.')[1];
            }
            var bookingInfo = new BookingModel
            {
                GenericNo = genericNo,
                Reservation = new Reservation { GenericNo = genericNo },
                PropertyId = Context.CurrentProperty.Id
            };

            var viewModel = new Booking.BookingViewModel(this, bookingInfo, Context, true);

            new OpenBookingCommand(this, viewModel).Execute();

            if (!string.IsNullOrEmpty(anchorName))
            {
                viewModel.TryNavigateToAnchor(anchorName);
            }
        }

        [NavigationMethod]
        protected void OpenFolio(string genericNo, string anchorName = null)
        {
            // The search includes closed folios, so closed ones still open; only the first match
            // is used, and a null result leaves folio null.
            var folio = (this.Context.FolioService.SearchFolios(new BL.Contracts.Folio.SearchFolioFilter
            {
                FolioGenericNo = genericNo,
                IncludeClosed = true
            })?.FirstOrDefault());

            // A missing folio or an unlisted type falls to default, which opens nothing.
            switch (folio?.Type)
            {
                case FolioType.Booking:
                    // The raw number is passed on, and OpenBookingByGenericNo strips any dotted
                    // prefix itself.
                    OpenBookingByGenericNo(genericNo, anchorName);
                    break;
                case FolioType.GroupBooking:
                    // Group bookings are opened by generic number within the current property and
                    // loaded when the card is shown.
                    var groupBookingInfo = new GroupBooking { GenericNo = genericNo, PropertyId = Context.CurrentProperty.Id };
                    var groupBookingViewModel = new GroupBookingViewModel(
                        new GroupBookingModel(groupBookingInfo), Context, this, loadModelOnActivation: true);
                    new OpenGroupBookingCommand(this, groupBookingViewModel).Execute();

                    if (!string.IsNullOrEmpty(anchorName))
                    {
                        groupBookingViewModel.TryNavigateToAnchor(anchorName);
                    }
                    break;
                case FolioType.CompanyProfile:
                    // The company card gets only the generic number, while the guest branch below
                    // fetches the full profile before building its card.
                    var companyInfo = new CompanyProfile { GenericNo = genericNo };
                    var editCompanyProfileViewModel = new EditCompanyProfileViewModel(Context, companyInfo, true);
                    new CardActivationIntent(this, "CmdOpenCompanyProfile", "CompanyProfileView", editCompanyProfileViewModel).Execute();

                    if (!string.IsNullOrEmpty(anchorName))
                    {
                        editCompanyProfileViewModel.TryNavigateToAnchor(anchorName);
                    }
                    break;
                case FolioType.GuestProfile:
                    // This service call runs before the card is created, and the booking context
                    // is converted to the clients module context for the guest editor.
                    var guestProfile = Context.ClientService.GetGuestProfile(new BL.Contracts.GetGuestProfileRequest(genericNo));
                    var editGuestProfileViewModel = new EditGuestProfileViewModel(this, Context.ToClientModuleContext(), guestProfile, true);
                    new CardActivationIntent(this, "CmdOpenGuestProfile", "GuestProfileView", editGuestProfileViewModel).Execute();

                    if (!string.IsNullOrEmpty(anchorName))
                    {
                        editGuestProfileViewModel.TryNavigateToAnchor(anchorName);
                    }
                    break;
                default:
                    break;
            }
        }

        [NavigationMethod]
        protected void CreateBooking(long? roomId = null, long? roomTypeId = null, DateTime? dateFrom = null, DateTime? dateTo = null, string anchorName = null,
            string stayChargeUnit = null, long? quotaId = null)
        {
            new OpenBookingWizardCommand(this, Context, () =>
            {
                if (!(dateFrom.HasValue && dateTo.HasValue))
                {
                    return null;
                }
                // PropertyId here is read from ClientContext.CurrentPropertyId, and a missing
                // stayChargeUnit falls back to Night.
                return new BL.Contracts.Booking.BookingModel
                {
                    PropertyId = Context.ClientContext.CurrentPropertyId,
                    StayInfo = new BookingStayInfo
                    {
                        BookingDateRange = new Entities.Shared.BookingDateRange(dateFrom.Value, dateTo.Value, stayChargeUnit ?? Entities.Dictionaries.StayChargeUnit.Night),
                        RoomId = roomId,
                        RoomTypeId = roomTypeId ?? default(long),
                        QuotaId = quotaId
                    }
                };
            }).Execute();
        }
    }
}
