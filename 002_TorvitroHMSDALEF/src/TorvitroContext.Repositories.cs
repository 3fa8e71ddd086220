/*
 * Exposes the context's repositories as read-only properties that build each repository on first
 * read by asking the dependency container, then keep it in a private field for every later read on
 * the same context instance. No repository is created until code reads its property, so a context
 * that touches only a few repositories resolves only those. The container carries all construction
 * details: the resolve calls pass no arguments, and nothing here hands this context to the
 * repositories it produces. The second region repeats the same pattern for the configuration
 * repositories.
 */
namespace Torvitro.HMS.DAL.EF
{

    #region Using Directives

    using Torvitro.HMS.DAL.Repositories;
    using Unity;
    using System.Data.Entity;
    using Quirco.Common.DAL.EF;
    using Quirco.Common.DAL.EF.Security;

    #endregion

    public partial class TorvitroContext : RepositoryContext, ITorvitroUnitOfWork, ISecurityDbContext

    {
      
        #region Properties

        /// <summary>
        /// Stays null until the first read of AccountRepository. Only the getter below writes it,
        /// so after that first read it holds the instance that every later read on this context
        /// returns.
        /// </summary>
        private IAccountRepository _AccountRepository;
        /// <summary>
        /// No setter is declared, so callers cannot assign a repository through the context. A
        /// different implementation has to come from a different container registration.
        /// </summary>
        public IAccountRepository AccountRepository
        {
            // Container has to be usable when any of these properties is first read. The getters
            // do no checks of their own and pass any container error straight to the caller.
            get
            {
                // The ?? test reads the field first and asks the container only while the field is
                // null. The parenthesised assignment evaluates to the value just stored, so the
                // first read returns the new instance in the same expression.
                return _AccountRepository ?? (_AccountRepository =
                 Container.Resolve<IAccountRepository>());
            }
        }


        /// <summary>
        /// The cache test is a plain null check. If the container ever returned null, the field
        /// would stay null and the next read would call Resolve again instead of remembering the
        /// miss.
        /// </summary>
        private IAutoTransferInstructionRepository _AutoTransferInstructionRepository;
        public IAutoTransferInstructionRepository AutoTransferInstructionRepository
        {
            get
            {
                // Resolve<T> is Unity's generic resolve call. If the interface has no mapping,
                // Unity cannot construct an interface and throws ResolutionFailedException, and
                // that happens on this first read rather than when the context is created.
                return _AutoTransferInstructionRepository ?? (_AutoTransferInstructionRepository =
                 Container.Resolve<IAutoTransferInstructionRepository>());
            }
        }


        /// <summary>
        /// Whether two contexts share one CleaningAssignmentRepository object depends on the
        /// lifetime the container uses for this registration. The field only guarantees one
        /// instance per context once it has been read.
        /// </summary>
        private ICleaningAssignmentRepository _CleaningAssignmentRepository;
        public ICleaningAssignmentRepository CleaningAssignmentRepository
        {
            get
            {
                return _CleaningAssignmentRepository ?? (_CleaningAssignmentRepository =
                 Container.Resolve<ICleaningAssignmentRepository>());
            }
        }


        /// <summary>
        /// The field type and the generic argument are the same interface, so the value from the
        /// container is stored and returned without a cast.
        /// </summary>
        private ICompanyComissionRepository _CompanyComissionRepository;
        public ICompanyComissionRepository CompanyComissionRepository
        {
            get
            {
                // Example: the first read of CompanyComissionRepository finds the field null,
                // resolves, stores and returns instance A. A second read finds A and returns it
                // without touching the container.
                return _CompanyComissionRepository ?? (_CompanyComissionRepository =
                 Container.Resolve<ICompanyComissionRepository>());
            }
        }


        /// <summary>
        /// Declaration order has no effect. Each property resolves on its own, so reading
        /// CompanyContactInfoRepository never forces CompanyProfileRepository or any other
        /// repository to be created.
        /// </summary>
        private ICompanyContactInfoRepository _CompanyContactInfoRepository;
        public ICompanyContactInfoRepository CompanyContactInfoRepository
        {
            get
            {
                return _CompanyContactInfoRepository ?? (_CompanyContactInfoRepository =
                 Container.Resolve<ICompanyContactInfoRepository>());
            }
        }


        private ICompanyProfileRepository _CompanyProfileRepository;
        public ICompanyProfileRepository CompanyProfileRepository
        {
            get
            {
                // If the repository's constructor needs other services, the container supplies
                // them during this call. A failure anywhere in that chain surfaces as an exception
                // from this getter, and the field stays null.
                return _CompanyProfileRepository ?? (_CompanyProfileRepository =
                 Container.Resolve<ICompanyProfileRepository>());
            }
        }


        /// <summary>
        /// To add a repository, copy a field-and-getter pair like this one and register its
        /// interface in the container. Without the registration the new property still compiles but
        /// fails on its first read.
        /// </summary>
        private IContractRepository _ContractRepository;
        public IContractRepository ContractRepository
        {
            get
            {
                return _ContractRepository ?? (_ContractRepository =
                 Container.Resolve<IContractRepository>());
            }
        }

        /// <summary>
        /// The cached reference lives as long as this context object. Nothing in these getters
        /// clears or disposes the fields, so a resolved repository is dropped only when the context
        /// itself is released.
        /// </summary>
        private ICreditCardOperationRepository _CreditCardOperationRepository;
        public ICreditCardOperationRepository CreditCardOperationRepository
        {
            get
            {
                // The cost of building the repository lands on whichever caller reads the property
                // first, not on context construction.
                return _CreditCardOperationRepository ?? (_CreditCardOperationRepository =
                 Container.Resolve<ICreditCardOperationRepository>());
            }
        }


        /// <summary>
        /// Evaluating this property in a debugger watch runs the getter and resolves the
        /// repository. The field may therefore already be filled when stepping reaches the code
        /// that first reads it.
        /// </summary>
        private IExternalDeviceOperationRepository _ExternalDeviceOperationRepository;
        public IExternalDeviceOperationRepository ExternalDeviceOperationRepository
        {
            get
            {
                return _ExternalDeviceOperationRepository ?? (_ExternalDeviceOperationRepository =
                 Container.Resolve<IExternalDeviceOperationRepository>());
            }
        }


        private IExternalIdRepository _ExternalIdRepository;
        public IExternalIdRepository ExternalIdRepository
        {
            get
            {
                // Resolve takes no arguments here, so this property cannot give the repository
                // per-call data. Anything the repository needs must come from the container's
                // registrations.
                return _ExternalIdRepository ?? (_ExternalIdRepository =
                 Container.Resolve<IExternalIdRepository>());
            }
        }


        private IFiscalizationQueueRepository _FiscalizationQueueRepository;
        public IFiscalizationQueueRepository FiscalizationQueueRepository
        {
            get
            {
                return _FiscalizationQueueRepository ?? (_FiscalizationQueueRepository =
                 Container.Resolve<IFiscalizationQueueRepository>());
            }
        }


        /// <summary>
        /// FolioRepository and FolioPocketRepository each have their own field. Code that reads
        /// both pays two container calls on first use and none afterwards, however many further
        /// reads follow.
        /// </summary>
        private IFolioRepository _FolioRepository;
        public IFolioRepository FolioRepository
        {
            get
            {
                return _FolioRepository ?? (_FolioRepository =
                 Container.Resolve<IFolioRepository>());
            }
        }


        private IFolioPocketRepository _FolioPocketRepository;
        public IFolioPocketRepository FolioPocketRepository
        {
            get
            {
                return _FolioPocketRepository ?? (_FolioPocketRepository =
                 Container.Resolve<IFolioPocketRepository>());
            }
        }


        private IGroupBookingRepository _GroupBookingRepository;
        public IGroupBookingRepository GroupBookingRepository
        {
            get
            {
                return _GroupBookingRepository ?? (_GroupBookingRepository =
                 Container.Resolve<IGroupBookingRepository>());
            }
        }


        /// <summary>
        /// Resolved independently of GroupBookingRepository. Having one of the two cached says
        /// nothing about whether the other exists yet.
        /// </summary>
        private IGroupBookingStatusChangeLogRepository _GroupBookingStatusChangeLogRepository;
        public IGroupBookingStatusChangeLogRepository GroupBookingStatusChangeLogRepository
        {
            get
            {
                return _GroupBookingStatusChangeLogRepository ?? (_GroupBookingStatusChangeLogRepository =
                 Container.Resolve<IGroupBookingStatusChangeLogRepository>());
            }
        }


        private IGuestProfileRepository _GuestProfileRepository;
        public IGuestProfileRepository GuestProfileRepository
        {
            get
            {
                return _GuestProfileRepository ?? (_GuestProfileRepository =
                 Container.Resolve<IGuestProfileRepository>());
            }
        }


        /// <summary>
        /// Example: a caller that reads InvoiceRepository three times and InvoiceBlankRepository
        /// once on the same context makes exactly two Resolve calls. A second context repeats both
        /// calls because the fields belong to each instance.
        /// </summary>
        private IInvoiceRepository _InvoiceRepository;
        public IInvoiceRepository InvoiceRepository
        {
            get
            {
                return _InvoiceRepository ?? (_InvoiceRepository =
                 Container.Resolve<IInvoiceRepository>());
            }
        }


        private IInvoiceBlankRepository _InvoiceBlankRepository;
        public IInvoiceBlankRepository InvoiceBlankRepository
        {
            get
            {
                return _InvoiceBlankRepository ?? (_InvoiceBlankRepository =
                 Container.Resolve<IInvoiceBlankRepository>());
            }
        }


        private IInvoiceBlankStatusChangeLogRepository _InvoiceBlankStatusChangeLogRepository;
        public IInvoiceBlankStatusChangeLogRepository InvoiceBlankStatusChangeLogRepository
        {
            get
            {
                return _InvoiceBlankStatusChangeLogRepository ?? (_InvoiceBlankStatusChangeLogRepository =
                 Container.Resolve<IInvoiceBlankStatusChangeLogRepository>());
            }
        }


        /// <summary>
        /// The getter's only side effect is filling this field. Reading the property early just to
        /// force creation is harmless and leaves later reads unchanged.
        /// </summary>
        private IKeyValueStorageRepository _KeyValueStorageRepository;
        public IKeyValueStorageRepository KeyValueStorageRepository
        {
            get
            {
                return _KeyValueStorageRepository ?? (_KeyValueStorageRepository =
                 Container.Resolve<IKeyValueStorageRepository>());
            }
        }


        private IMarketingDataRepository _MarketingDataRepository;
        public IMarketingDataRepository MarketingDataRepository
        {
            get
            {
                return _MarketingDataRepository ?? (_MarketingDataRepository =
                 Container.Resolve<IMarketingDataRepository>());
            }
        }

        /// <summary>
        /// Starts a run of PropertyAudit repositories that follow the identical cache-then-resolve
        /// shape. Changing the pattern in one getter does not change the others, so edits must be
        /// repeated in each pair.
        /// </summary>
        private IPropertyAuditContentRepository _PropertyAuditContentRepository;
        public IPropertyAuditContentRepository PropertyAuditContentRepository
        {
            get
            {
                return _PropertyAuditContentRepository ?? (_PropertyAuditContentRepository =
                 Container.Resolve<IPropertyAuditContentRepository>());
            }
        }


        private IPropertyAuditLogRepository _PropertyAuditLogRepository;
        public IPropertyAuditLogRepository PropertyAuditLogRepository
        {
            get
            {
                return _PropertyAuditLogRepository ?? (_PropertyAuditLogRepository =
                 Container.Resolve<IPropertyAuditLogRepository>());
            }
        }


        private IPropertyAuditLogItemRepository _PropertyAuditLogItemRepository;
        public IPropertyAuditLogItemRepository PropertyAuditLogItemRepository
        {
            get
            {
                return _PropertyAuditLogItemRepository ?? (_PropertyAuditLogItemRepository =
                 Container.Resolve<IPropertyAuditLogItemRepository>());
            }
        }


        /// <summary>
        /// After this property has been read once, the container is no longer consulted for it. A
        /// cached PropertyCalendarRepository keeps being returned even if the container later stops
        /// working, while properties never read before would fail on their first read.
        /// </summary>
        private IPropertyCalendarRepository _PropertyCalendarRepository;
        public IPropertyCalendarRepository PropertyCalendarRepository
        {
            get
            {
                return _PropertyCalendarRepository ?? (_PropertyCalendarRepository =
                 Container.Resolve<IPropertyCalendarRepository>());
            }
        }


        private IPropertyCalendarLoadSegmentRepository _PropertyCalendarLoadSegmentRepository;
        public IPropertyCalendarLoadSegmentRepository PropertyCalendarLoadSegmentRepository
        {
            get
            {
                return _PropertyCalendarLoadSegmentRepository ?? (_PropertyCalendarLoadSegmentRepository =
                 Container.Resolve<IPropertyCalendarLoadSegmentRepository>());
            }
        }


        private IPropertyManagementCalendarRepository _PropertyManagementCalendarRepository;
        public IPropertyManagementCalendarRepository PropertyManagementCalendarRepository
        {
            get
            {
                return _PropertyManagementCalendarRepository ?? (_PropertyManagementCalendarRepository =
                 Container.Resolve<IPropertyManagementCalendarRepository>());
            }
        }


        /// <summary>
        /// Renaming the interface in the field type without also renaming the Resolve type
        /// argument, or the reverse, breaks the assignment at compile time unless one type is
        /// assignable to the other.
        /// </summary>
        private IPropertyManagementBlockedRatesCalendarRepository _PropertyManagementBlockedRatesCalendarRepository;
        public IPropertyManagementBlockedRatesCalendarRepository PropertyManagementBlockedRatesCalendarRepository
        {
            get
            {
                return _PropertyManagementBlockedRatesCalendarRepository ?? (_PropertyManagementBlockedRatesCalendarRepository =
                 Container.Resolve<IPropertyManagementBlockedRatesCalendarRepository>());
            }
        }


        private IPropertyManagementBlockedRoomTypesCalendarRepository _PropertyManagementBlockedRoomTypesCalendarRepository;
        public IPropertyManagementBlockedRoomTypesCalendarRepository PropertyManagementBlockedRoomTypesCalendarRepository
        {
            get
            {
                return _PropertyManagementBlockedRoomTypesCalendarRepository ?? (_PropertyManagementBlockedRoomTypesCalendarRepository =
                 Container.Resolve<IPropertyManagementBlockedRoomTypesCalendarRepository>());
            }
        }


        /// <summary>
        /// The long interface name appears three times in this pair: field type, property type and
        /// Resolve argument. All three must agree for the getter to return what the container
        /// built.
        /// </summary>
        private IPropertyManagementNumDaysToReleaseReservationCalendarRepository _PropertyManagementNumDaysToReleaseReservationCalendarRepository;
        public IPropertyManagementNumDaysToReleaseReservationCalendarRepository PropertyManagementNumDaysToReleaseReservationCalendarRepository
        {
            get
            {
                return _PropertyManagementNumDaysToReleaseReservationCalendarRepository ?? (_PropertyManagementNumDaysToReleaseReservationCalendarRepository =
                 Container.Resolve<IPropertyManagementNumDaysToReleaseReservationCalendarRepository>());
            }
        }


        private IPropertyManagementOverbookingLimitCalendarRepository _PropertyManagementOverbookingLimitCalendarRepository;
        public IPropertyManagementOverbookingLimitCalendarRepository PropertyManagementOverbookingLimitCalendarRepository
        {
            get
            {
                return _PropertyManagementOverbookingLimitCalendarRepository ?? (_PropertyManagementOverbookingLimitCalendarRepository =
                 Container.Resolve<IPropertyManagementOverbookingLimitCalendarRepository>());
            }
        }


        /// <summary>
        /// To give a context a replacement QuotaRepository, change the container registration
        /// before the first read. Once this field is filled, later registration changes no longer
        /// reach this context.
        /// </summary>
        private IQuotaRepository _QuotaRepository;
        public IQuotaRepository QuotaRepository
        {
            get
            {
                return _QuotaRepository ?? (_QuotaRepository =
                 Container.Resolve<IQuotaRepository>());
            }
        }


        /// <summary>
        /// QuotaItemRepository and the two QuotaItem-prefixed repositories below are separate
        /// properties. Reading the parent-named one creates none of the others.
        /// </summary>
        private IQuotaItemRepository _QuotaItemRepository;
        public IQuotaItemRepository QuotaItemRepository
        {
            get
            {
                return _QuotaItemRepository ?? (_QuotaItemRepository =
                 Container.Resolve<IQuotaItemRepository>());
            }
        }

        private IQuotaItemPackageRepository _QuotaItemPackageRepository;
        public IQuotaItemPackageRepository QuotaItemPackageRepository
        {
            get
            {
                return _QuotaItemPackageRepository ?? (_QuotaItemPackageRepository =
                 Container.Resolve<IQuotaItemPackageRepository>());
            }
        }

        private IQuotaItemServiceItemVariantRepository _QuotaItemServiceItemVariantRepository;
        public IQuotaItemServiceItemVariantRepository QuotaItemServiceItemVariantRepository
        {
            get
            {
                return _QuotaItemServiceItemVariantRepository ?? (_QuotaItemServiceItemVariantRepository =
                 Container.Resolve<IQuotaItemServiceItemVariantRepository>());
            }
        }


        private IRepairRequestRepository _RepairRequestRepository;
        public IRepairRequestRepository RepairRequestRepository
        {
            get
            {
                return _RepairRequestRepository ?? (_RepairRequestRepository =
                 Container.Resolve<IRepairRequestRepository>());
            }
        }

        /// <summary>
        /// Reading ReservationRepository caches only this repository. The reservation-related
        /// properties that follow each still make their own container call on first read.
        /// </summary>
        private IReservationRepository _ReservationRepository;
        public IReservationRepository ReservationRepository
        {
            get
            {
                return _ReservationRepository ?? (_ReservationRepository =
                 Container.Resolve<IReservationRepository>());
            }
        }


        private IReservationAgentRepository _ReservationAgentRepository;
        public IReservationAgentRepository ReservationAgentRepository
        {
            get
            {
                return _ReservationAgentRepository ?? (_ReservationAgentRepository =
                 Container.Resolve<IReservationAgentRepository>());
            }
        }


        private IReservationGuestRepository _ReservationGuestRepository;
        public IReservationGuestRepository ReservationGuestRepository
        {
            get
            {
                return _ReservationGuestRepository ?? (_ReservationGuestRepository =
                 Container.Resolve<IReservationGuestRepository>());
            }
        }


        private IReservationKeyCardRepository _ReservationKeyCardRepository;
        public IReservationKeyCardRepository ReservationKeyCardRepository
        {
            get
            {
                return _ReservationKeyCardRepository ?? (_ReservationKeyCardRepository =
                 Container.Resolve<IReservationKeyCardRepository>());
            }
        }


        private IReservationStatusChangeLogRepository _ReservationStatusChangeLogRepository;
        public IReservationStatusChangeLogRepository ReservationStatusChangeLogRepository
        {
            get
            {
                return _ReservationStatusChangeLogRepository ?? (_ReservationStatusChangeLogRepository =
                 Container.Resolve<IReservationStatusChangeLogRepository>());
            }
        }


        /// <summary>
        /// Like the other getters, this one returns the same reference on every read after the
        /// first. Any state the repository keeps is therefore shared by all code using this
        /// context.
        /// </summary>
        private IReservationTimelineRepository _ReservationTimelineRepository;
        public IReservationTimelineRepository ReservationTimelineRepository
        {
            get
            {
                return _ReservationTimelineRepository ?? (_ReservationTimelineRepository =
                 Container.Resolve<IReservationTimelineRepository>());
            }
        }

        private IReservationTimelinePackageRepository _ReservationTimelinePackageRepository;
        public IReservationTimelinePackageRepository ReservationTimelinePackageRepository
        {
            get
            {
                return _ReservationTimelinePackageRepository ?? (_ReservationTimelinePackageRepository =
                 Container.Resolve<IReservationTimelinePackageRepository>());
            }
        }


        private IRoomStayHistoryRepository _RoomStayHistoryRepository;
        public IRoomStayHistoryRepository RoomStayHistoryRepository
        {
            get
            {
                return _RoomStayHistoryRepository ?? (_RoomStayHistoryRepository =
                 Container.Resolve<IRoomStayHistoryRepository>());
            }
        }


        /// <summary>
        /// ServiceRepository and ServiceItemReleaseFactRepository are resolved separately, so each
        /// can be registered and replaced in the container on its own.
        /// </summary>
        private IServiceRepository _ServiceRepository;
        public IServiceRepository ServiceRepository
        {
            get
            {
                return _ServiceRepository ?? (_ServiceRepository =
                 Container.Resolve<IServiceRepository>());
            }
        }


        private IServiceItemReleaseFactRepository _ServiceItemReleaseFactRepository;
        public IServiceItemReleaseFactRepository ServiceItemReleaseFactRepository
        {
            get
            {
                return _ServiceItemReleaseFactRepository ?? (_ServiceItemReleaseFactRepository =
                 Container.Resolve<IServiceItemReleaseFactRepository>());
            }
        }


        /// <summary>
        /// Example: on a fresh context, reading SharedBookingRepository and then
        /// SharedTimelineRepository makes two Resolve calls. Reading either again makes none.
        /// </summary>
        private ISharedBookingRepository _SharedBookingRepository;
        public ISharedBookingRepository SharedBookingRepository
        {
            get
            {
                return _SharedBookingRepository ?? (_SharedBookingRepository =
                 Container.Resolve<ISharedBookingRepository>());
            }
        }


        private ISharedTimelineRepository _SharedTimelineRepository;
        public ISharedTimelineRepository SharedTimelineRepository
        {
            get
            {
                return _SharedTimelineRepository ?? (_SharedTimelineRepository =
                 Container.Resolve<ISharedTimelineRepository>());
            }
        }


        private ITransactionRepository _TransactionRepository;
        public ITransactionRepository TransactionRepository
        {
            get
            {
                return _TransactionRepository ?? (_TransactionRepository =
                 Container.Resolve<ITransactionRepository>());
            }
        }


        /// <summary>
        /// The null check means a context never holds two different UserProfileRepository instances
        /// one after another. The first stored reference is the only one this getter ever returns.
        /// </summary>
        private IUserProfileRepository _UserProfileRepository;
        public IUserProfileRepository UserProfileRepository
        {
            get
            {
                return _UserProfileRepository ?? (_UserProfileRepository =
                 Container.Resolve<IUserProfileRepository>());
            }
        }


        private IUserProfilePropertyRepository _UserProfilePropertyRepository;
        public IUserProfilePropertyRepository UserProfilePropertyRepository
        {
            get
            {
                return _UserProfilePropertyRepository ?? (_UserProfilePropertyRepository =
                 Container.Resolve<IUserProfilePropertyRepository>());
            }
        }

        /// <summary>
        /// Placed inside the Properties region like the rest. Where a pair sits in the file does
        /// not affect when or how it resolves.
        /// </summary>
        private IOccupationMatrixRepository _OccupationMatrixRepository;
        public IOccupationMatrixRepository OccupationMatrixRepository
        {
            get
            {
                return _OccupationMatrixRepository ?? (_OccupationMatrixRepository =
                 Container.Resolve<IOccupationMatrixRepository>());
            }
        }

        private IPropertyDailyStatsRepository _PropertyDailyStatsRepository;
        public IPropertyDailyStatsRepository PropertyDailyStatsRepository
        {
            get
            {
                return _PropertyDailyStatsRepository ?? (_PropertyDailyStatsRepository =
                 Container.Resolve<IPropertyDailyStatsRepository>());
            }
        }

        /// <summary>
        /// Starts the seven Channel-prefixed repositories. A caller touching all seven on a fresh
        /// context triggers seven Resolve calls, after which reads of any of them go straight to
        /// the cached fields.
        /// </summary>
        private IChannelRepository _ChannelRepository;
        public IChannelRepository ChannelRepository
        {
            get
            {
                return _ChannelRepository ?? (_ChannelRepository =
                 Container.Resolve<IChannelRepository>());
            }
        }

        private IChannelBookingSourceRepository _ChannelBookingSourceRepository;
        public IChannelBookingSourceRepository ChannelBookingSourceRepository
        {
            get
            {
                return _ChannelBookingSourceRepository ?? (_ChannelBookingSourceRepository =
                 Container.Resolve<IChannelBookingSourceRepository>());
            }
        }

        private IChannelQuotaRepository _ChannelQuotaRepository;
        public IChannelQuotaRepository ChannelQuotaRepository
        {
            get
            {
                return _ChannelQuotaRepository ?? (_ChannelQuotaRepository =
                 Container.Resolve<IChannelQuotaRepository>());
            }
        }

        /// <summary>
        /// ChannelQuotaRateRepository is unrelated to ChannelQuotaRepository and
        /// ChannelRateRepository at this level. Each has its own field and its own registration
        /// lookup.
        /// </summary>
        private IChannelQuotaRateRepository _ChannelQuotaRateRepository;
        public IChannelQuotaRateRepository ChannelQuotaRateRepository
        {
            get
            {
                return _ChannelQuotaRateRepository ?? (_ChannelQuotaRateRepository =
                 Container.Resolve<IChannelQuotaRateRepository>());
            }
        }

        private IChannelRateRepository _ChannelRateRepository;
        public IChannelRateRepository ChannelRateRepository
        {
            get
            {
                return _ChannelRateRepository ?? (_ChannelRateRepository =
                 Container.Resolve<IChannelRateRepository>());
            }
        }

        private IChannelRoomTypeRepository _ChannelRoomTypeRepository;
        public IChannelRoomTypeRepository ChannelRoomTypeRepository
        {
            get
            {
                return _ChannelRoomTypeRepository ?? (_ChannelRoomTypeRepository =
                 Container.Resolve<IChannelRoomTypeRepository>());
            }
        }

        private IChannelServiceItemVariantRepository _ChannelServiceItemVariantRepository;
        public IChannelServiceItemVariantRepository ChannelServiceItemVariantRepository
        {
            get
            {
                return _ChannelServiceItemVariantRepository ?? (_ChannelServiceItemVariantRepository =
                 Container.Resolve<IChannelServiceItemVariantRepository>());
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// The Configuration region only groups these pairs in the editor. The properties from here
        /// on use the same lazy cache-then-resolve getter and behave exactly like those above.
        /// </summary>
        private IAccessAreaRepository _AccessAreaRepository;
        public IAccessAreaRepository AccessAreaRepository
        {
            get
            {
                return _AccessAreaRepository ?? (_AccessAreaRepository =
                 Container.Resolve<IAccessAreaRepository>());
            }
        }


        private IAuthorityOrganRepository _AuthorityOrganRepository;
        public IAuthorityOrganRepository AuthorityOrganRepository
        {
            get
            {
                return _AuthorityOrganRepository ?? (_AuthorityOrganRepository =
                 Container.Resolve<IAuthorityOrganRepository>());
            }
        }


        /// <summary>
        /// A container registration missing for IBookingSourceRepository would go unnoticed until
        /// the first read of this property, since nothing resolves it eagerly.
        /// </summary>
        private IBookingSourceRepository _BookingSourceRepository;
        public IBookingSourceRepository BookingSourceRepository
        {
            get
            {
                return _BookingSourceRepository ?? (_BookingSourceRepository =
                 Container.Resolve<IBookingSourceRepository>());
            }
        }


        private IBusinessUnitRepository _BusinessUnitRepository;
        public IBusinessUnitRepository BusinessUnitRepository
        {
            get
            {
                return _BusinessUnitRepository ?? (_BusinessUnitRepository =
                 Container.Resolve<IBusinessUnitRepository>());
            }
        }


        private ICancellationReasonRepository _CancellationReasonRepository;
        public ICancellationReasonRepository CancellationReasonRepository
        {
            get
            {
                return _CancellationReasonRepository ?? (_CancellationReasonRepository =
                 Container.Resolve<ICancellationReasonRepository>());
            }
        }


        private ICleaningTypeRepository _CleaningTypeRepository;
        public ICleaningTypeRepository CleaningTypeRepository
        {
            get
            {
                return _CleaningTypeRepository ?? (_CleaningTypeRepository =
                 Container.Resolve<ICleaningTypeRepository>());
            }
        }


        private ICleaningTypeConsumableMaterialRepository _CleaningTypeConsumableMaterialRepository;
        public ICleaningTypeConsumableMaterialRepository CleaningTypeConsumableMaterialRepository
        {
            get
            {
                return _CleaningTypeConsumableMaterialRepository ?? (_CleaningTypeConsumableMaterialRepository =
                 Container.Resolve<ICleaningTypeConsumableMaterialRepository>());
            }
        }


        /// <summary>
        /// CountryRepository and CountryTypeRepository resolve independently. Code needing both
        /// reads both properties and gets two cached instances.
        /// </summary>
        private ICountryRepository _CountryRepository;
        public ICountryRepository CountryRepository
        {
            get
            {
                return _CountryRepository ?? (_CountryRepository =
                 Container.Resolve<ICountryRepository>());
            }
        }


        private ICountryTypeRepository _CountryTypeRepository;
        public ICountryTypeRepository CountryTypeRepository
        {
            get
            {
                return _CountryTypeRepository ?? (_CountryTypeRepository =
                 Container.Resolve<ICountryTypeRepository>());
            }
        }


        private ICreditCardTerminalRepository _CreditCardTerminalRepository;
        public ICreditCardTerminalRepository CreditCardTerminalRepository
        {
            get
            {
                return _CreditCardTerminalRepository ?? (_CreditCardTerminalRepository =
                 Container.Resolve<ICreditCardTerminalRepository>());
            }
        }


        private ICreditCardTypeRepository _CreditCardTypeRepository;
        public ICreditCardTypeRepository CreditCardTypeRepository
        {
            get
            {
                return _CreditCardTypeRepository ?? (_CreditCardTypeRepository =
                 Container.Resolve<ICreditCardTypeRepository>());
            }
        }


        /// <summary>
        /// Each read after the first costs only a field access and a null check, so callers can
        /// read the property repeatedly instead of keeping their own reference.
        /// </summary>
        private ICreditLimitRepository _CreditLimitRepository;
        public ICreditLimitRepository CreditLimitRepository
        {
            get
            {
                return _CreditLimitRepository ?? (_CreditLimitRepository =
                 Container.Resolve<ICreditLimitRepository>());
            }
        }


        /// <summary>
        /// The last pair follows the same rule as all the others: the first read resolves and
        /// stores the instance, later reads return the stored one, and a failed resolve leaves the
        /// field null for a retry.
        /// </summary>
        private ICurrencyRepository _CurrencyRepository;
        public ICurrencyRepository CurrencyRepository
        {
            get
            {
                return _CurrencyRepository ?? (_CurrencyRepository =
                 Container.Resolve<ICurrencyRepository>());
            }
        }

        #endregion
    }
}
