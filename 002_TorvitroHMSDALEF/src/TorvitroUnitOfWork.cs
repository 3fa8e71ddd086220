/*
 * Declares the contract the rest of the program uses to reach data: a unit-of-work interface and a
 * factory interface. The unit-of-work interface extends IUnitOfWork with three things: a Unity
 * container, a transaction-scope starter and one get-only property per repository. A caller calls
 * Create on the factory with a TransactionScopeMode and a change-detection flag, then reads
 * whichever repositories it needs from the object returned. Every repository is reached through
 * that same instance, so any state they share lives in the implementing class, which this contract
 * leaves open.
 */
using System.Transactions;
using Torvitro.HMS.DAL.Repositories;
using Unity;
using Quirco.Common.DAL;

namespace Torvitro.HMS.DAL.EF
{
    /// <summary>
    /// StartTransactionScope is the only callable member; every other member is a get-only
    /// property. Through this interface callers can read the container and the repositories but can
    /// never replace them. Whether a property hands back a cached or a fresh instance is decided by
    /// the implementation, so callers should assume neither.
    /// </summary>
    public interface ITorvitroUnitOfWork:IUnitOfWork
    {
        /// <summary>
        /// Hands out the Unity container itself, so callers can resolve services registered there
        /// beyond the repositories listed below. Because it is get-only, swapping the container can
        /// only happen inside the implementing class.
        /// </summary>
        IUnityContainer Container { get; }

        #region Security Framework Repositories

        /// <summary>
        /// The #region blocks only group members in the source. Moving a member from one region to
        /// another changes nothing for implementers or callers.
        /// </summary>
        IRoleRepository RoleRepository { get; }
        
        IUserRepository UserRepository { get; }

        /// <summary>
        /// Takes the mode together with a System.Transactions TransactionOptions, whose
        /// IsolationLevel and Timeout describe the scope. Create on the factory accepts only a
        /// mode, so this is the member through which isolation level and timeout can be supplied.
        /// It returns void, so no scope object comes back to the caller.
        /// </summary>
        void StartTransactionScope(TransactionScopeMode transactionMode, TransactionOptions options);

        #endregion

        #region Repositories
        /// <summary>
        /// Kept apart from RateRepository and typed as IRateRepositoryEx, so code that needs that
        /// interface's members reads this property rather than RateRepository.
        /// </summary>
        IRateRepositoryEx RateRepositoryEx { get; }
        
        //FinancialManagement
        IAccountRepository AccountRepository { get; }

        /// <summary>
        /// Renaming, retyping or removing any property in this list breaks every implementing class
        /// and every caller that reads it. Interface members bind by exact name and type, so each
        /// change has to be made in all of them together.
        /// </summary>
        IAutoTransferInstructionRepository AutoTransferInstructionRepository { get; }

        //FrontDesk
        ICleaningAssignmentRepository CleaningAssignmentRepository { get; }

        ICompanyComissionRepository CompanyComissionRepository { get; }

        ICompanyContactInfoRepository CompanyContactInfoRepository { get; }

        ICompanyProfileRepository CompanyProfileRepository { get; }

        IContractRepository ContractRepository { get; }

        ICreditCardOperationRepository CreditCardOperationRepository { get; }

        IExternalDeviceOperationRepository ExternalDeviceOperationRepository { get; }

        IExternalIdRepository ExternalIdRepository { get; }

        IFiscalizationQueueRepository FiscalizationQueueRepository { get; }

        IFolioRepository FolioRepository { get; }
        
        IFolioPocketRepository FolioPocketRepository { get; }
        
        IGroupBookingRepository GroupBookingRepository { get; }

        IGroupBookingStatusChangeLogRepository GroupBookingStatusChangeLogRepository { get; }

        IGuestProfileRepository GuestProfileRepository { get; }

        IInvoiceRepository InvoiceRepository { get; }

        IInvoiceBlankRepository InvoiceBlankRepository { get; }

        IInvoiceBlankStatusChangeLogRepository InvoiceBlankStatusChangeLogRepository { get; }

        IKeyValueStorageRepository KeyValueStorageRepository { get; }

        IMarketingDataRepository MarketingDataRepository { get; }

        IPropertyAuditContentRepository PropertyAuditContentRepository { get; }

        IPropertyAuditLogRepository PropertyAuditLogRepository { get; }

        IPropertyAuditLogItemRepository PropertyAuditLogItemRepository { get; }
        
        IPropertyCalendarRepository PropertyCalendarRepository { get; }

        IPropertyCalendarLoadSegmentRepository PropertyCalendarLoadSegmentRepository { get; }

        /// <summary>
        /// The property management calendars get five separate members, one per calendar kind. Each
        /// is fetched on its own, and adding another kind means a new property here and in each
        /// implementation.
        /// </summary>
        IPropertyManagementCalendarRepository PropertyManagementCalendarRepository { get; }

        IPropertyManagementBlockedRatesCalendarRepository PropertyManagementBlockedRatesCalendarRepository { get; }

        IPropertyManagementBlockedRoomTypesCalendarRepository PropertyManagementBlockedRoomTypesCalendarRepository { get; }

        IPropertyManagementNumDaysToReleaseReservationCalendarRepository PropertyManagementNumDaysToReleaseReservationCalendarRepository { get; }
        
        IPropertyManagementOverbookingLimitCalendarRepository PropertyManagementOverbookingLimitCalendarRepository { get; }
        
        /// <summary>
        /// Quota, QuotaItem, QuotaItemPackage and QuotaItemServiceItemVariant each have their own
        /// repository. Code that works on a quota and its items reads several properties from the
        /// same unit of work.
        /// </summary>
        IQuotaRepository QuotaRepository { get; }

        IQuotaItemRepository QuotaItemRepository { get; }

        IQuotaItemPackageRepository QuotaItemPackageRepository { get; }

        IQuotaItemServiceItemVariantRepository QuotaItemServiceItemVariantRepository { get; }

        IRepairRequestRepository RepairRequestRepository { get; }

        /// <summary>
        /// The reservation family follows the same split: agents, guests, key cards, status change
        /// log, timelines and timeline packages. Each type has its own property next to
        /// ReservationRepository.
        /// </summary>
        IReservationRepository ReservationRepository { get; }

        IReservationAgentRepository ReservationAgentRepository { get; }

        IReservationGuestRepository ReservationGuestRepository { get; }

        IReservationKeyCardRepository ReservationKeyCardRepository { get; }

        IReservationStatusChangeLogRepository ReservationStatusChangeLogRepository { get; }

        IReservationTimelineRepository ReservationTimelineRepository { get; }

        IReservationTimelinePackageRepository ReservationTimelinePackageRepository { get; }

        IRoomStayHistoryRepository RoomStayHistoryRepository { get; }

        IServiceRepository ServiceRepository { get; }

        IServiceItemReleaseFactRepository ServiceItemReleaseFactRepository { get; }

        ISharedBookingRepository SharedBookingRepository { get; }

        ISharedTimelineRepository SharedTimelineRepository { get; }

        ITransactionRepository TransactionRepository { get; }

        IUserProfileRepository UserProfileRepository { get; }

        IUserProfilePropertyRepository UserProfilePropertyRepository { get; }

        IOccupationMatrixRepository OccupationMatrixRepository { get; }

        IPropertyDailyStatsRepository PropertyDailyStatsRepository { get; }

        /// <summary>
        /// The channel repositories, from ChannelRepository down to
        /// ChannelServiceItemVariantRepository, keep the one-type-per-property pattern. A new
        /// channel entity therefore needs a property added here and in every implementation.
        /// </summary>
        IChannelRepository ChannelRepository { get; }

        IChannelBookingSourceRepository ChannelBookingSourceRepository { get; }

        IChannelQuotaRepository ChannelQuotaRepository { get; }

        IChannelQuotaRateRepository ChannelQuotaRateRepository { get; }

        IChannelRateRepository ChannelRateRepository { get; }

        IChannelRoomTypeRepository ChannelRoomTypeRepository { get; }

        IChannelServiceItemVariantRepository ChannelServiceItemVariantRepository { get; }

        //Settings
        IAccessAreaRepository AccessAreaRepository { get; }

        /// <summary>
        /// Everything from here down to WorkstationRepository sits under the Settings comment
        /// label. That label is an ordinary comment, so the compiler sees one flat list of members.
        /// </summary>
        IAuthorityOrganRepository AuthorityOrganRepository { get; }

        IBookingSourceRepository BookingSourceRepository { get; }

        IBusinessUnitRepository BusinessUnitRepository { get; }

        ICancellationReasonRepository CancellationReasonRepository { get; }

        ICleaningTypeRepository CleaningTypeRepository { get; }

        ICleaningTypeConsumableMaterialRepository CleaningTypeConsumableMaterialRepository { get; }

        ICountryRepository CountryRepository { get; }

        ICountryTypeRepository CountryTypeRepository { get; }

        ICreditCardTerminalRepository CreditCardTerminalRepository { get; }

        ICreditCardTypeRepository CreditCardTypeRepository { get; }

        ICreditLimitRepository CreditLimitRepository { get; }

        ICurrencyRepository CurrencyRepository { get; }

        ICurrencyExchangeRateRepository CurrencyExchangeRateRepository { get; }

        ICustomDictionaryValueRepository CustomDictionaryValueRepository { get; }

        ICustomFieldRepository CustomFieldRepository { get; }

        ICustomFieldValueRepository CustomFieldValueRepository { get; }

        IDayTypeRepository DayTypeRepository { get; }
        
        IDepartmentRepository DepartmentRepository { get; }

        IDiscountRepository DiscountRepository { get; }

        IDocumentTypeRepository DocumentTypeRepository { get; }

        IEntityTypeRepository EntityTypeRepository { get; }
        
        IEntranceCheckpointRepository EntranceCheckpointRepository { get; }

        IEntryGoalRepository EntryGoalRepository { get; }
        
        IExposureRepository ExposureRepository { get; }

        IExternalDeviceRepository ExternalDeviceRepository { get; }

        IExternalDeviceInterfaceRepository ExternalDeviceInterfaceRepository { get; }

        IFiscalPrinterRepository FiscalPrinterRepository { get; }

        IGeoCodeRepository GeoCodeRepository { get; }

        IGuaranteeKindRepository GuaranteeKindRepository { get; }

        IGuestClassRepository GuestClassRepository { get; }

        IInvoiceTypeRepository InvoiceTypeRepository { get; }
        /// <summary>
        /// Declared directly after InvoiceTypeRepository but with its own type, so the link between
        /// invoice types and transaction codes is read through this separate property.
        /// </summary>
        IInvoiceTypeTransactionCodeRepository InvoiceTypeTransactionCodeRepository { get; }

        ILanguageRepository LanguageRepository { get; }
        
        ILoadSegmentRepository LoadSegmentRepository { get; }
        
        ILocationRepository LocationRepository { get; }

        IManualRateChangeReasonRepository ManualRateChangeReasonRepository { get; }

        IMarketSegmentRepository MarketSegmentRepository { get; }

        IOpenCodeRepository OpenCodeRepository { get; }
        
        IPackageRepository PackageRepository { get; }

        IPackageItemRepository PackageItemRepository { get; }

        IPointOfSaleRepository PointOfSaleRepository { get; }

        IPrintableFormRepository PrintableFormRepository { get; }
        
        IPropertyRepository PropertyRepository { get; }

        IRateRepository RateRepository { get; }

        IRateApplicablePackageRepository RateApplicablePackageRepository { get; }

        IRateApplicableRoomTypeRepository RateApplicableRoomTypeRepository { get; }
        
        IRateStayPeriodRepository RateStayPeriodRepository { get; }
        
        IRateVariantRepository RateVariantRepository { get; }

        IRateVariantDayTypeRepository RateVariantDayTypeRepository { get; }

        IRateVariantLoadSegmentRepository RateVariantLoadSegmentRepository { get; }

        /// <summary>
        /// The rate variant matrix is split into cell, column, row and row-package repositories.
        /// Each is a distinct member, so code that rebuilds a matrix has to read all of the ones it
        /// touches.
        /// </summary>
        IRateVariantMatrixCellRepository RateVariantMatrixCellRepository { get; }

        IRateVariantMatrixColumnRepository RateVariantMatrixColumnRepository { get; }

        IRateVariantMatrixRowRepository RateVariantMatrixRowRepository { get; }
        
        IRateVariantMatrixRowPackageRepository RateVariantMatrixRowPackageRepository { get; }

        IRateVariantPackageItemPriceRepository RateVariantPackageItemPriceRepository { get; }
        
        IRateVariantRateStayPeriodRepository RateVariantRateStayPeriodRepository { get; }
        
        IRateVariantSeasonCodeRepository RateVariantSeasonCodeRepository { get; }
        
        IRepairTypeRepository RepairTypeRepository { get; }

        IReportRepository ReportRepository { get; }
        
        IRevenueTypeRepository RevenueTypeRepository { get; }

        IRoomRepository RoomRepository { get; }

        IRoomAccessAreaRepository RoomAccessAreaRepository { get; }

        IRoomTypeRepository RoomTypeRepository { get; }

        IRoomTypeAccessAreaRepository RoomTypeAccessAreaRepository { get; }

        IRoomTypeAvailableCleaningRepository RoomTypeAvailableCleaningRepository { get; }

        IRoomTypeCategoryRepository RoomTypeCategoryRepository { get; }

        IRoomTypeClassRepository RoomTypeClassRepository { get; }

        IRoomTypeCyclicCleaningRepository RoomTypeCyclicCleaningRepository { get; }
        
        ISeasonCodeRepository SeasonCodeRepository { get; }
        
        IServiceGroupRepository ServiceGroupRepository { get; }

        IServiceItemRepository ServiceItemRepository { get; }

        IServiceItemPointOfSaleRepository ServiceItemPointOfSaleRepository { get; }

        IServiceItemVariantRepository ServiceItemVariantRepository { get; }

        IStandardFolioPocketRepository StandardFolioPocketRepository { get; }

        ITagRepository TagRepository { get; }

        ITagGroupRepository TagGroupRepository { get; }

        ITagGroupEntityTypeRepository TagGroupEntityTypeRepository { get; }

        ITaxDefinitionRepository TaxDefinitionRepository { get; }
        
        ITaxSchemaRepository TaxSchemaRepository { get; }

        ITaxTransactionDefinitionRepository TaxTransactionDefinitionRepository { get; }
        
        ITrackCodeRepository TrackCodeRepository { get; }
        
        /// <summary>
        /// TransactionCodeRepository is followed by four repositories for what a transaction code
        /// is linked to: account types, group booking statuses, reservation statuses and taxes.
        /// Each is reached through its own property.
        /// </summary>
        ITransactionCodeRepository TransactionCodeRepository { get; }

        ITransactionCodeAccountTypeRepository TransactionCodeAccountTypeRepository { get; }

        ITransactionCodeGroupBookingStatusRepository TransactionCodeGroupBookingStatusRepository { get; }

        ITransactionCodeReservationStatusRepository TransactionCodeReservationStatusRepository { get; }

        ITransactionCodeTaxRepository TransactionCodeTaxRepository { get; }

        ITransactionTypeRepository TransactionTypeRepository { get; }

        ITransactionTypeGroupRepository TransactionTypeGroupRepository { get; }

        IVisaTypeRepository VisaTypeRepository { get; }

        IVisitPurposeRepository VisitPurposeRepository { get; }

        IWaitListRepository WaitListRepository { get; }

        IWorkstationRepository WorkstationRepository { get; }

        //Store
        IConsumableMaterialRepository ConsumableMaterialRepository { get; }

        /// <summary>
        /// The Store group holds stores, store documents and the store registry, alongside
        /// ConsumableMaterialRepository declared just above.
        /// </summary>
        IStoreRepository StoreRepository { get; }

        IStoreDocumentRepository StoreDocumentRepository { get; }

        IStoreRegistryRepository StoreRegistryRepository { get; }
        
        //Task
        ITaskTypeRepository TaskTypeRepository { get; }
        
        /// <summary>
        /// The Task group pairs task types and tasks with their consumable materials. Subscribers
        /// and readers of a task get separate repositories too.
        /// </summary>
        ITaskTypeConsumableMaterialRepository TaskTypeConsumableMaterialRepository { get; }

        ITaskRepository TaskRepository { get; }

        ITaskConsumableMaterialRepository TaskConsumableMaterialRepository { get; }

        ITaskSubscriberRepository TaskSubscriberRepository { get; }

        ITaskReaderRepository TaskReaderRepository { get; }
        #endregion
    }

    /// <summary>
    /// Adds nothing but a Create that returns the Torvitro-specific unit of work, so callers
    /// holding this factory get the repository properties without a cast.
    /// </summary>
    public interface ITorvitroUnitOfWorkFactory:IUnitOfWorkFactory
    {
        /// <summary>
        /// The new modifier hides any Create inherited from IUnitOfWorkFactory, so a call through
        /// this interface binds here; an implementation must still provide any base member
        /// separately. Calling Create() with no arguments means TransactionScopeMode.Required and
        /// autoDetectChanges false. C# compiles default argument values into each call site, so
        /// changing these defaults only affects callers once they are rebuilt.
        /// </summary>
        new ITorvitroUnitOfWork Create(TransactionScopeMode transactionMode = TransactionScopeMode.Required, bool autoDetectChanges = false);
    }
}
