/*
 * Sets up the Entity Framework 6 data context for the hotel data: it opens the database
 * connection, holds the shared collaborators a unit of work needs, and gives typed access to the
 * entity tables. Two core constructors do the setup. One picks the connection from configuration
 * and the other wraps an existing DbConnection. Both count the new instance, apply a command
 * timeout, switch proxy creation and lazy loading together from one flag, and attach SQL tracing
 * when it is enabled. The dependency-taking constructors chain to these core constructors and then
 * store their collaborators, and repositories built on demand receive those collaborators.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Collections.Generic;

using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.EF.Security;
using Quirco.Common.DAL.MongoLog;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.Behaviors;

using Quirco.Common.Infrastructure.Cache;
using ICacheStorage = Quirco.Common.Infrastructure.Cache.ICacheStorage;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Infrastructure.Configuration;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

using Quirco.Common.DAL;
using Unity;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.DAL;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.DAL.EF.Repositories.Security;
using Torvitro.HMS.DAL.EF.Repositories;
using Prometheus;
using System.Data.Entity.Validation;

namespace Torvitro.HMS.DAL.EF
{
    public partial class TorvitroContext : RepositoryContext, ITorvitroUnitOfWork
    {
        /// <summary>
        /// Readonly, so only the two dependency-taking constructors can set it. Contexts built
        /// through any other constructor keep it null, and the lazily created repositories are then
        /// handed null for it.
        /// </summary>
        public readonly IGenericNumberGenerator GenericNumberGenerator;

        /// <summary>
        /// Runs the configuration-driven constructor with no behaviors, no cache storage and lazy
        /// loading off, so it still increments the counter, sets the timeout and attaches tracing.
        /// A call to new TorvitroContext() binds here rather than to the optional-parameter
        /// overload.
        /// </summary>
        public TorvitroContext()
            : this((IEnumerable<IRepositoryBehavior>)null, null)
        {
        }

        /// <summary>
        /// Passes the name or connection string straight to the base with null cache storage and
        /// behaviors. It skips every step the other constructors take: _counter is not incremented,
        /// CommandTimeout is not set, proxy creation and lazy loading keep whatever the base
        /// leaves, and no query log is attached.
        /// </summary>
        public TorvitroContext(string nameOrConnectionString)
            : base(nameOrConnectionString, null, null)
        {
        }

        /// <summary>
        /// The connection name or string comes from configuration in two steps. The key is first
        /// "Core:" plus whatever FixupConfigParameterName returns for "ConnectionString". If that
        /// key is absent, the value of "Core:ConnectionString" is used instead, and
        /// "TorvitroContext" is the last fallback. Changing either key name changes which database
        /// every context built this way opens.
        /// </summary>
        public TorvitroContext(IEnumerable<IRepositoryBehavior> behaviors, ICacheStorage cacheStorage, bool enableLazyLoading = false)
            : base(ConfigurationManager.Get<string>("Core:" + EnvironmentHelper.FixupConfigParameterName("ConnectionString"), ConfigurationManager.Get<string>("Core:ConnectionString", "TorvitroContext")), cacheStorage, behaviors)
        {
            // Incremented once per context built through this constructor or any constructor
            // chaining to it. The constructor that takes a bare name or connection string is not
            // counted.
            _counter.Inc();
            // The value is in seconds, as EF6 reads Database.CommandTimeout. If
            // "Core:CommandTimeout" is absent, every command may run for 120 seconds before
            // ADO.NET aborts it.
            Database.CommandTimeout = ConfigurationManager.Get<Int32>("Core:CommandTimeout", 120);
            // Both flags get the same value because EF6 lazy loading only works through proxies.
            // With the default false, entities come back as plain instances, so navigation
            // properties must be loaded explicitly or they stay empty.
            Configuration.ProxyCreationEnabled = Configuration.LazyLoadingEnabled  = enableLazyLoading;

            // Checked once, at construction. If tracing is turned on later, contexts that already
            // exist keep running without SQL logging.
            if (QueryLog.IsTraceEnabled)
            {
                // Database.Log receives the SQL text and timing lines EF6 writes for each command,
                // and they are forwarded to the trace level of QueryLog.
                Database.Log += message => QueryLog.Trace(message);
            }
        }

        /// <summary>
        /// Same setup as the configuration-driven constructor, except that the base receives an
        /// existing connection instead of a name. The parameter order here is cacheStorage before
        /// behaviors, the reverse of that constructor.
        /// </summary>
        public TorvitroContext(DbConnection existingConnection, ICacheStorage cacheStorage, IEnumerable<IRepositoryBehavior> behaviors, bool enableLazyLoading = false) : base(existingConnection, cacheStorage, behaviors)
        {
            _counter.Inc();
            Database.CommandTimeout = ConfigurationManager.Get<Int32>("Core:CommandTimeout", 120);
            Configuration.ProxyCreationEnabled = Configuration.LazyLoadingEnabled = enableLazyLoading;

            if (QueryLog.IsTraceEnabled)
            {
                Database.Log += message => QueryLog.Trace(message);
            }
        }
        /// <summary>
        /// Get-only, so it is set only by the two dependency-taking constructors and stays null
        /// otherwise.
        /// </summary>
        public IUnityContainer Container { get; }

        /// <summary>
        /// The chained call first runs the full configuration-driven setup. Only after that are the
        /// collaborators stored, so nothing in that setup can use them.
        /// </summary>
        public TorvitroContext(IUnityContainer container,
                                IDbContextFactory contextFactory,
                                IEntityMerger merger,
                                ICacheStorage cacheStorage,
                                ISecurityContext securityContext,
                                IGenericNumberGenerator genericNumberGenerator,
                                IEnumerable<IRepositoryBehavior> behaviors,
                                bool enableLazyLoading = false)
            : this(behaviors, cacheStorage, enableLazyLoading)
        {
            // These assignments are the only writes to the get-only properties and the readonly
            // field. Any later change must happen here or in the matching existing-connection
            // constructor.
            Container = container;
            GenericNumberGenerator = genericNumberGenerator;
            ContextFactory = contextFactory;
            Merger = merger;
            SecurityContext = securityContext;
        }

        /// <summary>
        /// Mirrors the dependency-taking constructor above but uses a caller-supplied connection,
        /// so the connection comes from the caller and no configuration key is read for it.
        /// </summary>
        public TorvitroContext(DbConnection existingConnection,
                                IUnityContainer container,
                                IDbContextFactory contextFactory,
                                IEntityMerger merger,
                                ICacheStorage cacheStorage,
                                ISecurityContext securityContext,
                                IGenericNumberGenerator genericNumberGenerator,
                                IEnumerable<IRepositoryBehavior> behaviors,
                                bool enableLazyLoading = false)
            : this(existingConnection, cacheStorage, behaviors, enableLazyLoading)
        {
            Container = container;
            GenericNumberGenerator = genericNumberGenerator;
            ContextFactory = contextFactory;
            Merger = merger;
            SecurityContext = securityContext;
        }

        /// <summary>
        /// Lets a caller pick lazy loading while using the configuration connection with no
        /// behaviors and no cache storage. Passing true turns on both proxies and lazy loading.
        /// </summary>
        public TorvitroContext(bool enableLazyLoading = false)
            : this(behaviors: null, cacheStorage: null, enableLazyLoading: enableLazyLoading)
        {
        }

        /// <summary>
        /// The factory, the merger and the security context stay null unless a dependency-taking
        /// constructor was used.
        /// </summary>
        public IDbContextFactory ContextFactory { get; }
        public IEntityMerger Merger { get; }
        public ISecurityContext SecurityContext { get; }

        /// <summary>
        /// Stays null until the first read of UserRepository and then holds that single instance
        /// for the life of the context.
        /// </summary>
        private IUserRepository _userRepository;
        public IUserRepository UserRepository
        {
            get
            {
                // The ?? assignment creates the repository only when the field is null and returns
                // the stored instance on every later read. The repository receives this context
                // together with the merger, factory and number generator as they stand at that
                // first read.
                return this._userRepository ?? (this._userRepository = new TorvitroUserRepository(this, Merger, ContextFactory, GenericNumberGenerator));
            }
        }
        
        private IRoleRepository _roleRepository;
        public IRoleRepository RoleRepository
        {
            get
            {
                // Same lazy pattern as the user repository: one TorvitroRoleRepository per
                // context, created on first read.
                return this._roleRepository ?? (this._roleRepository = new TorvitroRoleRepository(this, Merger, ContextFactory, GenericNumberGenerator));
            }
        }

        private IRateRepositoryEx _rateRepositoryEx;
        public IRateRepositoryEx RateRepositoryEx
        {
            get
            {
                // Built with the same arguments as the user and role repositories. The extended
                // rate repository is cached separately from the _RateRepository field, so the two
                // are distinct objects.
                return this._rateRepositoryEx ?? (this._rateRepositoryEx = new RateRepositoryEx(this, Merger, ContextFactory, GenericNumberGenerator));
            }
        }

        /// <summary>
        /// One cache field per repository interface. Each starts null and holds at most one
        /// instance per context.
        /// </summary>
        private ICurrencyExchangeRateRepository _CurrencyExchangeRateRepository;
        private ICustomDictionaryValueRepository _CustomDictionaryValueRepository;
        private ICustomFieldRepository _CustomFieldRepository;
        private ICustomFieldValueRepository _CustomFieldValueRepository;
        private IDayTypeRepository _DayTypeRepository;
        private IDepartmentRepository _DepartmentRepository;
        private IDiscountRepository _DiscountRepository;
        private IDocumentTypeRepository _DocumentTypeRepository;
        private IEntityTypeRepository _EntityTypeRepository;
        private IEntranceCheckpointRepository _EntranceCheckpointRepository;
        private IEntryGoalRepository _EntryGoalRepository;
        private IExposureRepository _ExposureRepository;
        private IExternalDeviceRepository _ExternalDeviceRepository;
        private IExternalDeviceInterfaceRepository _ExternalDeviceInterfaceRepository;
        private IFiscalPrinterRepository _FiscalPrinterRepository;
        private IGeoCodeRepository _GeoCodeRepository;
        private IGuaranteeKindRepository _GuaranteeKindRepository;
        private IGuestClassRepository _GuestClassRepository;
        private IInvoiceTypeRepository _InvoiceTypeRepository;
        private IInvoiceTypeTransactionCodeRepository _InvoiceTypeTransactionCodeRepository;
        private ILanguageRepository _LanguageRepository;
        private ILoadSegmentRepository _LoadSegmentRepository;
        private ILocationRepository _LocationRepository;
        private IManualRateChangeReasonRepository _ManualRateChangeReasonRepository;
        private IMarketSegmentRepository _MarketSegmentRepository;
        private IOpenCodeRepository _OpenCodeRepository;
        private IPackageRepository _PackageRepository;
        private IPackageItemRepository _PackageItemRepository;
        private IPointOfSaleRepository _PointOfSaleRepository;
        private IPrintableFormRepository _PrintableFormRepository;
        private IPropertyRepository _PropertyRepository;
        private IRateRepository _RateRepository;
        private IRateApplicablePackageRepository _RateApplicablePackageRepository;
        private IRateApplicableRoomTypeRepository _RateApplicableRoomTypeRepository;
        private IRateStayPeriodRepository _RateStayPeriodRepository;
        private IRateVariantRepository _RateVariantRepository;
        private IRateVariantDayTypeRepository _RateVariantDayTypeRepository;
        private IRateVariantLoadSegmentRepository _RateVariantLoadSegmentRepository;
        private IRateVariantMatrixCellRepository _RateVariantMatrixCellRepository;
        private IRateVariantMatrixColumnRepository _RateVariantMatrixColumnRepository;
        private IRateVariantMatrixRowRepository _RateVariantMatrixRowRepository;
        private IRateVariantMatrixRowPackageRepository _RateVariantMatrixRowPackageRepository;
        private IRateVariantPackageItemPriceRepository _RateVariantPackageItemPriceRepository;
        private IRateVariantRateStayPeriodRepository _RateVariantRateStayPeriodRepository;
        private IRateVariantSeasonCodeRepository _RateVariantSeasonCodeRepository;
        private IRepairTypeRepository _RepairTypeRepository;
        private IReportRepository _ReportRepository;
        private IRevenueTypeRepository _RevenueTypeRepository;
        private IRoomRepository _RoomRepository;
        private IRoomAccessAreaRepository _RoomAccessAreaRepository;
        private IRoomTypeRepository _RoomTypeRepository;
        private IRoomTypeAccessAreaRepository _RoomTypeAccessAreaRepository;
        private IRoomTypeAvailableCleaningRepository _RoomTypeAvailableCleaningRepository;
        private IRoomTypeCategoryRepository _RoomTypeCategoryRepository;
        private IRoomTypeClassRepository _RoomTypeClassRepository;
        private IRoomTypeCyclicCleaningRepository _RoomTypeCyclicCleaningRepository;
        private ISeasonCodeRepository _SeasonCodeRepository;
        private IServiceGroupRepository _ServiceGroupRepository;
        private IServiceItemRepository _ServiceItemRepository;
        private IServiceItemPointOfSaleRepository _ServiceItemPointOfSaleRepository;
        private IServiceItemVariantRepository _ServiceItemVariantRepository;
        private IStandardFolioPocketRepository _StandardFolioPocketRepository;
        private ITagRepository _TagRepository;
        private ITagGroupRepository _TagGroupRepository;
        private ITagGroupEntityTypeRepository _TagGroupEntityTypeRepository;
        private ITaxDefinitionRepository _TaxDefinitionRepository;
        private ITaxSchemaRepository _TaxSchemaRepository;
        private ITaxTransactionDefinitionRepository _TaxTransactionDefinitionRepository;
        private ITrackCodeRepository _TrackCodeRepository;
        private ITransactionCodeRepository _TransactionCodeRepository;
        private ITransactionCodeAccountTypeRepository _TransactionCodeAccountTypeRepository;
        private ITransactionCodeGroupBookingStatusRepository _TransactionCodeGroupBookingStatusRepository;
        private ITransactionCodeReservationStatusRepository _TransactionCodeReservationStatusRepository;
        private ITransactionCodeTaxRepository _TransactionCodeTaxRepository;
        private ITransactionTypeRepository _TransactionTypeRepository;
        private ITransactionTypeGroupRepository _TransactionTypeGroupRepository;
        private IVisaTypeRepository _VisaTypeRepository;
        private IVisitPurposeRepository _VisitPurposeRepository;
        private IWaitListRepository _WaitListRepository;
        private IWorkstationRepository _WorkstationRepository;

        #region Warehouse

        /// <summary>
        /// Cache fields for the warehouse repositories covering materials, stores and store
        /// documents. Like the fields above, each starts null.
        /// </summary>
        private IConsumableMaterialRepository _ConsumableMaterialRepository;
        private IStoreRepository _StoreRepository;
        private IStoreDocumentRepository _StoreDocumentRepository;
        private IStoreRegistryRepository _StoreRegistryRepository;
    #endregion

        #region Tasks

        /// <summary>
        /// Cache fields for the task repositories, including the task-to-material, subscriber and
        /// reader links. Each starts null.
        /// </summary>
        private ITaskTypeRepository _TaskTypeRepository;
        private ITaskTypeConsumableMaterialRepository _TaskTypeConsumableMaterialRepository;
        private ITaskRepository _TaskRepository;
        private ITaskConsumableMaterialRepository _TaskConsumableMaterialRepository;
        private ITaskSubscriberRepository _TaskSubscriberRepository;
        private ITaskReaderRepository _TaskReaderRepository;
    #endregion
            
        /// <summary>
        /// EF6 fills every public DbSet property that has a setter when the context is constructed,
        /// so these sets are ready to query right after any constructor returns.
        /// </summary>
        public DbSet<BookingSource> BookingSources { get; set; }
        public DbSet<Location> Locations { get; set; }
        public DbSet<Currency> Currencies { get; set; }
        public DbSet<CurrencyExchangeRate> CurrencyExchangeRates { get; set; }
        public DbSet<Language> Languages { get; set; }
        public DbSet<CountryType> CountryTypes { get; set; }
        public DbSet<MarketSegment> MarketSegments { get; set; }
        public DbSet<Property> Properties { get; set; }
        public DbSet<Department> Departments { get; set; }
        public DbSet<Room> Rooms { get; set; }
        public DbSet<RoomType> RoomTypes { get; set; }
        public DbSet<AccessArea> AccessAreas { get; set; }
        public DbSet<RoomAccessArea> RoomAccessAreas { get; set; }
        public DbSet<RoomTypeAccessArea> RoomTypeAccessAreas { get; set; }
        public DbSet<RoomTypeClass> RoomTypeClasses { get; set; }
        public DbSet<RoomTypeCategory> RoomTypeCategories { get; set; }
        public DbSet<Exposure> Exposures { get; set; }
        public DbSet<VisaType> VisaTypes { get; set; }
        public DbSet<DocumentType> DocumentTypes { get; set; }
        public DbSet<Country> Countries { get; set; }
        public DbSet<GuaranteeKind> GuaranteeKinds { get; set; }
        public DbSet<GeoCode> GeoCodes { get; set; }
        public DbSet<TrackCode> TrackCodes { get; set; }
        public DbSet<OpenCode> OpenCodes { get; set; }
        public DbSet<WaitList> WaitLists { get; set; }
        public DbSet<CleaningType> CleaningTypes { get; set; }
        public DbSet<CleaningTypeConsumableMaterial> CleaningTypeConsumableMaterials { get; set; }
        /// <summary>
        /// Callers must use the property name exactly as written, RoomTypeCyclingCleanings. It
        /// differs from the entity type RoomTypeCyclicCleaning and from the
        /// _RoomTypeCyclicCleaningRepository field.
        /// </summary>
        public DbSet<RoomTypeCyclicCleaning> RoomTypeCyclingCleanings { get; set; }
        public DbSet<RoomTypeAvailableCleaning> RoomTypeAvailableCleanings { get; set; }
        public DbSet<CustomField> CustomFields { get; set; }
        public DbSet<CustomDictionaryValue> CustomDictionaryValues { get; set; }
        public DbSet<ExternalDeviceInterface> ExternalDeviceInterfaces { get; set; }
        public DbSet<BusinessUnit> BusinessUnits { get; set; }
        public DbSet<FiscalPrinter> FiscalPrinters { get; set; }
        public DbSet<CreditCardTerminal> CreditCardTerminals { get; set; }
        public DbSet<Workstation> Workstations { get; set; }
        public DbSet<ExternalDevice> ExternalDevices { get; set; }
        public DbSet<Report> Reports { get; set; }
        public DbSet<PrintableForm> PrintableForms { get; set; }
        public DbSet<ExternalDeviceOperation> ExternalDeviceOperations { get; set; }
        /// <summary>
        /// The property name is singular, unlike most sets here, so code reaches it as
        /// FiscalizationQueue. The same holds for RoomStayHistory below.
        /// </summary>
        public DbSet<FiscalizationQueue> FiscalizationQueue { get; set; }
        public DbSet<CreditCardOperation> CreditCardOperations { get; set; }
        public DbSet<CancellationReason> CancellationReasons { get; set; }
        public DbSet<EntryGoal> EntryGoals { get; set; }
        public DbSet<VisitPurpose> VisitPurposes { get; set; }
        public DbSet<AuthorityOrgan> AuthorityOrgans { get; set; }
        public DbSet<EntranceCheckpoint> EntranceCheckpoints { get; set; }
        public DbSet<LoadSegment> LoadSegments { get; set; }
        public DbSet<RoomStayHistory> RoomStayHistory { get; set; }
    }
}
