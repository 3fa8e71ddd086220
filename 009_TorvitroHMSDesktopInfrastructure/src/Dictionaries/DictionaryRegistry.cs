/*
 * Holds the desktop client's shared reference data in one view model: service handles, one
 * DictionaryViewModel field per reference-data list, lists of enum values paired with strings, and
 * ICollectionView fields, most of them paired with a CollectionViewSource. The constructor stores
 * the injected services and builds a single ViewModelContext around them and the registry itself.
 * It then calls UpdateAllDictionaries, LoadPermissions and LoadKeyValueStorageCollection in that
 * order, and only afterwards subscribes to server notifications. After construction, changes
 * arrive through the Prism event aggregator on the UI thread. A dictionaries-changed event calls
 * UpdateDictionaries, and a room-status event hands the pushed rooms to the Room dictionary.
 */
using Unity;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Entities.Security;
using Quirco.Common.Events;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Events;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using Torvitro.HMS.Entities.Tasks;
using SharpWcf.Configuration;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation.Links;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries
{
    using Currency = Torvitro.HMS.Entities.Dictionaries.Currency;
    using PrintableForm = Torvitro.HMS.Entities.Dictionaries.PrintableForm;
    using User = Quirco.Common.Entities.Security.User;

    public partial class DictionaryRegistry : ViewModel, IDictionaryRegistry
    {
        #region Поля

        /// <summary>
        /// Kept for the registry's own use and also handed to the ViewModelContext. It must be
        /// assigned before the context is built, because the constructor reads this field, not the
        /// parameter, when creating the context.
        /// </summary>
        private readonly IClientSecurityContext _clientSecurityContext;
        /// <summary>
        /// The single ViewModelContext of this registry, created in the constructor with the
        /// registry itself as first argument. Whatever receives this context gets the registry
        /// along with the task manager, security context, event aggregator and the other injected
        /// services.
        /// </summary>
        private readonly ViewModelContext _context;

        /// <summary> Сервис для управления справочниками </summary>
        public readonly IDictionaryRegistryServiceAsync DictionaryRegistryService;
        /// <summary>
        /// Assigned only after the initial loads in the constructor, so code reached from
        /// UpdateAllDictionaries, LoadPermissions or LoadKeyValueStorageCollection during
        /// construction sees this field as null. The same aggregator has already been passed to
        /// _context by then.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary> Сервис для управления безопасностью </summary>
        private readonly ISecurityAdminServiceAsync _securityAdminService;
        /// <summary>
        /// Read back from this field, not from the parameter, when _context is built, so its
        /// assignment has to come first in the constructor.
        /// </summary>
        private readonly ITaskManager _taskManager;

        /// <summary>
        /// Backing field of KeyValueStorageCollection; it stays null until that property is first
        /// read.
        /// </summary>
        private ObservableCollectionEx<KeyValueStorage> _keyValueStorageCollection;
        private ObservableCollectionEx<PermissionViewModel> _permissions;
        /// <summary>
        /// This view has no CollectionViewSource field stored beside it, unlike the pairs that
        /// follow.
        /// </summary>
        private ICollectionView _userProperties;

        /// <summary>
        /// Each list below is kept as an ICollectionView next to a CollectionViewSource field,
        /// usually of matching name. CollectionViewSource is the WPF object that wraps a source
        /// collection and exposes such a view with sorting, grouping and filtering; the
        /// ICollectionView is what consumers enumerate and bind to.
        /// </summary>
        private ICollectionView _activeRoles;
        private CollectionViewSource _activeRolesViewSource;

        private ICollectionView _cleanerMen;
        private CollectionViewSource _cleanerMenViewSource;

        private ICollectionView _fiscalInterfaces;
        private CollectionViewSource _fiscalInterfacesViewSource;

        private ICollectionView _folioChangeUsers;
        private CollectionViewSource _folioChangeUsersViewSource;

        private ICollectionView _hourlyRates;
        private CollectionViewSource _hourlyRatesViewSource;

        private ICollectionView _nonHourlyRates;
        private CollectionViewSource _nonHourlyRatesViewSource;

        /// <summary>
        /// The CollectionViewSource for this view is declared after the currency pair rather than
        /// directly beside it, so look for both when changing this list.
        /// </summary>
        private ICollectionView _paymentTransactionCode;

        private ICollectionView _currencies;
        private CollectionViewSource _currenciesViewSource;

        private CollectionViewSource _paymentTransactionCodeViewSource;

        private ICollectionView _profileManagers;
        private CollectionViewSource _profileManagersViewSource;

        /// <summary>
        /// This view is paired with _bookingManagersViewSource; the two names differ, so search by
        /// both when changing this list.
        /// </summary>
        private ICollectionView _managers;
        private CollectionViewSource _bookingManagersViewSource;

        private ICollectionView _repairmen;
        private CollectionViewSource _repairmenViewSource;

        private ICollectionView _reservableRoomType;
        private CollectionViewSource _reservableRoomTypeViewSource;

        private ICollectionView _revenueTransactionCode;
        private CollectionViewSource _revenueTransactionCodeViewSource;

        private ICollectionView _rootLocation;
        private CollectionViewSource _rootLocationViewSource;

        private ICollectionView _rootReport;
        private CollectionViewSource _rootReportViewSource;

        private ICollectionView _serviceItemsAvailableOnReservationTimelines;
        private CollectionViewSource _serviceItemsAvailableOnReservationTimelinesViewSource;

        private ICollectionView _stayTransactionCode;
        private CollectionViewSource _stayTransactionCodeViewSource;

        private ICollectionView _creditCardTerminals;
        private CollectionViewSource _creditCardTerminalsViewSource;

        //Справочник "Холлы комнаты"
        private ICollectionView _roomHalls;
        private CollectionViewSource _roomHallsViewSource;

        #region перечислимые типы

        /// <summary>
        /// Each entry pairs a value with a string, a shape a combo box or grid column can bind to
        /// for display text. Most of these fields are List, but the rounding-mode and
        /// property-change-state fields are typed only as IEnumerable, so code using those two
        /// cannot index or add through the field type.
        /// </summary>
        private List<DictionaryEnumItem<AutoGroupTransactionsType, string>> _autoGroupTransactionsType;
        private List<DictionaryEnumItem<AutoTransferTargetType, string>> _autoTransferTarget;
        private List<DictionaryEnumItem<BalanceTransferTargetType, string>> _balanceTransferTargetType;
        private List<DictionaryEnumItem<GuestCheckoutPostingMode, string>> _checkoutPostingMode;
        private List<DictionaryEnumItem<CurrencyConvertionMode, string>> _currencyConvertionMode;
        private IEnumerable<DictionaryEnumItem<RoundingMode, string>> _currencyRoundingMode;
        private List<DictionaryEnumItem<CustomFieldPlacement, string>> _customFieldPlacement;
        private List<DictionaryEnumItem<CustomFieldType, string>> _customFieldType;
        private List<DictionaryEnumItem<DashboardIndicatorType, string>> _dashboardIndictorType;
        private List<DictionaryEnumItem<DiscountUnit, string>> _discountUnit;
        private IEnumerable<DictionaryEnumItem<EntityPropertyChangeState, string>> _entityPropertyChangeState;
        private List<DictionaryEnumItem<StandardFolioPocketPayer, string>> _folioPocketPayerType;
        /// <summary>
        /// Folio types are keyed by a plain int, not by an enum type like their neighbours.
        /// </summary>
        private List<DictionaryEnumItem<int, string>> _folioType;
        private List<DictionaryEnumItem<GuaranteeAmountUnit, string>> _guaranteeAmount;
        private List<DictionaryEnumItem<GuaranteeType, string>> _guaranteeType;
        private List<DictionaryEnumItem<GuestClassType, string>> _guestClassType;
        /// <summary>
        /// NLS codes use string keys, so both the key and the label of each item are strings.
        /// </summary>
        private List<DictionaryEnumItem<string, string>> _nlsCodes;
        private List<DictionaryEnumItem<PackageItemChargeType, string>> _packageItemChargeType;
        private List<DictionaryEnumItem<PaymentType, string>> _paymentType;
        private List<DictionaryEnumItem<PrintableFormDtoType, string>> _printableFormDtoType;
        private List<DictionaryEnumItem<PropertyAuditStatus, string>> _propertyAuditStatus;
        private List<DictionaryEnumItem<RoomState, string>> _roomState;
        private List<DictionaryEnumItem<ServiceItemApplicationType, string>> _serviceItemApplicationType;
        private List<DictionaryEnumItem<ServiceItemVariantPostingSchema, string>> _serviceItemVariantPostingSchema;
        private List<DictionaryEnumItem<TagGroupType, string>> _tagGroupType;
        private List<DictionaryEnumItem<TaxPostingType, string>> _taxPostingType;
        private List<DictionaryEnumItem<TransferDivisionMode, string>> _transferDivisionMode;
        private List<DictionaryEnumItem<VisaKind, string>> _visaKind;
        private List<DictionaryEnumItem<PrintableFormGenerationMode, string>> _printableFormGenerationMode;
        private List<DictionaryEnumItem<ConsumableMultiplier, string>> _consumableMultiplier;
        private List<DictionaryEnumItem<VisaMultiplicity, string>> _visaMultiplicity;
        private List<DictionaryEnumItem<ReservationGuestAutomaticSynchronizationMode, string>> _reservationGuestAutomaticSynchronizationMode;
        private List<DictionaryEnumItem<ExternalDeviceOperationState, string>> _extDeviceOperationState;
        private List<DictionaryEnumItem<ContractType,string>> _contractType;
        private List<DictionaryEnumItem<ExternalDeviceType, string>> _externalDeviceType;
        private List<DictionaryEnumItem<DateInterval, string>> _dateIntervals;
        private List<DictionaryEnumItem<FiscalizationQueueStatus, string>> _fiscalizationQueueStatus;
        private List<DictionaryEnumItem<RepairRequestPriority, string>> _repairRequestPriorities;
        private List<DictionaryEnumItem<TaskPriority, string>> _taskPriorities;
        private List<DictionaryEnumItem<GuaranteeDateOriginPoint, string>> _guaranteeOriginPoints;
        private List<DictionaryEnumItem<LoadSegmentType, string>> _loadSegmentTypes;
        private List<DictionaryEnumItem<MonthlyPostingMode, string>> _monthlyPostingMode;
        private List<DictionaryEnumItem<PaymentDistributionMode, string>> _distributionMode;
        private List<DictionaryEnumItem<RoomTypeStructure, string>> _roomTypeStructures;
        private List<DictionaryEnumItem<AgentType, string>> _agentType;
        private List<DictionaryEnumItem<PaymentKind, string>> _paymentKind;
        private List<DictionaryEnumItem<GoodKind, string>> _goodKind;

        #endregion перечислимые типы

        #region Справочник "Цены на услуги"

        /// <summary>
        /// Each dictionary field wraps an item view model type and the entity type it edits in
        /// DictionaryViewModel&lt;TViewModel, TEntity&gt;, and none has an initializer here. Inside
        /// this namespace the ViewModels. prefix resolves to Dictionaries.ViewModels before the
        /// outer Infrastructure.ViewModels, which is also imported, so the prefix picks the
        /// dictionary view models.
        /// </summary>
        private DictionaryViewModel<ViewModels.ServiceItemPriceViewModel, ServiceItemPrice> _pServiceItemPrice;

        #endregion Справочник "Цены на услуги"

        #region Справочник "Зоны cчетов"

        private DictionaryViewModel<ViewModels.AccessAreaViewModel, AccessArea> _pAccessArea;

        #endregion Справочник "Зоны cчетов"

        #region Справочник "Источник размещения"

        private DictionaryViewModel<ViewModels.BookingSourceViewModel, BookingSource> _pBookingSource;

        #endregion Справочник "Источник размещения"

        #region Справочник "Бизнес единицы"

        private DictionaryViewModel<ViewModels.BusinessUnitViewModel, BusinessUnit> _pBusinessUnit;

        #endregion Справочник "Бизнес единицы"

        #region Справочник "Причины аннуляции"

        private DictionaryViewModel<ViewModels.CancellationReasonViewModel, CancellationReason> _pCancellationReason;

        #endregion Справочник "Причины аннуляции"

        #region Справочник "Причины отказа от уборки"

        private DictionaryViewModel<ViewModels.CleaningRefusalTypeViewModel, CleaningRefusalType> _pCleaningRefusalType;

        #endregion Справочник "Причины отказа от уборки"

        #region Справочник "Типы уборки"

        private DictionaryViewModel<ViewModels.CleaningTypeViewModel, CleaningType> _pCleaningType;

        #endregion Справочник "Типы уборки"

        #region Справочник "Страны"

        private DictionaryViewModel<ViewModels.CountryViewModel, Country> _pCountry;

        #endregion Справочник "Страны"

        #region Справочник "Типы стран"

        private DictionaryViewModel<ViewModels.CountryTypeViewModel, CountryType> _pCountryType;

        #endregion Справочник "Типы стран"

        #region Справочник "Платежные терминалы"

        private DictionaryViewModel<ViewModels.CreditCardTerminalViewModel, CreditCardTerminal> _pCreditCardTerminal;

        #endregion Справочник "Платежные терминалы"

        #region Справочник "Типы кредитных карт"

        private DictionaryViewModel<ViewModels.CreditCardTypeViewModel, CreditCardType> _pCreditCardType;

        #endregion Справочник "Типы кредитных карт"

        #region Справочник "Кредитные лимиты"

        private DictionaryViewModel<ViewModels.CreditLimitViewModel, CreditLimit> _pCreditLimit;

        #endregion Справочник "Кредитные лимиты"

        #region Справочник "Валюты"

        /// <summary>
        /// Currency resolves through the alias declared inside the namespace to the
        /// Torvitro.HMS.Entities.Dictionaries type. That alias is found before any same-named type
        /// in the namespaces imported above.
        /// </summary>
        private DictionaryViewModel<ViewModels.CurrencyViewModel, Currency> _pCurrency;

        #endregion Справочник "Валюты"

        #region Справочник "Дополнительные поля"

        private DictionaryViewModel<ViewModels.CustomFieldViewModel, CustomField> _pCustomField;

        #endregion Справочник "Дополнительные поля"

        #region Справочник "Дни по сезонам"

        private DictionaryViewModel<ViewModels.DayTypeViewModel, DayType> _pDayType;

        #endregion Справочник "Дни по сезонам"

        #region Справочник "Отделы"

        private DictionaryViewModel<ViewModels.DepartmentViewModel, Department> _pDepartment;

        #endregion Справочник "Отделы"

        #region Справочник "Скидки"

        private DictionaryViewModel<ViewModels.DiscountViewModel, Discount> _pDiscount;

        #endregion Справочник "Скидки"

        #region Справочник "Типы документов"

        private DictionaryViewModel<ViewModels.DocumentTypeViewModel, DocumentType> _pDocumentType;

        #endregion Справочник "Типы документов"

        #region Справочник "Типы сущностей"

        private DictionaryViewModel<ViewModels.EntityTypeViewModel, EntityType> _pEntityType;

        #endregion Справочник "Типы сущностей"

        #region Справочник "Цели въезда"

        private DictionaryViewModel<ViewModels.EntryGoalViewModel, EntryGoal> _pEntryGoal;

        #endregion Справочник "Цели въезда"

        #region Справочник "Типы событий"

        private DictionaryViewModel<ViewModels.EventTypeViewModel, EventType> _pEventType;

        #endregion Справочник "Типы событий"

        #region Справочник "Экспозиции"

        private DictionaryViewModel<ViewModels.ExposureViewModel, Exposure> _pExposure;

        #endregion Справочник "Экспозиции"

        #region Справочник "Внешние устройства"

        private DictionaryViewModel<ViewModels.ExternalDeviceViewModel, ExternalDevice> _pExternalDevice;

        #endregion Справочник "Внешние устройства"

        #region Справочник "Интерфейсы внешних устройств"

        private DictionaryViewModel<ViewModels.ExternalDeviceInterfaceViewModel, ExternalDeviceInterface> _pExternalDeviceInterface;

        #endregion Справочник "Интерфейсы внешних устройств"

        #region Справочник "Фискальные принтеры"

        private DictionaryViewModel<ViewModels.FiscalPrinterViewModel, FiscalPrinter> _pFiscalPrinter;

        #endregion Справочник "Фискальные принтеры"

        #region Справочник "Географические точки"

        private DictionaryViewModel<ViewModels.GeoCodeViewModel, GeoCode> _pGeoCode;

        #endregion Справочник "Географические точки"

        #region Справочник "Виды гарантии"

        private DictionaryViewModel<ViewModels.GuaranteeKindViewModel, GuaranteeKind> _pGuaranteeKind;

        #endregion Справочник "Виды гарантии"

        #region Справочник "Классы гостя"

        private DictionaryViewModel<ViewModels.GuestClassViewModel, GuestClass> _pGuestClass;

        #endregion Справочник "Классы гостя"

        #region Справочник "Типы счетов"

        private DictionaryViewModel<ViewModels.InvoiceTypeViewModel, InvoiceType> _pInvoiceType;

        #endregion Справочник "Типы счетов"

        #region Справочник "Языки"

        private DictionaryViewModel<ViewModels.LanguageViewModel, Language> _pLanguage;

        #endregion Справочник "Языки"

        #region Справочник "Сегменты загрузки"

        private DictionaryViewModel<ViewModels.LoadSegmentViewModel, LoadSegment> _pLoadSegment;

        #endregion Справочник "Сегменты загрузки"

        #region Справочник "Производственные этажи"

        private DictionaryViewModel<ViewModels.LocationViewModel, Location> _pLocation;

        #endregion Справочник "Производственные этажи"

        #region Справочник "Причины манап. изменений стоим"

        private DictionaryViewModel<ViewModels.ManualRateChangeReasonViewModel, ManualRateChangeReason> _pManualRateChangeReason;

        #endregion Справочник "Причины манап. изменений стоим"

        #region Справочник "Сегменты рынка"

        private DictionaryViewModel<ViewModels.MarketSegmentViewModel, MarketSegment> _pMarketSegment;

        #endregion Справочник "Сегменты рынка"

        #region Справочник "Ставки (НДС)"

        private DictionaryViewModel<ViewModels.OpenCodeViewModel, OpenCode> _pOpenCode;

        #endregion Справочник "Ставки (НДС)"

        #region Справочник "Пакеты"

        private DictionaryViewModel<ViewModels.PackageViewModel, Package> _pPackage;

        #endregion Справочник "Пакеты"

        #region Справочник "Кассы"

        private DictionaryViewModel<ViewModels.PointOfSaleViewModel, PointOfSale> _pPointOfSale;

        #endregion Справочник "Кассы"

        #region Справочник "Печатные формы"

        /// <summary>
        /// PrintableForm likewise resolves through the namespace-level alias to the
        /// Torvitro.HMS.Entities.Dictionaries type, keeping the name unambiguous here.
        /// </summary>
        private DictionaryViewModel<ViewModels.PrintableFormViewModel, PrintableForm> _pPrintableForm;

        #endregion Справочник "Печатные формы"

        #region Справочник "Отели"

        private DictionaryViewModel<ViewModels.PropertyViewModel, Property> _pProperty;

        #endregion Справочник "Отели"

        #region Справочник "Тарифы"

        private DictionaryViewModel<ViewModels.RateViewModel, Rate> _pRate;

        #endregion Справочник "Тарифы"

        #region Справочник "Типы ремонтов"

        private DictionaryViewModel<ViewModels.RepairTypeViewModel, RepairType> _pRepairType;

        #endregion Справочник "Типы ремонтов"

        #region Справочник "Отчеты"

        private DictionaryViewModel<ViewModels.ReportViewModel, Report> _pReport;

        #endregion Справочник "Отчеты"

        #region Справочник "Типы дохода"

        private DictionaryViewModel<ViewModels.RevenueTypeViewModel, RevenueType> _pRevenueType;

        #endregion Справочник "Типы дохода"

        #region Справочник "Комнаты"

        private DictionaryViewModel<ViewModels.RoomViewModel, Room> _pRoom;

        #endregion Справочник "Комнаты"

        #region Справочник "Типы комнат"

        private DictionaryViewModel<ViewModels.RoomTypeViewModel, RoomType> _pRoomType;

        #endregion Справочник "Типы комнат"

        #region Справочник "Категории типов комнат"

        private DictionaryViewModel<ViewModels.RoomTypeCategoryViewModel, RoomTypeCategory> _pRoomTypeCategory;

        #endregion Справочник "Категории типов комнат"

        #region Справочник "Классы номеров"

        private DictionaryViewModel<ViewModels.RoomTypeClassViewModel, RoomTypeClass> _pRoomTypeClass;

        #endregion Справочник "Классы номеров"

        #region Справочник "Сезоны"

        private DictionaryViewModel<ViewModels.SeasonCodeViewModel, SeasonCode> _pSeasonCode;

        #endregion Справочник "Сезоны"

        #region Справочник "Базовые услуги"

        private DictionaryViewModel<ViewModels.ServiceGroupViewModel, ServiceGroup> _pServiceGroup;

        #endregion Справочник "Базовые услуги"

        #region Справочник "Услуги"

        private DictionaryViewModel<ViewModels.ServiceItemViewModel, ServiceItem> _pServiceItem;

        #endregion Справочник "Услуги"

        #region Справочник "Стандартные типы кошельков"

        private DictionaryViewModel<ViewModels.StandardFolioPocketViewModel, StandardFolioPocket> _pStandardFolioPocket;

        #endregion Справочник "Стандартные типы кошельков"

        #region Справочник "Типы тегов"

        private DictionaryViewModel<ViewModels.TagViewModel, Tag> _pTag;

        #endregion Справочник "Типы тегов"

        #region Справочник "Группу Теги"

        private DictionaryViewModel<ViewModels.TagGroupViewModel, TagGroup> _pTagGroup;

        #endregion Справочник "Группу Теги"

        #region Справочник "Правила Налогообложений"

        private DictionaryViewModel<ViewModels.TaxDefinitionViewModel, TaxDefinition> _pTaxDefinition;

        #endregion Справочник "Правила Налогообложений"

        #region Справочник "Схемы Налогообложений"

        private DictionaryViewModel<ViewModels.TaxSchemaViewModel, TaxSchema> _pTaxSchema;

        #endregion Справочник "Схемы Налогообложений"

        #region Справочник "Маркетинговые компании"

        private DictionaryViewModel<ViewModels.TrackCodeViewModel, TrackCode> _pTrackCode;

        #endregion Справочник "Маркетинговые компании"

        #region Справочник "Транз. коды"

        private DictionaryViewModel<ViewModels.TransactionCodeViewModel, TransactionCode> _pTransactionCode;

        #endregion Справочник "Транз. коды"

        #region Справочник "Групп. типов транзакций"

        private DictionaryViewModel<ViewModels.TransactionTypeViewModel, TransactionType> _pTransactionType;

        #endregion Справочник "Групп. типов транзакций"

        #region Справочник "Группы типов транзакций"

        private DictionaryViewModel<ViewModels.TransactionTypeGroupViewModel, TransactionTypeGroup> _pTransactionTypeGroup;

        #endregion Справочник "Группы типов транзакций"

        #region Справочник "Типы виз"

        private DictionaryViewModel<ViewModels.VisaTypeViewModel, VisaType> _pVisaType;

        #endregion Справочник "Типы виз"

        #region Справочник "Цели посещения"

        private DictionaryViewModel<ViewModels.VisitPurposeViewModel, VisitPurpose> _pVisitPurpose;

        #endregion Справочник "Цели посещения"

        #region Справочник "Лист ожидания"

        private DictionaryViewModel<ViewModels.WaitListViewModel, WaitList> _pWaitList;

        #endregion Справочник "Лист ожидания"

        #region Справочник "Рабочие станции"

        private DictionaryViewModel<ViewModels.WorkstationViewModel, Workstation> _pWorkstation;

        #endregion Справочник "Рабочие станции"

        #region Справочник "Расходные материалы"

        private DictionaryViewModel<ViewModels.ConsumableMaterialViewModel, ConsumableMaterial> _pConsumableMaterial;

        #endregion Справочник "Расходные материалы"

        #region Справочник "Склады"

        /// <summary>
        /// Written with the fully qualified entity type because Store is also the name of the
        /// Torvitro.HMS.Entities.Store namespace.
        /// </summary>
        private DictionaryViewModel<ViewModels.StoreViewModel, Torvitro.HMS.Entities.Store.Store> _pStore;

        #endregion Справочник "Склады"

        #region Справочник "Типы задач"

        private DictionaryViewModel<ViewModels.TaskTypeViewModel, TaskType> _pTaskType;

        #endregion Справочник "Типы задач"

        #region Справочник "Роли"

        private DictionaryViewModel<ViewModels.RoleViewModel, Role> _pRole;

        #endregion Справочник "Роли"

        #region Справочник "Пользователи"

        /// <summary>
        /// User is the alias for Quirco.Common.Entities.Security.User, so this dictionary holds the
        /// security-layer user entity rather than a Torvitro entity type.
        /// </summary>
        private DictionaryViewModel<ViewModels.UserViewModel, User> _pUser;

        #endregion Справочник "Пользователи"

        #endregion Поля

        /// <summary>
        /// Runs the parameterless constructor first through : this(), then stores services, builds
        /// the context, loads data and finally subscribes. _taskManager and _clientSecurityContext
        /// are read back from fields when _context is built, so they are assigned before it.
        /// Because the subscriptions come last, an event published while the initial loads run
        /// reaches none of the handlers registered here. Several parameters, such as
        /// notificationService and container, are used only during construction and are not
        /// assigned to any field by this constructor.
        /// </summary>
        public DictionaryRegistry(ITaskManager taskManager,     //Обработка операций на клиенте
            IDictionaryRegistryServiceAsync dictionaryRegistryService,
            IInfrastructureServiceAsync infrastructureService,
            ISecurityAdminServiceAsync securityAdminService,    //Управление безопасностью
            IEventAggregator eventAggregator,
            INotificationServiceAsync notificationService,
            IClientSecurityContext clientSecurityContext,
            NotificationsManager notificationManager,
            IModalDialogService modalDialogService,
            IHyperlinkManager hyperlinkManager,
            ClientsConfiguration clientsConfiguration,
            IFileStorageServiceAsync fileStorageService,
            IUnityContainer container,
            GuestRegistrationResponsiblePersonSource responsiblePersonSource
            ) : this()
        {
            _taskManager = taskManager;
            DictionaryRegistryService = dictionaryRegistryService;
            InfrastructureService = infrastructureService;
            _securityAdminService = securityAdminService;
            _clientSecurityContext = clientSecurityContext;
            // The registry passes itself in while it is still being constructed. The context
            // therefore exists before the three load calls that follow, and those calls can
            // already use it.
            _context = new ViewModelContext(this, _taskManager, _clientSecurityContext, eventAggregator, null, notificationManager, modalDialogService, hyperlinkManager, clientsConfiguration, fileStorageService, container, infrastructureService, responsiblePersonSource);
            // The initial fill of the dictionaries, followed by permissions and key-value storage,
            // all before any event subscription below.
            UpdateAllDictionaries();
            LoadPermissions();
            LoadKeyValueStorageCollection();
            // The server-side subscription is keyed by the full type name string of
            // DictionaryEntityChangedEvent, so renaming the type or moving it to another namespace
            // changes the string that is sent.
            notificationService.Subscribe(typeof(DictionaryEntityChangedEvent).FullName);
            _eventAggregator = eventAggregator;
            // ThreadOption.UIThread makes Prism invoke UpdateDictionaries on the UI thread. The
            // handler can then change collections bound to views without dispatching the work
            // itself.
            _eventAggregator.GetEvent<DictionariesChangedOnServer>().Subscribe(UpdateDictionaries, ThreadOption.UIThread);
            // Room status pushes come wrapped in ServerEvent<RoomStatusChangedEvent>, and Prism
            // also delivers them to RoomStatusChanged on the UI thread.
            _eventAggregator.GetEvent<ServerEvent<RoomStatusChangedEvent>>().Subscribe(RoomStatusChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Handles room status pushes by handing the event's room list to the Room dictionary's
        /// SetItems with init set to true.
        /// </summary>
        private void RoomStatusChanged(RoomStatusChangedEvent obj)
        {
            // Both checks are needed. An event without a room list is ignored, and so is an event
            // arriving while the Room property is still null. In either case nothing is changed,
            // and the event is dropped rather than kept for later.
            if (obj.Rooms != null && Room != null)
                Room.SetItems(obj.Rooms, init: true);
        }

        #region IDictionaryRegistry Members

        /// <summary> Сервис для работы с общими данными </summary>
        public IInfrastructureServiceAsync InfrastructureService { get; }

        #endregion IDictionaryRegistry Members

        /// <summary>
        /// Lazily created: the first read stores a new empty collection in the backing field, and
        /// every later read returns that same instance. Callers and bindings therefore never
        /// receive null, even before anything has been added.
        /// </summary>
        public ObservableCollectionEx<KeyValueStorage> KeyValueStorageCollection => _keyValueStorageCollection ?? (_keyValueStorageCollection = new ObservableCollectionEx<KeyValueStorage>());
    }
}
