/*
 * Wires the property section of the desktop client into the Unity container and Prism regions, and
 * defines the navigation view model that supplies that section's commands, sections and link
 * targets. PropertyModule.Initialize registers the view model and places it in the main navigation
 * region. It then registers each card and list view under a string key, merges a dialog resource
 * dictionary, exposes the view model as a hyperlink handler and hands its main commands to the
 * global hot-key registry. The view model builds child view models through factory lambdas, each
 * paired with a permission list, and the view names it passes to navigation intents are the same
 * strings Initialize registers views under. Methods marked NavigationMethod open a repair request
 * or a read-only room card by id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Torvitro.HMS.Desktop.PropertyModule.PropertyDashboard;
using Torvitro.HMS.Desktop.PropertyModule.RepairRequests;
using Quirco.Common.Prism;
using Unity;
using Unity.Lifetime;
using Prism;
using Prism.Modularity;
using Prism.Regions;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Prism.Navigation.Links;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Cashbox;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.Cashbox;
using Torvitro.HMS.Desktop.PropertyModule.Cleaning;
using Torvitro.HMS.Desktop.PropertyModule.Commands;
using Torvitro.HMS.Desktop.PropertyModule.Management;
using Torvitro.HMS.Desktop.PropertyModule.RoomDetailsReadOnly;
using Torvitro.HMS.Desktop.PropertyModule.RoomGrid;
using Torvitro.HMS.Desktop.PropertyModule.ServiceControl;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine;
using Torvitro.HMS.Desktop.RevenueManagement;
using Quirco.Common.Mvvm.Dialogs;
using Torvitro.HMS.Events;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Desktop.PropertyModule.NightAudit;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Reporting;
using Quirco.Common.WPF.HotKeys;
using Permission = Quirco.Common.Entities.Security.Permission;

namespace Torvitro.HMS.Desktop.PropertyModule
{
    /// <summary>
    /// Navigation view model for the property section; it owns the service references that every
    /// card and list view model created here receives.
    /// </summary>
    public class PropertyModuleNavigationViewModel : TorvitroModuleViewModel
    {
        private readonly IReportFactory _reportFactory;
        private readonly IPropertyServiceAsync _propertyServiceAsync;
        private readonly IRevenueManagementServiceAsync _revenueManagementService;
        private readonly IBookingServiceAsync _bookingService;
        private readonly IInfrastructureServiceAsync _infrastructureService;
        private readonly IClientService _clientService;
        /// <summary>
        /// Used for the base-class region manager and event aggregator and passed on to each child
        /// view model built in this class.
        /// </summary>
        private readonly ViewModelContext _context;

        /// <summary>
        /// The notification service is cast to the synchronous INotificationService to subscribe,
        /// keyed by the full type names of the repair-request and room-status change events; the
        /// cast throws InvalidCastException if the injected object does not implement that
        /// interface.
        /// </summary>
        public PropertyModuleNavigationViewModel(IRecentItemsModel recent, IReportFactory reportFactory, IPropertyServiceAsync propertyServiceAsync, IRevenueManagementServiceAsync revenueManagementService, IBookingServiceAsync bookingService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, IClientContext clientContext, IModalDialogService modalDialogService, INotificationServiceAsync notificationService, IClientService clientService)
            : base(clientContext, recent, context.RegionManager, context.EventAggregator, modalDialogService)
        {
            _reportFactory = reportFactory;
            _propertyServiceAsync = propertyServiceAsync;
            _revenueManagementService = revenueManagementService;
            _bookingService = bookingService;
            _infrastructureService = infrastructureService;
            _clientService = clientService;
            _context = context;
            ActivateFirstSection = false;
            ((INotificationService)notificationService).Subscribe(new[]
            {
                typeof(RepairRequestChangedEvent).FullName,
                typeof(RoomStatusChangedEvent).FullName
            });
        }

        public override Key HotKey
        {
            // Key.D4 is the top-row digit 4 key, not the numeric keypad key.
            get { return Key.D4; }
        }

        public override string ModuleIcon
        {
            get { return "\uF0F7"; }
        }

        public override string ModuleName
        {
            get
            {
                // The SanatoriumMode flag is read from configuration on every access and defaults
                // to false, so the hotel-style name is shown unless the flag is set to true.
                if (!ConfigurationManager.Get<bool>("SanatoriumMode", false))
                {
                    return SimpleLocalizerMixin.Loc("PropertyModuleNavigationViewModel_ModuleName_PropertyModule");
                }
                return SimpleLocalizerMixin.Loc("Healing Facility");
            }
        }

        /// <summary>
        /// modelCreator is called inside the view-model factory lambda, not here, so each run of
        /// the factory gets its own RepairRequest; the card needs Repair_ManageAll.
        /// </summary>
        public CardActivationDelegateCommand CreateRepairRequestCommand(Func<RepairRequest> modelCreator, bool forceModelReloadOnActivation = false)
        {
            return CreateCardActivationCommand(SimpleLocalizerMixin.Loc("Create Out of Order request"), typeof(RepairRequestView),
                () => new RepairRequestViewModel(this, modelCreator(), _propertyServiceAsync, _infrastructureService, _context, ClientContext, forceModelReloadOnActivation),
                new Permission[] { TorvitroPermission.Repair_ManageAll });
        }

        /// <summary>
        /// Same title, view and permission as the single-request command, but passes the room and
        /// room type id collections and forceUpdateGroupRequests to the other
        /// RepairRequestViewModel constructor.
        /// </summary>
        public CardActivationDelegateCommand CreateMultiRepairRequestCommand(Func<RepairRequest> modelCreator, ICollection<long> roomIds, ICollection<long> roomTypeIds, bool forceUpdateGroupRequests = false)
        {
            return CreateCardActivationCommand(SimpleLocalizerMixin.Loc("Create Out of Order request"), typeof(RepairRequestView),
                () => new RepairRequestViewModel(this, modelCreator(), _propertyServiceAsync, _infrastructureService, _context, ClientContext, roomIds, roomTypeIds, forceUpdateGroupRequests),
                new Permission[] { TorvitroPermission.Repair_ManageAll });
        }

        /// <summary>
        /// Appends the repair-request and night-audit cards after whatever commands the base class
        /// returns.
        /// </summary>
        protected override ObservableCollection<IModuleCommand> InitializeMainCommands()
        {
            var commands = base.InitializeMainCommands();
            // A property without a night checkout time falls back to midnight; the value is
            // captured once when the commands are built, while the current date is read each time
            // the lambda below runs.
            var checkoutTime = _context.CurrentProperty.NightCheckoutTime ?? TimeSpan.Zero;

            // Example: with checkout 12:00 and a current date of 10 March 00:00, the request spans
            // 10 March 12:00 to 11 March 12:00; StartDate drops any time part via .Date but
            // EndDate does not, so the span is exactly one day only when CurrentDate has no time
            // part.
            commands.Add(CreateRepairRequestCommand(() => new RepairRequest
            {
                StartDate = ClientContext.CurrentProperty.CurrentDate.Date + checkoutTime,
                EndDate = ClientContext.CurrentProperty.CurrentDate.AddDays(1) + checkoutTime
            }, false));

            // The night audit card is offered only with the Property_NightAudit_Perform
            // permission.
            commands.Add(CreateCardActivationCommand(SimpleLocalizerMixin.Loc("Night audit"), typeof(NightAuditView),
                () => new NightAuditViewModel(_context, _propertyServiceAsync),
                new Permission[] { TorvitroPermission.Property_NightAudit_Perform }));

            return commands;
        }

        /// <summary>
        /// Each section is handed to AddSectionWithPermissionCheck with its own permission list, in
        /// the order written here; the string after the title is the view key registered in
        /// PropertyModule.Initialize.
        /// </summary>
        protected override ObservableCollection<NavigationIntent> InitializeSections()
        {
            var sections = base.InitializeSections();

            // The dashboard title follows the same SanatoriumMode flag as ModuleName, and this
            // section is the one here that passes two permissions.
            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this,
                    ConfigurationManager.Get<bool>("SanatoriumMode", false)
                        ? SimpleLocalizerMixin.Loc("PropertyDashboardViewModel_СводкаПоСанаторию")
                        : SimpleLocalizerMixin.Loc("PropertyDashboardViewModel_СводкаПоГостинице"),
                    "PropertyDashboardView",
                    () => new PropertyDashboardViewModel(_propertyServiceAsync, _context)) { Icon = "\uF200" },
                new Permission[] { TorvitroPermission.Property_DashboardView, TorvitroPermission.Administration_ExperimentalFeatures });

            // The room block screen and the room grid share one permission and one icon string.
            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Room block screen"), "TimeLineListView",
                    () => new TimeLineListViewModel(this, _propertyServiceAsync, _bookingService, _context)) { Icon = "\uF0CE" },
                new Permission[] { TorvitroPermission.Property_RoomTimeLineListView });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Room grid"), "RoomGridListView",
                    () => new RoomGridListViewModel(this, _propertyServiceAsync, _context)) { Icon = "\uF0CE" },
                new Permission[] { TorvitroPermission.Property_RoomTimeLineListView });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Out of Order requests"), "RepairRequestListView",
                    () => new RepairRequestListViewModel(this, _propertyServiceAsync, _infrastructureService, _context, ClientContext)) { Icon = "\uF0AD" },
                new Permission[] { TorvitroPermission.Repair_ViewAll });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Housekeeping assignments"), "CleaningAssignmentsListView",
                    () => new CleaningAssignmentsListViewModel(_reportFactory, _propertyServiceAsync, _context, ClientContext)) { Icon = "\uF044" },
                new Permission[] { TorvitroPermission.Property_CleaningAssignmentsCreate });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("CleaningStatus"), "CleaningCompletionListView",
                    () => new CleaningCompletionListViewModel(_propertyServiceAsync, _context, ClientContext)) { Icon = "\uF0CA" },
                new Permission[] { TorvitroPermission.Property_CleaningCompletionListView });

            // The third constructor argument is passed as true only for this section.
            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Cleaning forecast"), "CleaningsForecastView",
                    () => new CleaningsForecastViewModel(_context, _propertyServiceAsync, true)) { Icon = "\uF19D" },
                new Permission[] { TorvitroPermission.Property_CleaningForecastView });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Manager calendar"), "PropertyManagementListView",
                    () => new PropertyManagementCalendarListViewModel(_revenueManagementService, _context)) { Icon = "\uF073" },
                new Permission[] { TorvitroPermission.Property_ManagerCalendarView });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Revenue management"), "RevenueManagementView",
                    () => new RevenueManagementViewModel(_context, _revenueManagementService)) { Icon = "\uF201" },
                new Permission[] { TorvitroPermission.RevenueManagement_DynamicPrices_Access });

            // The qualified name picks the view model from the infrastructure cashbox namespace,
            // while Initialize registers the view from this module's Cashbox namespace under the
            // same key.
            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("Cashbox"), "CashboxView",
                    () => new Infrastructure.Cashbox.CashboxViewModel(_context, false)) { Icon = "\uF0D6" },
                new Permission[] { TorvitroPermission.Cashbox_Access });

            AddSectionWithPermissionCheck(sections,
                new ViewNavigationIntent(this, SimpleLocalizerMixin.Loc("PropertyModuleNavigationViewModel_InitializeSections_КонтрольУслуг"), "ServiceControlListView",
                    () => new ServiceControlListViewModel(_propertyServiceAsync, _context)) { Icon = "\uF0F5" },
                new Permission[] { TorvitroPermission.ServiceControl_Release });

            return sections;
        }

        /// <summary>
        /// A null id becomes Id 0 through GetValueOrDefault; the command is built with
        /// forceModelReloadOnActivation set to true and run immediately.
        /// </summary>
        [NavigationMethod]
        public void OpenOrCreateRepairRequest(long? id, string anchor = null)
        {
            CreateRepairRequestCommand(() =>
            {
                var request = new RepairRequest();
                request.Id = id.GetValueOrDefault();
                return request;
            }, true).Execute();
        }

        [NavigationMethod]
        protected void OpenRoom(long id, string anchorName = null)
        {
            // Looks the room up in the client's cached dictionary, taking the first entry with a
            // matching id; an unknown id returns without opening anything.
            var room = ClientContext.Dictionaries.Room.Where(r => r.Id == id).FirstOrDefault();
            if (room == null)
                return;

            var roomDetails = new RoomDetailsReadOnlyViewModel(room.Model, _context, _propertyServiceAsync, ClientContext);
            // The card is opened first so that the anchor jump below acts on the room details view
            // model that was just activated.
            new OpenRoomCommand(this, roomDetails).Execute();
            // Anchor navigation is tried only for a non-empty anchor name.
            if (!string.IsNullOrEmpty(anchorName))
            {
                roomDetails.TryNavigateToAnchor(anchorName);
            }
        }
    }

    /// <summary>
    /// Prism module entry point that registers the property section's views, resources and
    /// navigation handler in the container.
    /// </summary>
    public class PropertyModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        public PropertyModule(IRegionManager regionManager, IUnityContainer container)
        {
            _regionManager = regionManager;
            _container = container;
        }

        public void Initialize()
        {
            // With a hierarchical lifetime, every resolve from this container returns one shared
            // instance, so the region view, the hyperlink handler and the hot-key source below
            // refer to the same view model unless resolved from a child container.
            _container.RegisterType<PropertyModuleNavigationViewModel>(new HierarchicalLifetimeManager());
            // The delegate is called when the region needs the view, not at registration time.
            _regionManager.RegisterViewWithRegion("MainNavigationRegion", () => _container.Resolve<PropertyModuleNavigationViewModel>());

            // Views are registered as object under a name, so Prism region navigation can resolve
            // them by the key strings used in the navigation intents.
            _container.RegisterType<object, NightAuditView>("NightAuditView");
            _container.RegisterType<object, RepairRequestView>("RepairRequestView");
            _container.RegisterType<object, TimeLineListView>("TimeLineListView");
            _container.RegisterType<object, RoomGridListView>("RoomGridListView");
            _container.RegisterType<object, RepairRequestListView>("RepairRequestListView");
            _container.RegisterType<object, PropertyDashboardView>("PropertyDashboardView");
            _container.RegisterType<object, CleaningAssignmentsListView>("CleaningAssignmentsListView");
            _container.RegisterType<object, CleaningCompletionListView>("CleaningCompletionListView");
            _container.RegisterType<object, CleaningsForecastView>("CleaningsForecastView");
            _container.RegisterType<object, PropertyManagementListView>("PropertyManagementListView");
            _container.RegisterType<object, Cashbox.CashboxView>("CashboxView");
            _container.RegisterType<object, ServiceControlListView>("ServiceControlListView");
            _container.RegisterType<object, RevenueManagementView>("RevenueManagementView");
            _container.RegisterType<object, RoomDetailsReadOnlyView>("RoomDetailsReadOnlyView");

            // Merges the module's Dialogs.xaml into the application resources through a component
            // pack URI, making those resources available application-wide from this point on.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("/Torvitro.HMS.Desktop.PropertyModule;component/Dialogs.xaml", UriKind.RelativeOrAbsolute)
            });

            // Named handler registration keyed by the view model's class name; resolving it
            // returns the navigation view model itself.
            _container.RegisterFactory<IHyperlinkHandler>("PropertyModuleNavigationViewModel",
                c => c.Resolve<PropertyModuleNavigationViewModel>());

            // Resolving the view model here constructs it if needed (which also makes its
            // notification subscription), so this must come after the RegisterType call above.
            var hotKeyRegistry = _container.Resolve<HotKeyGlobalRegistry>();
            var navigationViewModel = _container.Resolve<PropertyModuleNavigationViewModel>();
            // The view model's MainCommands collection is passed to the global hot-key registry.
            hotKeyRegistry.RegisterHotKeys(navigationViewModel.MainCommands);
        }
    }
}
