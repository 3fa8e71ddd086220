/*
 * Builds the administration module's navigation as groups of cards for dictionaries and setup
 * screens, and shows each card only when the current principal holds its permission.
 * InitializeSections calls RegisterDictionaries. For each dictionary, that method registers the
 * list view and the optional details view in the Unity container by class name, wraps them in a
 * DictionaryManagementViewModel and tags the card with the name used to look up its client
 * dictionary. Each card's summary shows the number of active items, and it is refreshed whenever a
 * DictionariesLoadedOnClient event names that card's tag. The Modules group is appended later,
 * once module metadata has been loaded asynchronously from the infrastructure service.
 */
using Common.Logging;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Quirco.Common.Infrastructure.Security;
using Emoji.Wpf;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.AdministrationModule.Calendar;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries.Price;
using Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks;
using Torvitro.HMS.Desktop.AdministrationModule.ModuleViews;
using Torvitro.HMS.Desktop.AdministrationModule.User;
using Torvitro.HMS.Desktop.AdministrationModule.Role;
using Torvitro.HMS.Desktop.AdministrationModule.Support;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Modules;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.EF;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.SimpleLocalizer;
using TorvitroPermission = Torvitro.HMS.Entities.Security.TorvitroPermission;

namespace Torvitro.HMS.Desktop.AdministrationModule
{
    public class AdministrationModuleViewModel : ModuleViewModel
    {
        protected static ILog Log = LogManager.GetLogger(typeof(AdministrationModuleViewModel));

        /// <summary>
        /// Used to register views under string names and to resolve list view models lazily when a
        /// dictionary screen asks for one.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Supplies the region manager, event aggregator, task manager, exception handler and the
        /// client-side dictionaries that the cards and their view models share.
        /// </summary>
        private readonly ViewModelContext _context;

        private readonly ISecurityAdminServiceAsync _securityAdminService;
        private readonly IRevenueManagementServiceAsync _revenueService;
        private readonly IAdministrationServiceAsync _administrationService;
        private readonly IInfrastructureServiceAsync _infrastructureService;

        private readonly IClientContext _clientContext;

        public AdministrationModuleViewModel(IRecentItemsModel recent, IUnityContainer container, ISecurityAdminServiceAsync securityAdminService, 
            IRevenueManagementServiceAsync revenueService, IAdministrationServiceAsync administrationService,
            IModalDialogService modalDialogService, ViewModelContext context, IClientContext clientContext, IInfrastructureServiceAsync infrastructureService)
            : base(recent, context.RegionManager, context.EventAggregator, modalDialogService)
        {
            _container = container;
            _securityAdminService = securityAdminService;
            _revenueService = revenueService;
            _administrationService = administrationService;

            _context = context;
            _clientContext = clientContext;

            // The subscription is made in the constructor, so counters refresh for any dictionary
            // reload after this view model exists, including reloads that happen before the
            // sections are built.
            context.EventAggregator.GetEvent<DictionariesLoadedOnClient>().Subscribe(DictionaryChanged);

            _infrastructureService = infrastructureService;

            Log.InfoFormat("Initializing AdminModuleViewModel with container {0}", container);
        }

        public override System.Windows.Input.Key HotKey
        {
            get { return System.Windows.Input.Key.D7; }
        }

        /// <summary>
        /// Exposes the infrastructure service to bound views and child view models;
        /// RegisterDictionaries also uses the same instance for the log screens and the module
        /// metadata.
        /// </summary>
        public IInfrastructureServiceAsync InfrastructureService { get { return _infrastructureService; } }

        /// <summary>
        /// The payload is the set of dictionary names that were reloaded. Each section is walked
        /// through EnumerateAll, and only ViewNavigationIntent cards are considered, so counters
        /// update inside nested card groups as well.
        /// </summary>
        private void DictionaryChanged(string[] obj)
        {
            foreach (var sect in Sections)
            {
                foreach (var card in sect.EnumerateAll().OfType<ViewNavigationIntent>())
                {
                    UpdateCounters(card, obj);
                }
            }
        }

        /// <summary>
        /// Recounts only cards whose Tag appears in the reloaded names. For example, a payload
        /// containing "Currency" refreshes the Currencies card, while untagged cards are skipped.
        /// </summary>
        private void UpdateCounters(ViewNavigationIntent sect, string[] types)
        {
            if (sect.Tag != null && types.Contains(sect.Tag))
            {
                UpdateCardIntentCounters(sect);
            }
        }

        public override string ModuleIcon
        {
            get { return "\xF085"; }
        }

        public override string ModuleName
        {
            // The display name is a localization key resolved through Loc, so the caption follows
            // the current UI language.
            get { return "AdministrationModuleViewModel_ModuleName_AdminModule".Loc(); }
        }

        protected override ObservableCollection<IModuleCommand> InitializeMainCommands()
        {
            // Adds no module-specific commands; the base set is returned unchanged.
            var mainCommands = base.InitializeMainCommands();
            return mainCommands;
        }

        protected override ObservableCollection<NavigationIntent> InitializeSections()
        {
            // Base sections come first, then the hidden overview card, then the dictionary groups,
            // in that order.
            ObservableCollection<NavigationIntent> nav = base.InitializeSections();

            // Kept out of the dashboard but still present in the sections, so it can be navigated
            // to without appearing as a dashboard card.
            nav.Add(new ViewNavigationIntent(this, "Navigation panel".Loc(), "ModuleNavigationOverview", () => new ModuleNavigationOverviewViewModel(this)) { VisibleInDashboard = false });

            RegisterDictionaries(nav);

            return nav;
        }

        private void RegisterDictionaries(ObservableCollection<NavigationIntent> nav)
        {
            // Each group title is an emoji prefix followed by a localized caption. Every
            // RegisterDictionary call in the array returns null when the user lacks the card's
            // permission.
            CardGroupingIntent grouping = new CardGroupingIntent("📃" + "Setup values".Loc(), new NavigationIntent[]
            {
                RegisterDictionary<CurrencyListViewModel, CurrencyListView>("Currencies".Loc(), typeof(CurrencyDetailsView)),
                RegisterDictionary<CurrencyExchangeRateListViewModel, CurrencyExchangeRateListView>("Exchange rates".Loc(), permissionToCheck: TorvitroPermission.CurrencyExchangeRate_Edit),
                RegisterDictionary<CountryListViewModel, CountryListView>("Countries".Loc()),
                RegisterDictionary<LanguageListViewModel>("Languages".Loc()),
                RegisterDictionary<DocumentTypeListViewModel>("Document types".Loc()),
                RegisterDictionary<CreditCardTypeListViewModel>("Credit card types".Loc()),
                RegisterDictionary<VisaTypeListViewModel, VisaTypeListView>("Visa types".Loc()),
                RegisterDictionary<GeoCodeListViewModel, GeoCodeListView>("Geo codes".Loc()),
                RegisterDictionary<TrackCodeListViewModel>("Track codes".Loc())
                ,
                RegisterDictionary<OpenCodeListViewModel>("Open codes".Loc()),
                RegisterDictionary<MarketSegmentListViewModel>("Market segments".Loc())
                ,
                RegisterDictionary<BookingSourceListViewModel>("Booking sources".Loc()),
                RegisterDictionary<GuaranteeKindListViewModel, GuaranteeKindListView>("Guarantee types".Loc()),
                RegisterDictionary<TagGroupListViewModel, TagGroupListView>("Tags".Loc(), typeof(TagGroupDetailsView)),
                RegisterDictionary<ReportListViewModelEx, ReportListView>("Reports".Loc()),
                RegisterDictionary<PrintableFormListViewModel, PrintableFormListView>("Printable forms".Loc()),
                RegisterDictionary<CancellationReasonListViewModel>("Booking cancellation reason".Loc()),
                RegisterDictionary<EntryGoalListViewModel, EntryGoalListView>("Travel purpose".Loc()),
                RegisterDictionary<VisitPurposeListViewModel>("Visit purpose".Loc()),
                RegisterDictionary<TaskTypeListViewModel, TaskTypeListView>("Task types".Loc(), typeof(TaskTypeDetailsView)),
                RegisterDictionary<EventTypeListViewModel, EventTypeListView>("Event types".Loc(), permissionToCheck: TorvitroPermission.Events_Access)
            });
            // A group is appended only when it has children; every group below follows the same
            // rule.
            if (grouping.Children.Count > 0)
            {
                nav.Add(grouping);
            }

            // CurrentPrincipal is read through the client context viewed as
            // IClientSecurityContext.
            IClientSecurityContext currentUser = _clientContext;
            // Assumes the current principal is a TorvitroPrincipal. Any other principal type makes
            // the cast yield null, and the permission checks below would throw.
            TorvitroPrincipal currentPrincipal = currentUser.CurrentPrincipal as TorvitroPrincipal;

            // The property calendar card is built inline rather than through RegisterDictionary,
            // so its permission is checked by the ternary, and null takes the card's place when
            // access is denied.
            grouping = new CardGroupingIntent("🏨" + "Property".Loc(), new NavigationIntent[]
            {
                RegisterDictionary<PropertyListViewModel, PropertyListView>("Properties".Loc(), typeof(PropertyDetailsView)),
                RegisterDictionary<LocationListViewModelEx, LocationListView>("Room locations".Loc()),
                RegisterDictionary<ExposureListViewModel>("Exposures"),
                RegisterDictionary<RoomTypeCategoryListViewModel>("Room type categories".Loc()),
                RegisterDictionary<RoomTypeListViewModel, RoomTypeListView>("Room types".Loc(), typeof(RoomTypeDetailsView)),
                RegisterDictionary<RoomListViewModel, RoomListView>("Rooms".Loc(), typeof(RoomDetailsView)),
                RegisterDictionary<AccessAreaListViewModel, AccessAreaListView>("Access areas".Loc()),
                RegisterDictionary<RepairTypeListViewModel, RepairTypeListView>("Service request types".Loc()),
                RegisterDictionary<CleaningTypeListViewModel, CleaningTypeListView>("Cleaning types".Loc(), typeof(CleaningTypeDetailsView)),
                RegisterDictionary<CleaningRefusalTypeListViewModel, CleaningRefusalTypeListView>("Cleaning refusal reasons".Loc()),
                RegisterDictionary<DepartmentListViewModel>("Departments".Loc()),
                RegisterDictionary<WaitListListViewModel, WaitListListView>("Wait lists".Loc()),
                RegisterDictionary<BusinessUnitListViewModel, DictionaryListView>("Legal entities".Loc(), typeof(BusinessUnitDetailsView)),
                RegisterDictionary<WorkstationListViewModel, DictionaryListView>("Workstations".Loc(), typeof(WorkstationDetailsView)),
                currentPrincipal.CheckPermission(TorvitroPermission.Administration_Dictionaries_PropertyCalendar) == PermissionEvaluationResult.Allow ?
                new ViewNavigationIntent(this, "Property calendar".Loc(), "PropertyCalendarListView", () => new PropertyCalendarListViewModel(_context, _clientContext, _revenueService)) : null,
                RegisterDictionary<StoreListViewModel>("Store houses".Loc()),
                RegisterDictionary<ConsumableMaterialListViewModel>("Materials".Loc())
            });

            if (grouping.Children.Count > 0)
            {
                nav.Add(grouping);
            }

            // Price lists override the resolved permission with an explicit one, and Document
            // forms use an inline permission check like the property calendar.
            grouping = new CardGroupingIntent("💵" + "Transactions".Loc(), new NavigationIntent[]
                {
                    RegisterDictionary<ServiceGroupListViewModel, ServiceGroupListView>("Service groups".Loc()),
                    RegisterDictionary<ServiceItemListViewModel, ServiceItemListView>("Services".Loc(), typeof(ServiceItemDetailsView)),
                    RegisterDictionary<ServiceItemPriceListViewModel, ServiceItemPriceListView>("Price lists".Loc(), typeof(ServiceItemPriceDetailsView),
                        permissionToCheck: TorvitroPermission.Administration_Dictionaries_ServiceItemPrice),
                    RegisterDictionary<PointOfSaleListViewModel, PointOfSalesListView>("Point of sales".Loc()),
                    RegisterDictionary<DiscountListViewModel, DiscountListView>("Discounts".Loc()),
                    RegisterDictionary<RevenueTypeListViewModel>("Revenue types".Loc()),
                    RegisterDictionary<TransactionTypeListViewModel, TransactionTypeListView>("Transaction types".Loc()),
                    RegisterDictionary<TransactionTypeGroupListViewModel>("Transaction groups".Loc()),
                    RegisterDictionary<TaxSchemaListViewModel>("Tax groups".Loc()),
                    RegisterDictionary<TaxDefinitionListViewModel, DictionaryListView>("Taxes".Loc(), typeof(TaxDetailsView)),
                    RegisterDictionary<TransactionCodeListViewModel, TransactionCodeListView>("Transaction codes".Loc(), typeof(TransactionCodeDetailsView)),
                    RegisterDictionary<StandardFolioPocketListViewModel, StandardFolioPocketListView>("Folio pockets".Loc()),
                    RegisterDictionary<CreditLimitListViewModel, CreditLimitListView>("Credit limits".Loc(), typeof(CreditLimitDetailsView)),
                    RegisterDictionary<InvoiceTypeListViewModel, InvoiceTypeListView>("Invoice types".Loc(), typeof(InvoiceTypeDetailsView)),
                    currentPrincipal.CheckPermission(TorvitroPermission.Administration_InvoiceBlank) == PermissionEvaluationResult.Allow ?
                    new ViewNavigationIntent(this, "Document forms".Loc(), "InvoiceBlankListView", () => new InvoiceBlankListViewModel(_administrationService, _context)) : null
                });
            if (grouping.Children.Count > 0)
            {
                nav.Add(grouping);
            }

            // Rates is the only card in this group that passes true for isSavePerElement.
            grouping = new CardGroupingIntent("💲" + "Rates".Loc(), new NavigationIntent[]
            {
                RegisterDictionary<RateListViewModel, Rate.RateListView>("Rates".Loc(), typeof(RatesDetailsView), true),
                RegisterDictionary<PackageListViewModel, DictionaryListView>("Packages".Loc(), typeof(PackageDetailsView)),
                RegisterDictionary<ManualRateChangeReasonListViewModel>("Rate adjustment reason".Loc()),
                RegisterDictionary<LoadSegmentListViewModel, LoadSegmentListView>("Load segments".Loc(), typeof(LoadSegmentDetailsView)),
                RegisterDictionary<SeasonCodeListViewModel>("Seasons".Loc()),
                RegisterDictionary<DayTypeListViewModel>("Day types".Loc())
            });
            if (grouping.Children.Count > 0)
            {
                nav.Add(grouping);
            }

            // Users and Roles both require Security_Role_Manage instead of the permission resolved
            // from their view model type, and Users saves changes per element.
            grouping = new CardGroupingIntent("⚙️" + "Setup".Loc(), new NavigationIntent[]
            {
                RegisterDictionary<UserListViewModel, UserListView>("Users".Loc(), typeof(UserDetailsView), true, permissionToCheck: SecurityPermission.Security_Role_Manage),
                RegisterDictionary<RoleListViewModel, RoleListView>("Roles".Loc(), typeof(RoleDetailsView), permissionToCheck:SecurityPermission.Security_Role_Manage),
                RegisterDictionary<CustomFieldListViewModel, CustomFieldListView>("Extra fields".Loc(), typeof(CustomFieldDetailsView)),
                currentPrincipal.CheckPermission(TorvitroPermission.Administration_FieldObligatoriness) == PermissionEvaluationResult.Allow ?
                new ViewNavigationIntent(this, "Mandatory fields".Loc(), "FieldObligatorinessListView") : null,
                RegisterDictionary<ExternalDeviceInterfaceListViewModel, DictionaryListView>("External devices".Loc(), typeof(ExternalDeviceInterfaceDetailsView))
            });
            // These cards are appended after the group is constructed, each behind its own
            // permission check.
            if (currentPrincipal.CheckPermission(TorvitroPermission.Administration_ServiceMonitoring) == PermissionEvaluationResult.Allow)
                grouping.Children.Add(new ViewNavigationIntent(this, "Service sections".Loc(), "SupportView"));

            // The change journal and the server logs are both gated by the same
            // Administration_LogScreen permission, so a user sees both or neither.
            if (currentPrincipal.CheckPermission(TorvitroPermission.Administration_LogScreen) == PermissionEvaluationResult.Allow)
                grouping.Children.Add(new ViewNavigationIntent(this, "ChangeJournal".Loc(), "EntityChangeLogEntryListView", () => new EntityChangeLogEntryListViewModel(_infrastructureService, _securityAdminService, _context)));

            if (currentPrincipal.CheckPermission(TorvitroPermission.Administration_LogScreen) == PermissionEvaluationResult.Allow)
                grouping.Children.Add(new ViewNavigationIntent(this, "Server logs".Loc(), "LogListView", () => new LogListViewModel(_infrastructureService, _context)));

            if (grouping.Children.Count > 0)
            {
                nav.Add(grouping);
            }

            // The metadata request is made only for users who may manage modules, and each card
            // inside the group still needs its own permission.
            if(currentPrincipal.CheckPermission(TorvitroPermission.Administration_ModulesManagement) == PermissionEvaluationResult.Allow)
            { 
                // Execute runs the metadata operation through the task manager and invokes the
                // callback with the loaded ModuleDescription array. Because of this, the Modules
                // group is appended to nav after every synchronously built group. Failures are
                // passed to the context's exception handler.
                _context.TaskManager.Execute(
                    new Operation<ModuleDescription[]>("Loading the modules of administration".Loc(), _infrastructureService.GetInfrastructureMetadataAsync()),
                    (m) =>
                        {
                            // One named view registration serves every dynamic module card, since
                            // each card navigates to "InfrastructureModuleView" and differs only
                            // by the view model it creates.
                            _container.RegisterType<object, InfrastructureModuleView>("InfrastructureModuleView");
                            CardGroupingIntent infrastructureGrouping = new CardGroupingIntent("📦" + "Modules".Loc(), new NavigationIntent[] { });

                            // The three fixed integration cards come before the server-described
                            // modules.
                            if (currentPrincipal.CheckPermission(TorvitroPermission.Integration_ReserveMaster) == PermissionEvaluationResult.Allow) infrastructureGrouping.Children.Add(new ViewNavigationIntent(this, "ReserveMaster".Loc(), "ReserveMasterView"));
                            if (currentPrincipal.CheckPermission(TorvitroPermission.Integration_Tarificator) == PermissionEvaluationResult.Allow) infrastructureGrouping.Children.Add(new ViewNavigationIntent(this, "Tarification".Loc(), "TarificatorView"));
                            if (currentPrincipal.CheckPermission(TorvitroPermission.Administration_DocumentRecognition) == PermissionEvaluationResult.Allow) infrastructureGrouping.Children.Add(new ViewNavigationIntent(this, "Documents recognition".Loc(), "DocumentRecognitionConfigurationView"));

                            // The foreach variable is a fresh variable on each iteration, so each
                            // card's factory lambda captures its own moduleSection.
                            foreach (var moduleSection in m)
                            {
                                // A section without a permission is shown to every user who
                                // reached this point.
                                if (moduleSection.Permission == null ||
                                    currentPrincipal.CheckPermission(moduleSection.Permission) == PermissionEvaluationResult.Allow)
                                {
                                    ViewNavigationIntent intent = new ViewNavigationIntent(this, moduleSection.Title, "InfrastructureModuleView", () => new InfrastructureModuleViewModel(moduleSection, _context.TaskManager, _context.ModalDialogService, _infrastructureService));
                                    infrastructureGrouping.Children.Add(intent);
                                }
                            }

                            // If no fixed or dynamic card passed its check, the Modules group is
                            // not added at all.
                            if (infrastructureGrouping.Children.Any())
                            {
                                nav.Add(infrastructureGrouping);
                            }
                        },
                    _context.ExceptionHandler);
            }
        }

        /// <summary>
        /// Returns null when the principal is denied, and the caller places that null in the group
        /// array. Otherwise it registers the views and returns a card whose factory always hands
        /// back the same DictionaryManagementViewModel instance, created here once.
        /// </summary>
        private NavigationIntent RegisterDictionary<TListViewModel, TListView>(string dictionaryDisplayName, Type detailsViewType = null, bool isSavePerElement = false, string managementViewName = "DictionaryManagementView", string commandsViewName = "DictionaryManagementCommands", bool showSystemColumnsOptionAvailable = true, Permission permissionToCheck = null)
            where TListViewModel : class
        {
            // An explicit permissionToCheck takes precedence; otherwise the permission is resolved
            // from the list view model type. A null result means the card is shown to everyone.
            Permission requiredPermission = permissionToCheck ?? DictionaryPermissionResolver.GetManagementPermission(typeof(TListViewModel));
            if (requiredPermission != null)
            {
                var principal = ((IClientSecurityContext)_clientContext).CurrentPrincipal as TorvitroPrincipal;
                if (principal.CheckPermission(requiredPermission) != PermissionEvaluationResult.Allow)
                {
                    return null;
                }
            }

            // Views are registered under their class names, the same strings passed to
            // DictionaryManagementViewModel below as view names, so both must stay in step.
            // Registration happens only after the permission check passes.
            _container.RegisterType<object, TListView>(typeof(TListView).Name);
            if (detailsViewType != null)
            {
                _container.RegisterType(typeof(object), detailsViewType, detailsViewType.Name);
            }
            // The list view model is not created here; the factory resolves a new TListViewModel
            // from the container whenever the management view model calls it.
            var dictViewModel = new DictionaryManagementViewModel(_context.Dictionaries, dictionaryDisplayName,
                typeof(TListView).Name, detailsViewType != null ? detailsViewType.Name : null, commandsViewName, () => _container.Resolve<TListViewModel>(), showSystemColumnsOptionAvailable)
            {
                IsSavePerElement = isSavePerElement
            };

            var intent = new ViewNavigationIntent(this, dictionaryDisplayName, managementViewName, () => dictViewModel);
            
            // The tag is the view model type name minus the "ListViewModel" suffix. For example,
            // "CurrencyListViewModel" loses 13 characters and becomes "Currency".
            // "ReportListViewModelEx" does not end with that suffix, so it stays whole.
            var tag = typeof(TListViewModel).Name;
            if (tag.EndsWith("ListViewModel"))
            {
                tag = tag.Substring(0, tag.Length - 13);
            }
            intent.Tag = tag;
            // The counter is filled when the card is created, so it shows a value before any
            // DictionariesLoadedOnClient event arrives.
            UpdateCardIntentCounters(intent);

            return intent;
        }

        /// <summary>
        /// Sets the card Summary to the number of visible items in the dictionary named by the
        /// card's Tag. If no dictionary is found for that name, the Summary is left unchanged.
        /// </summary>
        private void UpdateCardIntentCounters(ViewNavigationIntent cardIntent)
        {
            // A null Tag is looked up as an empty name rather than passed as null.
            var items = _context.Dictionaries.GetDictionaryByName(cardIntent.Tag?.ToString() ?? "");
            if (items != null)
            {
                var count = 0;
                foreach (var item in items)
                {
                    // An item with an active flag is counted only when IsActive is true. Any other
                    // item is counted unless it has a DeletedDate. For example, three items with
                    // one having IsActive false give a count of 2.
                    var hasActiveFlag = item as IHasActiveFlag;
                    if (hasActiveFlag != null)
                    {
                        if (hasActiveFlag.IsActive)
                        {
                            count++;
                        }
                    }
                    else
                    {
                        var hasDeletedSign = item as IHasDeletedDate;
                        if (hasDeletedSign != null)
                        {
                            if (!(hasDeletedSign.DeletedDate != null))
                            {
                                count++;
                            }
                        }
                        else
                        {
                            // Items with neither an active flag nor a deleted date are always
                            // counted.
                            count++;
                        }
                    }
                }
                cardIntent.Summary = count.ToString() ?? "";
            }
        }

        /// <summary>
        /// A shortcut for dictionaries with a custom list view and no details view.
        /// </summary>
        private NavigationIntent RegisterDictionary<TListViewModel, TListView>(string dictionaryDisplayName) where TListViewModel : class
        {
            return RegisterDictionary<TListViewModel, TListView>(dictionaryDisplayName, null);
        }

        /// <summary>
        /// A shortcut for dictionaries that use the generic DictionaryListView and have no details
        /// view.
        /// </summary>
        private NavigationIntent RegisterDictionary<TListViewModel>(string dictionaryDisplayName) where TListViewModel : class
        {
            return RegisterDictionary<TListViewModel, DictionaryListView>(dictionaryDisplayName, null);
        }
    }
}
