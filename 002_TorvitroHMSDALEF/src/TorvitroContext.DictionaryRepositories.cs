/*
 * Gives the unit-of-work context lazy access to its repositories. Each property reads a backing
 * field and, if it is null, asks the Unity container for an implementation of the repository
 * interface, stores it and returns it. Later reads return the stored object without touching the
 * container. The properties do not depend on one another, so callers can read them in any order,
 * and reading one never resolves another. Which concrete class comes back, and whether the
 * container hands out a shared or a fresh object, depends on how that interface is registered.
 */
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Shared;
using Unity;
using Quirco.Common.DAL.EF;
using Quirco.Common.Entities;

namespace Torvitro.HMS.DAL.EF
{
    public partial class TorvitroContext : RepositoryContext, ITorvitroUnitOfWork
    {
        #region Repositories
        /// <summary>
        /// The getter uses the null-coalescing pattern. On the first read,
        /// _CurrencyExchangeRateRepository is null, so the right-hand side calls Container.Resolve,
        /// assigns the result and yields it, because an assignment expression evaluates to the
        /// assigned value. On the second read the field is non-null, and the same object comes back
        /// with only a null check.
        /// </summary>
        public ICurrencyExchangeRateRepository CurrencyExchangeRateRepository => _CurrencyExchangeRateRepository ?? (_CurrencyExchangeRateRepository = Container.Resolve<ICurrencyExchangeRateRepository>());
        /// <summary>
        /// If Container.Resolve throws, the assignment never runs and the field stays null. The
        /// exception reaches the caller, and the next read of this property tries to resolve again
        /// instead of returning a cached failure.
        /// </summary>
        public ICustomDictionaryValueRepository CustomDictionaryValueRepository => _CustomDictionaryValueRepository ?? (_CustomDictionaryValueRepository = Container.Resolve<ICustomDictionaryValueRepository>());
        /// <summary>
        /// Each repository has its own backing field. Caching CustomFieldRepository does not cache
        /// CustomFieldValueRepository; each one is resolved on its own first read.
        /// </summary>
        public ICustomFieldRepository CustomFieldRepository => _CustomFieldRepository ?? (_CustomFieldRepository = Container.Resolve<ICustomFieldRepository>());
        public ICustomFieldValueRepository CustomFieldValueRepository => _CustomFieldValueRepository ?? (_CustomFieldValueRepository = Container.Resolve<ICustomFieldValueRepository>());
        public IDayTypeRepository DayTypeRepository => _DayTypeRepository ?? (_DayTypeRepository = Container.Resolve<IDayTypeRepository>());
        /// <summary>
        /// Nothing here requires one repository to be read before another. For example, reading
        /// DepartmentRepository first and DayTypeRepository later resolves each on demand.
        /// </summary>
        public IDepartmentRepository DepartmentRepository => _DepartmentRepository ?? (_DepartmentRepository = Container.Resolve<IDepartmentRepository>());
        public IDiscountRepository DiscountRepository => _DiscountRepository ?? (_DiscountRepository = Container.Resolve<IDiscountRepository>());
        public IDocumentTypeRepository DocumentTypeRepository => _DocumentTypeRepository ?? (_DocumentTypeRepository = Container.Resolve<IDocumentTypeRepository>());
        public IEntityTypeRepository EntityTypeRepository => _EntityTypeRepository ?? (_EntityTypeRepository = Container.Resolve<IEntityTypeRepository>());
        public IEntranceCheckpointRepository EntranceCheckpointRepository => _EntranceCheckpointRepository ?? (_EntranceCheckpointRepository = Container.Resolve<IEntranceCheckpointRepository>());
        public IEntryGoalRepository EntryGoalRepository => _EntryGoalRepository ?? (_EntryGoalRepository = Container.Resolve<IEntryGoalRepository>());
        /// <summary>
        /// The null test runs on every read. Once the field holds an object, that object is
        /// returned on every later read for as long as the field keeps it.
        /// </summary>
        public IExposureRepository ExposureRepository => _ExposureRepository ?? (_ExposureRepository = Container.Resolve<IExposureRepository>());
        public IExternalDeviceRepository ExternalDeviceRepository => _ExternalDeviceRepository ?? (_ExternalDeviceRepository = Container.Resolve<IExternalDeviceRepository>());
        public IExternalDeviceInterfaceRepository ExternalDeviceInterfaceRepository => _ExternalDeviceInterfaceRepository ?? (_ExternalDeviceInterfaceRepository = Container.Resolve<IExternalDeviceInterfaceRepository>());
        /// <summary>
        /// The resolve call names the interface, not a concrete class. The container registration
        /// decides what object stands behind FiscalPrinterRepository, so swapping an implementation
        /// means changing the registration, not this getter.
        /// </summary>
        public IFiscalPrinterRepository FiscalPrinterRepository => _FiscalPrinterRepository ?? (_FiscalPrinterRepository = Container.Resolve<IFiscalPrinterRepository>());
        public IGeoCodeRepository GeoCodeRepository => _GeoCodeRepository ?? (_GeoCodeRepository = Container.Resolve<IGeoCodeRepository>());
        public IGuaranteeKindRepository GuaranteeKindRepository => _GuaranteeKindRepository ?? (_GuaranteeKindRepository = Container.Resolve<IGuaranteeKindRepository>());
        public IGuestClassRepository GuestClassRepository => _GuestClassRepository ?? (_GuestClassRepository = Container.Resolve<IGuestClassRepository>());
        public IInvoiceTypeRepository InvoiceTypeRepository => _InvoiceTypeRepository ?? (_InvoiceTypeRepository = Container.Resolve<IInvoiceTypeRepository>());
        public IInvoiceTypeTransactionCodeRepository InvoiceTypeTransactionCodeRepository => _InvoiceTypeTransactionCodeRepository ?? (_InvoiceTypeTransactionCodeRepository = Container.Resolve<IInvoiceTypeTransactionCodeRepository>());
        /// <summary>
        /// In this getter the field is assigned only when it is null, so a value already cached
        /// here is never overwritten by a later resolve.
        /// </summary>
        public ILanguageRepository LanguageRepository => _LanguageRepository ?? (_LanguageRepository = Container.Resolve<ILanguageRepository>());
        public ILoadSegmentRepository LoadSegmentRepository => _LoadSegmentRepository ?? (_LoadSegmentRepository = Container.Resolve<ILoadSegmentRepository>());
        public ILocationRepository LocationRepository => _LocationRepository ?? (_LocationRepository = Container.Resolve<ILocationRepository>());
        public IManualRateChangeReasonRepository ManualRateChangeReasonRepository => _ManualRateChangeReasonRepository ?? (_ManualRateChangeReasonRepository = Container.Resolve<IManualRateChangeReasonRepository>());
        public IMarketSegmentRepository MarketSegmentRepository => _MarketSegmentRepository ?? (_MarketSegmentRepository = Container.Resolve<IMarketSegmentRepository>());
        public IOpenCodeRepository OpenCodeRepository => _OpenCodeRepository ?? (_OpenCodeRepository = Container.Resolve<IOpenCodeRepository>());
        public IPackageRepository PackageRepository => _PackageRepository ?? (_PackageRepository = Container.Resolve<IPackageRepository>());
        public IPackageItemRepository PackageItemRepository => _PackageItemRepository ?? (_PackageItemRepository = Container.Resolve<IPackageItemRepository>());
        public IPointOfSaleRepository PointOfSaleRepository => _PointOfSaleRepository ?? (_PointOfSaleRepository = Container.Resolve<IPointOfSaleRepository>());
        public IPrintableFormRepository PrintableFormRepository => _PrintableFormRepository ?? (_PrintableFormRepository = Container.Resolve<IPrintableFormRepository>());
        /// <summary>
        /// Container.Resolve&lt;T&gt; is Unity's generic resolve call. Any constructor dependencies
        /// of the registered type are built by the container at this moment, on first access, not
        /// when the context object is created.
        /// </summary>
        public IPropertyRepository PropertyRepository => _PropertyRepository ?? (_PropertyRepository = Container.Resolve<IPropertyRepository>());
        /// <summary>
        /// Reading RateRepository does not resolve any of the Rate-prefixed repositories that
        /// follow. Code that uses several of them pays one resolve per property, each on its first
        /// read.
        /// </summary>
        public IRateRepository RateRepository => _RateRepository ?? (_RateRepository = Container.Resolve<IRateRepository>());
        public IRateApplicablePackageRepository RateApplicablePackageRepository => _RateApplicablePackageRepository ?? (_RateApplicablePackageRepository = Container.Resolve<IRateApplicablePackageRepository>());
        public IRateApplicableRoomTypeRepository RateApplicableRoomTypeRepository => _RateApplicableRoomTypeRepository ?? (_RateApplicableRoomTypeRepository = Container.Resolve<IRateApplicableRoomTypeRepository>());
        public IRateStayPeriodRepository RateStayPeriodRepository => _RateStayPeriodRepository ?? (_RateStayPeriodRepository = Container.Resolve<IRateStayPeriodRepository>());
        public IRateVariantRepository RateVariantRepository => _RateVariantRepository ?? (_RateVariantRepository = Container.Resolve<IRateVariantRepository>());
        public IRateVariantDayTypeRepository RateVariantDayTypeRepository => _RateVariantDayTypeRepository ?? (_RateVariantDayTypeRepository = Container.Resolve<IRateVariantDayTypeRepository>());
        public IRateVariantLoadSegmentRepository RateVariantLoadSegmentRepository => _RateVariantLoadSegmentRepository ?? (_RateVariantLoadSegmentRepository = Container.Resolve<IRateVariantLoadSegmentRepository>());
        /// <summary>
        /// The matrix cell, column and row repositories each have separate cached fields. A caller
        /// that works with all three causes three separate resolves, one per property.
        /// </summary>
        public IRateVariantMatrixCellRepository RateVariantMatrixCellRepository => _RateVariantMatrixCellRepository ?? (_RateVariantMatrixCellRepository = Container.Resolve<IRateVariantMatrixCellRepository>());
        public IRateVariantMatrixColumnRepository RateVariantMatrixColumnRepository => _RateVariantMatrixColumnRepository ?? (_RateVariantMatrixColumnRepository = Container.Resolve<IRateVariantMatrixColumnRepository>());
        public IRateVariantMatrixRowRepository RateVariantMatrixRowRepository => _RateVariantMatrixRowRepository ?? (_RateVariantMatrixRowRepository = Container.Resolve<IRateVariantMatrixRowRepository>());
        public IRateVariantMatrixRowPackageRepository RateVariantMatrixRowPackageRepository => _RateVariantMatrixRowPackageRepository ?? (_RateVariantMatrixRowPackageRepository = Container.Resolve<IRateVariantMatrixRowPackageRepository>());
        /// <summary>
        /// The interface type in Resolve must match the property type exactly. If a line like this
        /// named a different interface, the result would not be assignable to the field and the
        /// code would not compile.
        /// </summary>
        public IRateVariantPackageItemPriceRepository RateVariantPackageItemPriceRepository => _RateVariantPackageItemPriceRepository ?? (_RateVariantPackageItemPriceRepository = Container.Resolve<IRateVariantPackageItemPriceRepository>());
        public IRateVariantRateStayPeriodRepository RateVariantRateStayPeriodRepository => _RateVariantRateStayPeriodRepository ?? (_RateVariantRateStayPeriodRepository = Container.Resolve<IRateVariantRateStayPeriodRepository>());
        public IRateVariantSeasonCodeRepository RateVariantSeasonCodeRepository => _RateVariantSeasonCodeRepository ?? (_RateVariantSeasonCodeRepository = Container.Resolve<IRateVariantSeasonCodeRepository>());
        public IRepairTypeRepository RepairTypeRepository => _RepairTypeRepository ?? (_RepairTypeRepository = Container.Resolve<IRepairTypeRepository>());
        public IReportRepository ReportRepository => _ReportRepository ?? (_ReportRepository = Container.Resolve<IReportRepository>());
        public IRevenueTypeRepository RevenueTypeRepository => _RevenueTypeRepository ?? (_RevenueTypeRepository = Container.Resolve<IRevenueTypeRepository>());
        /// <summary>
        /// For RoomRepository, if nothing is registered for the interface, the failure shows up
        /// only when this property is first read, not when the context is set up.
        /// </summary>
        public IRoomRepository RoomRepository => _RoomRepository ?? (_RoomRepository = Container.Resolve<IRoomRepository>());
        public IRoomAccessAreaRepository RoomAccessAreaRepository => _RoomAccessAreaRepository ?? (_RoomAccessAreaRepository = Container.Resolve<IRoomAccessAreaRepository>());
        public IRoomTypeRepository RoomTypeRepository => _RoomTypeRepository ?? (_RoomTypeRepository = Container.Resolve<IRoomTypeRepository>());
        public IRoomTypeAccessAreaRepository RoomTypeAccessAreaRepository => _RoomTypeAccessAreaRepository ?? (_RoomTypeAccessAreaRepository = Container.Resolve<IRoomTypeAccessAreaRepository>());
        public IRoomTypeAvailableCleaningRepository RoomTypeAvailableCleaningRepository => _RoomTypeAvailableCleaningRepository ?? (_RoomTypeAvailableCleaningRepository = Container.Resolve<IRoomTypeAvailableCleaningRepository>());
        /// <summary>
        /// The generic argument fixes the static type, so callers receive
        /// IRoomTypeCategoryRepository without a cast. Any other members the concrete class has are
        /// not reachable through this property.
        /// </summary>
        public IRoomTypeCategoryRepository RoomTypeCategoryRepository => _RoomTypeCategoryRepository ?? (_RoomTypeCategoryRepository = Container.Resolve<IRoomTypeCategoryRepository>());
        public IRoomTypeClassRepository RoomTypeClassRepository => _RoomTypeClassRepository ?? (_RoomTypeClassRepository = Container.Resolve<IRoomTypeClassRepository>());
        public IRoomTypeCyclicCleaningRepository RoomTypeCyclicCleaningRepository => _RoomTypeCyclicCleaningRepository ?? (_RoomTypeCyclicCleaningRepository = Container.Resolve<IRoomTypeCyclicCleaningRepository>());
        /// <summary>
        /// Many reads of SeasonCodeRepository within one context object cost one container resolve
        /// in total: the first read resolves and stores, and every later read only checks the field
        /// for null.
        /// </summary>
        public ISeasonCodeRepository SeasonCodeRepository => _SeasonCodeRepository ?? (_SeasonCodeRepository = Container.Resolve<ISeasonCodeRepository>());
        public IServiceGroupRepository ServiceGroupRepository => _ServiceGroupRepository ?? (_ServiceGroupRepository = Container.Resolve<IServiceGroupRepository>());
        public IServiceItemRepository ServiceItemRepository => _ServiceItemRepository ?? (_ServiceItemRepository = Container.Resolve<IServiceItemRepository>());
        public IServiceItemPointOfSaleRepository ServiceItemPointOfSaleRepository => _ServiceItemPointOfSaleRepository ?? (_ServiceItemPointOfSaleRepository = Container.Resolve<IServiceItemPointOfSaleRepository>());
        public IServiceItemVariantRepository ServiceItemVariantRepository => _ServiceItemVariantRepository ?? (_ServiceItemVariantRepository = Container.Resolve<IServiceItemVariantRepository>());
        public IStandardFolioPocketRepository StandardFolioPocketRepository => _StandardFolioPocketRepository ?? (_StandardFolioPocketRepository = Container.Resolve<IStandardFolioPocketRepository>());
        /// <summary>
        /// The tag-related repositories each follow the same pattern. ITagRepository,
        /// ITagGroupRepository and ITagGroupEntityTypeRepository are resolved and cached
        /// independently.
        /// </summary>
        public ITagRepository TagRepository => _TagRepository ?? (_TagRepository = Container.Resolve<ITagRepository>());
        public ITagGroupRepository TagGroupRepository => _TagGroupRepository ?? (_TagGroupRepository = Container.Resolve<ITagGroupRepository>());
        public ITagGroupEntityTypeRepository TagGroupEntityTypeRepository => _TagGroupEntityTypeRepository ?? (_TagGroupEntityTypeRepository = Container.Resolve<ITagGroupEntityTypeRepository>());
        /// <summary>
        /// The three tax repositories are separate properties with separate fields. A caller that
        /// needs definitions and schemas triggers two resolves, not one.
        /// </summary>
        public ITaxDefinitionRepository TaxDefinitionRepository => _TaxDefinitionRepository ?? (_TaxDefinitionRepository = Container.Resolve<ITaxDefinitionRepository>());
        public ITaxSchemaRepository TaxSchemaRepository => _TaxSchemaRepository ?? (_TaxSchemaRepository = Container.Resolve<ITaxSchemaRepository>());
        public ITaxTransactionDefinitionRepository TaxTransactionDefinitionRepository => _TaxTransactionDefinitionRepository ?? (_TaxTransactionDefinitionRepository = Container.Resolve<ITaxTransactionDefinitionRepository>());
        public ITrackCodeRepository TrackCodeRepository => _TrackCodeRepository ?? (_TrackCodeRepository = Container.Resolve<ITrackCodeRepository>());
        /// <summary>
        /// The transaction-code repositories that follow are resolved one by one. Reading
        /// TransactionCodeRepository leaves the account-type, status and tax fields untouched until
        /// those properties are read.
        /// </summary>
        public ITransactionCodeRepository TransactionCodeRepository => _TransactionCodeRepository ?? (_TransactionCodeRepository = Container.Resolve<ITransactionCodeRepository>());
        public ITransactionCodeAccountTypeRepository TransactionCodeAccountTypeRepository => _TransactionCodeAccountTypeRepository ?? (_TransactionCodeAccountTypeRepository = Container.Resolve<ITransactionCodeAccountTypeRepository>());
        public ITransactionCodeGroupBookingStatusRepository TransactionCodeGroupBookingStatusRepository => _TransactionCodeGroupBookingStatusRepository ?? (_TransactionCodeGroupBookingStatusRepository = Container.Resolve<ITransactionCodeGroupBookingStatusRepository>());
        public ITransactionCodeReservationStatusRepository TransactionCodeReservationStatusRepository => _TransactionCodeReservationStatusRepository ?? (_TransactionCodeReservationStatusRepository = Container.Resolve<ITransactionCodeReservationStatusRepository>());
        /// <summary>
        /// Adding a repository to this region means following the same shape: a property of the
        /// interface type and a backing field of that type. The getter assigns and returns the
        /// field in one expression so that the first read and later reads hand back the same
        /// object.
        /// </summary>
        public ITransactionCodeTaxRepository TransactionCodeTaxRepository => _TransactionCodeTaxRepository ?? (_TransactionCodeTaxRepository = Container.Resolve<ITransactionCodeTaxRepository>());
        #endregion
    }
}
