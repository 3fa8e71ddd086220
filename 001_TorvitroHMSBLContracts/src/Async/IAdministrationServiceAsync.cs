using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Rates;
using Quirco.Common.Infrastructure.Confirmations;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.BL.Contracts.Invoice;

namespace Torvitro.HMS.BL.Contracts.Async
{
    /// <summary>
    /// Административен контракт.
    /// </summary>
    [ServiceContract]
    public interface IAdministrationServiceAsync : IAdministrationService
    {
        /// <summary>
        /// Достъп области.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="AccessArea"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllAccessAreas", ReplyAction = "http://services.example/IAdministrationService/GetAllAccessAreasResponse")]
        Task<List<AccessArea>> GetAllAccessAreasAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от достъп области.
        /// </summary>
        /// <returns>Масив от <see cref="AccessArea"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllAccessAreas", ReplyAction = "http://services.example/IAdministrationService/RefreshAllAccessAreasResponse")]
        Task<List<AccessArea>> RefreshAllAccessAreasAsync();

        /// <summary>
        /// Метод за запис на масив от достъп области.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="AccessArea"/>.</param>
        /// <returns>Масив от <see cref="AccessArea"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveAccessAreas", ReplyAction = "http://services.example/IAdministrationService/SaveAccessAreasResponse")]
        Task<List<AccessArea>> SaveAccessAreasAsync(IEnumerable<AccessArea> entities);

        /// <summary>
        /// Източници на резервации.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="BookingSource"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllBookingSources", ReplyAction = "http://services.example/IAdministrationService/GetAllBookingSourcesResponse")]
        Task<List<BookingSource>> GetAllBookingSourcesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от източници на резервации.
        /// </summary>
        /// <returns>Масив от <see cref="BookingSource"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllBookingSources", ReplyAction = "http://services.example/IAdministrationService/RefreshAllBookingSourcesResponse")]
        Task<List<BookingSource>> RefreshAllBookingSourcesAsync();

        /// <summary>
        /// Метод за запис на масив от източници на резервации.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="BookingSource"/>.</param>
        /// <returns>Масив от <see cref="BookingSource"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveBookingSources", ReplyAction = "http://services.example/IAdministrationService/SaveBookingSourcesResponse")]
        Task<List<BookingSource>> SaveBookingSourcesAsync(IEnumerable<BookingSource> entities);

        /// <summary>
        /// Бизнес едници.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="BusinessUnit"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllBusinessUnits", ReplyAction = "http://services.example/IAdministrationService/GetAllBusinessUnitsResponse")]
        Task<List<BusinessUnit>> GetAllBusinessUnitsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от бизнес едници.
        /// </summary>
        /// <returns>Масив от <see cref="BusinessUnit"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllBusinessUnits", ReplyAction = "http://services.example/IAdministrationService/RefreshAllBusinessUnitsResponse")]
        Task<List<BusinessUnit>> RefreshAllBusinessUnitsAsync();

        /// <summary>
        /// Метод за запис на масив от бизнес едници.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="BusinessUnit"/>.</param>
        /// <returns>Масив от <see cref="BusinessUnit"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveBusinessUnits", ReplyAction = "http://services.example/IAdministrationService/SaveBusinessUnitsResponse")]
        Task<List<BusinessUnit>> SaveBusinessUnitsAsync(IEnumerable<BusinessUnit> entities);

        /// <summary>
        /// Причини за отказ на резервация.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CancellationReason"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCancellationReasons", ReplyAction = "http://services.example/IAdministrationService/GetAllCancellationReasonsResponse")]
        Task<List<CancellationReason>> GetAllCancellationReasonsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от причини за отказ на резервация.
        /// </summary>
        /// <returns>Масив от <see cref="CancellationReason"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCancellationReasons", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCancellationReasonsResponse")]
        Task<List<CancellationReason>> RefreshAllCancellationReasonsAsync();

        /// <summary>
        /// Метод за запис на масив от причини за отказ на резервация.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CancellationReason"/>.</param>
        /// <returns>Масив от <see cref="CancellationReason"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCancellationReasons", ReplyAction = "http://services.example/IAdministrationService/SaveCancellationReasonsResponse")]
        Task<List<CancellationReason>> SaveCancellationReasonsAsync(IEnumerable<CancellationReason> entities);

        /// <summary>
        /// Причини за отказ на почистване.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CleaningRefusalType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCleaningRefusalTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCleaningRefusalTypesResponse")]
        Task<List<CleaningRefusalType>> GetAllCleaningRefusalTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от причини за отказ на почистване.
        /// </summary>
        /// <returns>Масив от <see cref="CleaningRefusalType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCleaningRefusalTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCleaningRefusalTypesResponse")]
        Task<List<CleaningRefusalType>> RefreshAllCleaningRefusalTypesAsync();

        /// <summary>
        /// Метод за запис на масив от причини за отказ на почистване.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CleaningRefusalType"/>.</param>
        /// <returns>Масив от <see cref="CleaningRefusalType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCleaningRefusalTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCleaningRefusalTypesResponse")]
        Task<List<CleaningRefusalType>> SaveCleaningRefusalTypesAsync(IEnumerable<CleaningRefusalType> entities);

        /// <summary>
        /// Видове почистване.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CleaningType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCleaningTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCleaningTypesResponse")]
        Task<List<CleaningType>> GetAllCleaningTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове почистване.
        /// </summary>
        /// <returns>Масив от <see cref="CleaningType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCleaningTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCleaningTypesResponse")]
        Task<List<CleaningType>> RefreshAllCleaningTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове почистване.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CleaningType"/>.</param>
        /// <returns>Масив от <see cref="CleaningType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCleaningTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCleaningTypesResponse")]
        Task<List<CleaningType>> SaveCleaningTypesAsync(IEnumerable<CleaningType> entities);

        /// <summary>
        /// Държави.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Country"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCountries", ReplyAction = "http://services.example/IAdministrationService/GetAllCountriesResponse")]
        Task<List<Country>> GetAllCountriesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от държави.
        /// </summary>
        /// <returns>Масив от <see cref="Country"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCountries", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCountriesResponse")]
        Task<List<Country>> RefreshAllCountriesAsync();

        /// <summary>
        /// Метод за запис на масив от държави.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Country"/>.</param>
        /// <returns>Масив от <see cref="Country"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCountries", ReplyAction = "http://services.example/IAdministrationService/SaveCountriesResponse")]
        Task<List<Country>> SaveCountriesAsync(IEnumerable<Country> entities);

        /// <summary>
        /// Видове държави.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CountryType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCountryTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCountryTypesResponse")]
        Task<List<CountryType>> GetAllCountryTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове държави.
        /// </summary>
        /// <returns>Масив от <see cref="CountryType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCountryTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCountryTypesResponse")]
        Task<List<CountryType>> RefreshAllCountryTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове държави.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CountryType"/>.</param>
        /// <returns>Масив от <see cref="CountryType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCountryTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCountryTypesResponse")]
        Task<List<CountryType>> SaveCountryTypesAsync(IEnumerable<CountryType> entities);

        /// <summary>
        /// Кредитни карти терминали.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CreditCardTerminal"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCreditCardTerminals", ReplyAction = "http://services.example/IAdministrationService/GetAllCreditCardTerminalsResponse")]
        Task<List<CreditCardTerminal>> GetAllCreditCardTerminalsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от кредитни карти терминали.
        /// </summary>
        /// <returns>Масив от <see cref="CreditCardTerminal"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCreditCardTerminals", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCreditCardTerminalsResponse")]
        Task<List<CreditCardTerminal>> RefreshAllCreditCardTerminalsAsync();

        /// <summary>
        /// Метод за запис на масив от кредитни карти терминали.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CreditCardTerminal"/>.</param>
        /// <returns>Масив от <see cref="CreditCardTerminal"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCreditCardTerminals", ReplyAction = "http://services.example/IAdministrationService/SaveCreditCardTerminalsResponse")]
        Task<List<CreditCardTerminal>> SaveCreditCardTerminalsAsync(IEnumerable<CreditCardTerminal> entities);

        /// <summary>
        /// Кредитни карти.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CreditCardType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCreditCardTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCreditCardTypesResponse")]
        Task<List<CreditCardType>> GetAllCreditCardTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от кредитни карти.
        /// </summary>
        /// <returns>Масив от <see cref="CreditCardType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCreditCardTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCreditCardTypesResponse")]
        Task<List<CreditCardType>> RefreshAllCreditCardTypesAsync();

        /// <summary>
        /// Метод за запис на масив от кредитни карти.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CreditCardType"/>.</param>
        /// <returns>Масив от <see cref="CreditCardType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCreditCardTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCreditCardTypesResponse")]
        Task<List<CreditCardType>> SaveCreditCardTypesAsync(IEnumerable<CreditCardType> entities);

        /// <summary>
        /// Кредитни лимити.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CreditLimit"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCreditLimits", ReplyAction = "http://services.example/IAdministrationService/GetAllCreditLimitsResponse")]
        Task<List<CreditLimit>> GetAllCreditLimitsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от кредитни лимити.
        /// </summary>
        /// <returns>Масив от <see cref="CreditLimit"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCreditLimits", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCreditLimitsResponse")]
        Task<List<CreditLimit>> RefreshAllCreditLimitsAsync();

        /// <summary>
        /// Метод за запис на масив от кредитни лимити.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CreditLimit"/>.</param>
        /// <returns>Масив от <see cref="CreditLimit"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCreditLimits", ReplyAction = "http://services.example/IAdministrationService/SaveCreditLimitsResponse")]
        Task<List<CreditLimit>> SaveCreditLimitsAsync(IEnumerable<CreditLimit> entities);

        /// <summary>
        /// Валути.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Currency"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCurrencies", ReplyAction = "http://services.example/IAdministrationService/GetAllCurrenciesResponse")]
        Task<List<Currency>> GetAllCurrenciesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от валути.
        /// </summary>
        /// <returns>Масив от <see cref="Currency"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCurrencies", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCurrenciesResponse")]
        Task<List<Currency>> RefreshAllCurrenciesAsync();

        /// <summary>
        /// Метод за запис на масив от валути.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Currency"/>.</param>
        /// <returns>Масив от <see cref="Currency"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCurrencies", ReplyAction = "http://services.example/IAdministrationService/SaveCurrenciesResponse")]
        Task<List<Currency>> SaveCurrenciesAsync(IEnumerable<Currency> entities);

        /// <summary>
        /// Дефинирани полета.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CustomField"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCustomFields", ReplyAction = "http://services.example/IAdministrationService/GetAllCustomFieldsResponse")]
        Task<List<CustomField>> GetAllCustomFieldsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив дефинирани полета.
        /// </summary>
        /// <returns>Масив от <see cref="CustomField"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCustomFields", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCustomFieldsResponse")]
        Task<List<CustomField>> RefreshAllCustomFieldsAsync();

        /// <summary>
        /// Метод за запис на масив от дефинирани полета.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CustomField"/>.</param>
        /// <returns>Масив от <see cref="CustomField"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCustomFields", ReplyAction = "http://services.example/IAdministrationService/SaveCustomFieldsResponse")]
        Task<List<CustomField>> SaveCustomFieldsAsync(IEnumerable<CustomField> entities);

        /// <summary>
        /// Типове дни.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="DayType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDayTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllDayTypesResponse")]
        Task<List<DayType>> GetAllDayTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от типове дни.
        /// </summary>
        /// <returns>Масив от <see cref="DayType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDayTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDayTypesResponse")]
        Task<List<DayType>> RefreshAllDayTypesAsync();

        /// <summary>
        /// Метод за запис на масив от типове дни.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="DayType"/>.</param>
        /// <returns>Масив от <see cref="DayType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDayTypes", ReplyAction = "http://services.example/IAdministrationService/SaveDayTypesResponse")]
        Task<List<DayType>> SaveDayTypesAsync(IEnumerable<DayType> entities);

        /// <summary>
        /// Отдели.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Department"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDepartments", ReplyAction = "http://services.example/IAdministrationService/GetAllDepartmentsResponse")]
        Task<List<Department>> GetAllDepartmentsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от отдели.
        /// </summary>
        /// <returns>Масив от <see cref="Department"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDepartments", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDepartmentsResponse")]
        Task<List<Department>> RefreshAllDepartmentsAsync();

        /// <summary>
        /// Метод за запис на масив от отдели.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Department"/>.</param>
        /// <returns>Масив от <see cref="Department"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDepartments", ReplyAction = "http://services.example/IAdministrationService/SaveDepartmentsResponse")]
        Task<List<Department>> SaveDepartmentsAsync(IEnumerable<Department> entities);

        /// <summary>
        /// Отстъпки.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Discount"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDiscounts", ReplyAction = "http://services.example/IAdministrationService/GetAllDiscountsResponse")]
        Task<List<Discount>> GetAllDiscountsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от отстъпки.
        /// </summary>
        /// <returns>Масив от <see cref="Discount"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDiscounts", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDiscountsResponse")]
        Task<List<Discount>> RefreshAllDiscountsAsync();

        /// <summary>
        /// Метод за запис на масив от отстъпки.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Discount"/>.</param>
        /// <returns>Масив от <see cref="Discount"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDiscounts", ReplyAction = "http://services.example/IAdministrationService/SaveDiscountsResponse")]
        Task<List<Discount>> SaveDiscountsAsync(IEnumerable<Discount> entities);

        /// <summary>
        /// Видове документи за самоличност.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="DocumentType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDocumentTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllDocumentTypesResponse")]
        Task<List<DocumentType>> GetAllDocumentTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове документи за самоличност.
        /// </summary>
        /// <returns>Масив от <see cref="DocumentType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDocumentTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDocumentTypesResponse")]
        Task<List<DocumentType>> RefreshAllDocumentTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове документи за самоличност.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="DocumentType"/>.</param>
        /// <returns>Масив от <see cref="DocumentType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDocumentTypes", ReplyAction = "http://services.example/IAdministrationService/SaveDocumentTypesResponse")]
        Task<List<DocumentType>> SaveDocumentTypesAsync(IEnumerable<DocumentType> entities);

        /// <summary>
        /// Видове персони.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="EntityType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllEntityTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllEntityTypesResponse")]
        Task<List<EntityType>> GetAllEntityTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове персони.
        /// </summary>
        /// <returns>Масив от <see cref="EntityType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllEntityTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllEntityTypesResponse")]
        Task<List<EntityType>> RefreshAllEntityTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове персони.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="EntityType"/>.</param>
        /// <returns>Масив от <see cref="EntityType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveEntityTypes", ReplyAction = "http://services.example/IAdministrationService/SaveEntityTypesResponse")]
        Task<List<EntityType>> SaveEntityTypesAsync(IEnumerable<EntityType> entities);

        /// <summary>
        /// Цели за влизане.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="EntryGoal"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllEntryGoals", ReplyAction = "http://services.example/IAdministrationService/GetAllEntryGoalsResponse")]
        Task<List<EntryGoal>> GetAllEntryGoalsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от цели за влизане.
        /// </summary>
        /// <returns>Масив от <see cref="EntryGoal"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllEntryGoals", ReplyAction = "http://services.example/IAdministrationService/RefreshAllEntryGoalsResponse")]
        Task<List<EntryGoal>> RefreshAllEntryGoalsAsync();

        /// <summary>
        /// Метод за запис на масив от цели за влизане.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="EntryGoal"/>.</param>
        /// <returns>Масив от <see cref="EntryGoal"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveEntryGoals", ReplyAction = "http://services.example/IAdministrationService/SaveEntryGoalsResponse")]
        Task<List<EntryGoal>> SaveEntryGoalsAsync(IEnumerable<EntryGoal> entities);

        /// <summary>
        /// Събития.
        /// </summary>
        /// <returns>Масив от <see cref="EventType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllEventTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllEventTypesResponse")]
        Task<List<EventType>> GetAllEventTypesAsync();

        /// <summary>
        /// Зареждане на масив от събития.
        /// </summary>
        /// <returns>Масив от <see cref="EventType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllEventTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllEventTypesResponse")]
        Task<List<EventType>> RefreshAllEventTypesAsync();

        /// <summary>
        /// Метод за запис на масив от събития.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="EventType"/>.</param>
        /// <returns>Масив от <see cref="EventType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveEventTypes", ReplyAction = "http://services.example/IAdministrationService/SaveEventTypesResponse")]
        Task<List<EventType>> SaveEventTypesAsync(IEnumerable<EventType> entities);

        /// <summary>
        /// Експозиции.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Exposure"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllExposures", ReplyAction = "http://services.example/IAdministrationService/GetAllExposuresResponse")]
        Task<List<Exposure>> GetAllExposuresAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от експозиции.
        /// </summary>
        /// <returns>Масив от <see cref="Exposure"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllExposures", ReplyAction = "http://services.example/IAdministrationService/RefreshAllExposuresResponse")]
        Task<List<Exposure>> RefreshAllExposuresAsync();

        /// <summary>
        /// Метод за запис на масив от експозиции.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Exposure"/>.</param>
        /// <returns>Масив от <see cref="Exposure"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveExposures", ReplyAction = "http://services.example/IAdministrationService/SaveExposuresResponse")]
        Task<List<Exposure>> SaveExposuresAsync(IEnumerable<Exposure> entities);

        /// <summary>
        /// Втонни устройства.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="ExternalDevice"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllExternalDevices", ReplyAction = "http://services.example/IAdministrationService/GetAllExternalDevicesResponse")]
        Task<List<ExternalDevice>> GetAllExternalDevicesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от втонни устройства.
        /// </summary>
        /// <returns>Масив от <see cref="ExternalDevice"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllExternalDevices", ReplyAction = "http://services.example/IAdministrationService/RefreshAllExternalDevicesResponse")]
        Task<List<ExternalDevice>> RefreshAllExternalDevicesAsync();

        /// <summary>
        /// Метод за запис на масив от втонни устройства.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="ExternalDevice"/>.</param>
        /// <returns>Масив от <see cref="ExternalDevice"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveExternalDevices", ReplyAction = "http://services.example/IAdministrationService/SaveExternalDevicesResponse")]
        Task<List<ExternalDevice>> SaveExternalDevicesAsync(IEnumerable<ExternalDevice> entities);

        /// <summary>
        /// Интерфейси на втонни устройства.
        /// </summary>
        /// <returns>Масив от <see cref="ExternalDeviceInterface"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllExternalDeviceInterfaces", ReplyAction = "http://services.example/IAdministrationService/GetAllExternalDeviceInterfacesResponse")]
        Task<List<ExternalDeviceInterface>> GetAllExternalDeviceInterfacesAsync();

        /// <summary>
        /// Зареждане на масив от интерфейси на втонни устройства.
        /// </summary>
        /// <returns>Масив от <see cref="ExternalDeviceInterface"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllExternalDeviceInterfaces", ReplyAction = "http://services.example/IAdministrationService/RefreshAllExternalDeviceInterfacesResponse")]
        Task<List<ExternalDeviceInterface>> RefreshAllExternalDeviceInterfacesAsync();

        /// <summary>
        /// Метод за запис на масив от интерфейси на втонни устройства.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="ExternalDeviceInterface"/>.</param>
        /// <returns>Масив от <see cref="ExternalDeviceInterface"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveExternalDeviceInterfaces", ReplyAction = "http://services.example/IAdministrationService/SaveExternalDeviceInterfacesResponse")]
        Task<List<ExternalDeviceInterface>> SaveExternalDeviceInterfacesAsync(IEnumerable<ExternalDeviceInterface> entities);

        /// <summary>
        /// Фискални принтери.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="FiscalPrinter"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllFiscalPrinters", ReplyAction = "http://services.example/IAdministrationService/GetAllFiscalPrintersResponse")]
        Task<List<FiscalPrinter>> GetAllFiscalPrintersAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от фискални принтери.
        /// </summary>
        /// <returns>Масив от <see cref="FiscalPrinter"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllFiscalPrinters", ReplyAction = "http://services.example/IAdministrationService/RefreshAllFiscalPrintersResponse")]
        Task<List<FiscalPrinter>> RefreshAllFiscalPrintersAsync();

        /// <summary>
        /// Метод за запис на масив от фискални принтери.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="FiscalPrinter"/>.</param>
        /// <returns>Масив от <see cref="FiscalPrinter"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveFiscalPrinters", ReplyAction = "http://services.example/IAdministrationService/SaveFiscalPrintersResponse")]
        Task<List<FiscalPrinter>> SaveFiscalPrintersAsync(IEnumerable<FiscalPrinter> entities);

        /// <summary>
        /// Геокодове.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="GeoCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllGeoCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllGeoCodesResponse")]
        Task<List<GeoCode>> GetAllGeoCodesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от геокодове.
        /// </summary>
        /// <returns>Масив от <see cref="GeoCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllGeoCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllGeoCodesResponse")]
        Task<List<GeoCode>> RefreshAllGeoCodesAsync();

        /// <summary>
        /// Метод за запис на масив от геокодове.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="GeoCode"/>.</param>
        /// <returns>Масив от <see cref="GeoCode"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveGeoCodes", ReplyAction = "http://services.example/IAdministrationService/SaveGeoCodesResponse")]
        Task<List<GeoCode>> SaveGeoCodesAsync(IEnumerable<GeoCode> entities);

        /// <summary>
        /// Видове гаранция.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="GuaranteeKind"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllGuaranteeKinds", ReplyAction = "http://services.example/IAdministrationService/GetAllGuaranteeKindsResponse")]
        Task<List<GuaranteeKind>> GetAllGuaranteeKindsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове гаранция.
        /// </summary>
        /// <returns>Масив от <see cref="GuaranteeKind"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllGuaranteeKinds", ReplyAction = "http://services.example/IAdministrationService/RefreshAllGuaranteeKindsResponse")]
        Task<List<GuaranteeKind>> RefreshAllGuaranteeKindsAsync();

        /// <summary>
        /// Метод за запис на масив от видове гаранция.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="GuaranteeKind"/>.</param>
        /// <returns>Масив от <see cref="GuaranteeKind"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveGuaranteeKinds", ReplyAction = "http://services.example/IAdministrationService/SaveGuaranteeKindsResponse")]
        Task<List<GuaranteeKind>> SaveGuaranteeKindsAsync(IEnumerable<GuaranteeKind> entities);

        /// <summary>
        /// Класове гости.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="GuestClass"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllGuestClasses", ReplyAction = "http://services.example/IAdministrationService/GetAllGuestClassesResponse")]
        Task<List<GuestClass>> GetAllGuestClassesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от класове гости.
        /// </summary>
        /// <returns>Масив от <see cref="GuestClass"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllGuestClasses", ReplyAction = "http://services.example/IAdministrationService/RefreshAllGuestClassesResponse")]
        Task<List<GuestClass>> RefreshAllGuestClassesAsync();

        /// <summary>
        /// Метод за запис на масив от класове гости.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="GuestClass"/>.</param>
        /// <returns>Масив от <see cref="GuestClass"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveGuestClasses", ReplyAction = "http://services.example/IAdministrationService/SaveGuestClassesResponse")]
        Task<List<GuestClass>> SaveGuestClassesAsync(IEnumerable<GuestClass> entities);

        /// <summary>
        /// Видове фактури
        /// </summary>
        /// <returns>Масив от <see cref="InvoiceType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllInvoiceTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllInvoiceTypesResponse")]
        Task<List<InvoiceType>> GetAllInvoiceTypesAsync();

        /// <summary>
        /// Зареждане на масив от видове фактури
        /// </summary>
        /// <returns>Масив от <see cref="InvoiceType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllInvoiceTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllInvoiceTypesResponse")]
        Task<List<InvoiceType>> RefreshAllInvoiceTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове фактури
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="InvoiceType"/>.</param>
        /// <returns>Масив от <see cref="InvoiceType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveInvoiceTypes", ReplyAction = "http://services.example/IAdministrationService/SaveInvoiceTypesResponse")]
        Task<List<InvoiceType>> SaveInvoiceTypesAsync(IEnumerable<InvoiceType> entities);

        /// <summary>
        /// Езици.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Language"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllLanguages", ReplyAction = "http://services.example/IAdministrationService/GetAllLanguagesResponse")]
        Task<List<Language>> GetAllLanguagesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от езици.
        /// </summary>
        /// <returns>Масив от <see cref="Language"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllLanguages", ReplyAction = "http://services.example/IAdministrationService/RefreshAllLanguagesResponse")]
        Task<List<Language>> RefreshAllLanguagesAsync();

        /// <summary>
        /// Метод за запис на масив от езици.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Language"/>.</param>
        /// <returns>Масив от <see cref="Language"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveLanguages", ReplyAction = "http://services.example/IAdministrationService/SaveLanguagesResponse")]
        Task<List<Language>> SaveLanguagesAsync(IEnumerable<Language> entities);

        /// <summary>
        /// Товарни сегменти.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="LoadSegment"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllLoadSegments", ReplyAction = "http://services.example/IAdministrationService/GetAllLoadSegmentsResponse")]
        Task<List<LoadSegment>> GetAllLoadSegmentsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от товарни сегменти.
        /// </summary>
        /// <returns>Масив от <see cref="LoadSegment"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllLoadSegments", ReplyAction = "http://services.example/IAdministrationService/RefreshAllLoadSegmentsResponse")]
        Task<List<LoadSegment>> RefreshAllLoadSegmentsAsync();

        /// <summary>
        /// Метод за запис на масив от товарни сегменти.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="LoadSegment"/>.</param>
        /// <returns>Масив от <see cref="LoadSegment"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveLoadSegments", ReplyAction = "http://services.example/IAdministrationService/SaveLoadSegmentsResponse")]
        Task<List<LoadSegment>> SaveLoadSegmentsAsync(IEnumerable<LoadSegment> entities);

        /// <summary>
        /// Населени места.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Location"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllLocations", ReplyAction = "http://services.example/IAdministrationService/GetAllLocationsResponse")]
        Task<List<Location>> GetAllLocationsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от населени места.
        /// </summary>
        /// <returns>Масив от <see cref="Location"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllLocations", ReplyAction = "http://services.example/IAdministrationService/RefreshAllLocationsResponse")]
        Task<List<Location>> RefreshAllLocationsAsync();

        /// <summary>
        /// Метод за запис на масив от населени места.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Location"/>.</param>
        /// <returns>Масив от <see cref="Location"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveLocations", ReplyAction = "http://services.example/IAdministrationService/SaveLocationsResponse")]
        Task<List<Location>> SaveLocationsAsync(IEnumerable<Location> entities);

        /// <summary>
        /// Причини за ръчна промяна на тарифа.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="ManualRateChangeReason"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllManualRateChangeReasons", ReplyAction = "http://services.example/IAdministrationService/GetAllManualRateChangeReasonsResponse")]
        Task<List<ManualRateChangeReason>> GetAllManualRateChangeReasonsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от причини за ръчна промяна на тарифа.
        /// </summary>
        /// <returns>Масив от <see cref="ManualRateChangeReason"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllManualRateChangeReasons", ReplyAction = "http://services.example/IAdministrationService/RefreshAllManualRateChangeReasonsResponse")]
        Task<List<ManualRateChangeReason>> RefreshAllManualRateChangeReasonsAsync();

        /// <summary>
        /// Метод за запис на масив от причини за ръчна промяна на тарифа.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="ManualRateChangeReason"/>.</param>
        /// <returns>Масив от <see cref="ManualRateChangeReason"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveManualRateChangeReasons", ReplyAction = "http://services.example/IAdministrationService/SaveManualRateChangeReasonsResponse")]
        Task<List<ManualRateChangeReason>> SaveManualRateChangeReasonsAsync(IEnumerable<ManualRateChangeReason> entities);

        /// <summary>
        /// Пазарни сегменти.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="MarketSegment"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllMarketSegments", ReplyAction = "http://services.example/IAdministrationService/GetAllMarketSegmentsResponse")]
        Task<List<MarketSegment>> GetAllMarketSegmentsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от пазарни сегменти.
        /// </summary>
        /// <returns>Масив от <see cref="MarketSegment"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllMarketSegments", ReplyAction = "http://services.example/IAdministrationService/RefreshAllMarketSegmentsResponse")]
        Task<List<MarketSegment>> RefreshAllMarketSegmentsAsync();

        /// <summary>
        /// Метод за запис на масив от пазарни сегменти.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="MarketSegment"/>.</param>
        /// <returns>Масив от <see cref="MarketSegment"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveMarketSegments", ReplyAction = "http://services.example/IAdministrationService/SaveMarketSegmentsResponse")]
        Task<List<MarketSegment>> SaveMarketSegmentsAsync(IEnumerable<MarketSegment> entities);

        /// <summary>
        /// Кодове към свободен изход.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="OpenCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllOpenCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllOpenCodesResponse")]
        Task<List<OpenCode>> GetAllOpenCodesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от кодове към свободен изход.
        /// </summary>
        /// <returns>Масив от <see cref="OpenCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllOpenCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllOpenCodesResponse")]
        Task<List<OpenCode>> RefreshAllOpenCodesAsync();

        /// <summary>
        /// Метод за запис на масив от кодове към свободен изход.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="OpenCode"/>.</param>
        /// <returns>Масив от <see cref="OpenCode"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveOpenCodes", ReplyAction = "http://services.example/IAdministrationService/SaveOpenCodesResponse")]
        Task<List<OpenCode>> SaveOpenCodesAsync(IEnumerable<OpenCode> entities);

        /// <summary>
        /// Пакети.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Package"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllPackages", ReplyAction = "http://services.example/IAdministrationService/GetAllPackagesResponse")]
        Task<List<Package>> GetAllPackagesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от пакети.
        /// </summary>
        /// <returns>Масив от <see cref="Package"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllPackages", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPackagesResponse")]
        Task<List<Package>> RefreshAllPackagesAsync();

        /// <summary>
        /// Метод за запис на масив от пакети.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Package"/>.</param>
        /// <returns>Масив от <see cref="Package"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SavePackages", ReplyAction = "http://services.example/IAdministrationService/SavePackagesResponse")]
        Task<List<Package>> SavePackagesAsync(IEnumerable<Package> entities);

        /// <summary>
        /// Каси.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="PointOfSale"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllPointOfSales", ReplyAction = "http://services.example/IAdministrationService/GetAllPointOfSalesResponse")]
        Task<List<PointOfSale>> GetAllPointOfSalesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от каси.
        /// </summary>
        /// <returns>Масив от <see cref="PointOfSale"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllPointOfSales", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPointOfSalesResponse")]
        Task<List<PointOfSale>> RefreshAllPointOfSalesAsync();

        /// <summary>
        /// Метод за запис на масив от каси.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="PointOfSale"/>.</param>
        /// <returns>Масив от <see cref="PointOfSale"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SavePointOfSales", ReplyAction = "http://services.example/IAdministrationService/SavePointOfSalesResponse")]
        Task<List<PointOfSale>> SavePointOfSalesAsync(IEnumerable<PointOfSale> entities);

        /// <summary>
        /// Печатни заготовки.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="PrintableForm"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllPrintableForms", ReplyAction = "http://services.example/IAdministrationService/GetAllPrintableFormsResponse")]
        Task<List<PrintableForm>> GetAllPrintableFormsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от печатни заготовки.
        /// </summary>
        /// <returns>Масив от <see cref="PrintableForm"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllPrintableForms", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPrintableFormsResponse")]
        Task<List<PrintableForm>> RefreshAllPrintableFormsAsync();

        /// <summary>
        /// Метод за запис на масив от печатни заготовки.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="PrintableForm"/>.</param>
        /// <returns>Масив от <see cref="PrintableForm"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SavePrintableForms", ReplyAction = "http://services.example/IAdministrationService/SavePrintableFormsResponse")]
        Task<List<PrintableForm>> SavePrintableFormsAsync(IEnumerable<PrintableForm> entities);

        /// <summary>
        /// Хотели.
        /// </summary>
        /// <returns>Масив от <see cref="Property"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllProperties", ReplyAction = "http://services.example/IAdministrationService/GetAllPropertiesResponse")]
        Task<List<Property>> GetAllPropertiesAsync();

        /// <summary>
        /// Зареждане на масив от хотели.
        /// </summary>
        /// <returns>Масив от <see cref="Property"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllProperties", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPropertiesResponse")]
        Task<List<Property>> RefreshAllPropertiesAsync();

        /// <summary>
        /// Метод за запис на масив от хотели.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Property"/>.</param>
        /// <returns>Масив от <see cref="Property"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveProperties", ReplyAction = "http://services.example/IAdministrationService/SavePropertiesResponse")]
        Task<List<Property>> SavePropertiesAsync(IEnumerable<Property> entities);

        /// <summary>
        /// Тарифи.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Rate"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRates", ReplyAction = "http://services.example/IAdministrationService/GetAllRatesResponse")]
        Task<List<Rate>> GetAllRatesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от тарифи.
        /// </summary>
        /// <returns>Масив от <see cref="Rate"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRates", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRatesResponse")]
        Task<List<Rate>> RefreshAllRatesAsync();

        /// <summary>
        /// Метод за запис на масив от тарифи.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Rate"/>.</param>
        /// <returns>Масив от <see cref="Rate"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRates", ReplyAction = "http://services.example/IAdministrationService/SaveRatesResponse")]
        Task<List<Rate>> SaveRatesAsync(IEnumerable<Rate> entities);

        /// <summary>
        /// Какво е нанесеното увреждане от гостите.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="RepairType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRepairTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllRepairTypesResponse")]
        Task<List<RepairType>> GetAllRepairTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от какво е нанесеното увреждане от гостите.
        /// </summary>
        /// <returns>Масив от <see cref="RepairType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRepairTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRepairTypesResponse")]
        Task<List<RepairType>> RefreshAllRepairTypesAsync();

        /// <summary>
        /// Метод за запис на масив от какво е нанесеното увреждане от гостите.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="RepairType"/>.</param>
        /// <returns>Масив от <see cref="RepairType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRepairTypes", ReplyAction = "http://services.example/IAdministrationService/SaveRepairTypesResponse")]
        Task<List<RepairType>> SaveRepairTypesAsync(IEnumerable<RepairType> entities);

        /// <summary>
        /// Отчети.
        /// </summary>
        /// <returns>Масив от <see cref="Report"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllReports", ReplyAction = "http://services.example/IAdministrationService/GetAllReportsResponse")]
        Task<List<Report>> GetAllReportsAsync();

        /// <summary>
        /// Зареждане на масив от отчети.
        /// </summary>
        /// <returns>Масив от <see cref="Report"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllReports", ReplyAction = "http://services.example/IAdministrationService/RefreshAllReportsResponse")]
        Task<List<Report>> RefreshAllReportsAsync();

        /// <summary>
        /// Метод за запис на масив от отчети.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Report"/>.</param>
        /// <returns>Масив от <see cref="Report"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveReports", ReplyAction = "http://services.example/IAdministrationService/SaveReportsResponse")]
        Task<List<Report>> SaveReportsAsync(IEnumerable<Report> entities);
    
        /// <summary>
        /// Видове приходни операции.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="RevenueType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRevenueTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllRevenueTypesResponse")]
        Task<List<RevenueType>> GetAllRevenueTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове приходни операции.
        /// </summary>
        /// <returns>Масив от <see cref="RevenueType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRevenueTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRevenueTypesResponse")]
        Task<List<RevenueType>> RefreshAllRevenueTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове приходни операции.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="RevenueType"/>.</param>
        /// <returns>Масив от <see cref="RevenueType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRevenueTypes", ReplyAction = "http://services.example/IAdministrationService/SaveRevenueTypesResponse")]
        Task<List<RevenueType>> SaveRevenueTypesAsync(IEnumerable<RevenueType> entities);

        /// <summary>
        /// Стаи.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Room"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRooms", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomsResponse")]
        Task<List<Room>> GetAllRoomsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от стаи.
        /// </summary>
        /// <returns>Масив от <see cref="Room"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRooms", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomsResponse")]
        Task<List<Room>> RefreshAllRoomsAsync();

        /// <summary>
        /// Метод за запис на масив от стаи.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Room"/>.</param>
        /// <returns>Масив от <see cref="Room"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRooms", ReplyAction = "http://services.example/IAdministrationService/SaveRoomsResponse")]
        Task<List<Room>> SaveRoomsAsync(IEnumerable<Room> entities);

        /// <summary>
        /// Видове стаи.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="RoomType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRoomTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomTypesResponse")]
        Task<List<RoomType>> GetAllRoomTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове стаи.
        /// </summary>
        /// <returns>Масив от <see cref="RoomType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRoomTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomTypesResponse")]
        Task<List<RoomType>> RefreshAllRoomTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове стаи.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="RoomType"/>.</param>
        /// <returns>Масив от <see cref="RoomType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRoomTypes", ReplyAction = "http://services.example/IAdministrationService/SaveRoomTypesResponse")]
        Task<List<RoomType>> SaveRoomTypesAsync(IEnumerable<RoomType> entities);

        /// <summary>
        /// Категории видове стаи.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="RoomTypeCategory"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRoomTypeCategories", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomTypeCategoriesResponse")]
        Task<List<RoomTypeCategory>> GetAllRoomTypeCategoriesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от категории видове стаи.
        /// </summary>
        /// <returns>Масив от <see cref="RoomTypeCategory"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRoomTypeCategories", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomTypeCategoriesResponse")]
        Task<List<RoomTypeCategory>> RefreshAllRoomTypeCategoriesAsync();

        /// <summary>
        /// Метод за запис на масив от категории видове стаи.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="RoomTypeCategory"/>.</param>
        /// <returns>Масив от <see cref="RoomTypeCategory"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRoomTypeCategories", ReplyAction = "http://services.example/IAdministrationService/SaveRoomTypeCategoriesResponse")]
        Task<List<RoomTypeCategory>> SaveRoomTypeCategoriesAsync(IEnumerable<RoomTypeCategory> entities);

        /// <summary>
        /// Класове видове стаи.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="RoomTypeClass"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRoomTypeClasses", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomTypeClassesResponse")]
        Task<List<RoomTypeClass>> GetAllRoomTypeClassesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от класове видове стаи.
        /// </summary>
        /// <returns>Масив от <see cref="RoomTypeClass"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRoomTypeClasses", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomTypeClassesResponse")]
        Task<List<RoomTypeClass>> RefreshAllRoomTypeClassesAsync();

        /// <summary>
        /// Метод за запис на масив от класове видове стаи.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="RoomTypeClass"/>.</param>
        /// <returns>Масив от <see cref="RoomTypeClass"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRoomTypeClasses", ReplyAction = "http://services.example/IAdministrationService/SaveRoomTypeClassesResponse")]
        Task<List<RoomTypeClass>> SaveRoomTypeClassesAsync(IEnumerable<RoomTypeClass> entities);

        /// <summary>
        /// Сезони.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="SeasonCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllSeasonCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllSeasonCodesResponse")]
        Task<List<SeasonCode>> GetAllSeasonCodesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от сезони.
        /// </summary>
        /// <returns>Масив от <see cref="SeasonCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllSeasonCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllSeasonCodesResponse")]
        Task<List<SeasonCode>> RefreshAllSeasonCodesAsync();

        /// <summary>
        /// Метод за запис на масив от сезони.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="SeasonCode"/>.</param>
        /// <returns>Масив от <see cref="SeasonCode"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveSeasonCodes", ReplyAction = "http://services.example/IAdministrationService/SaveSeasonCodesResponse")]
        Task<List<SeasonCode>> SaveSeasonCodesAsync(IEnumerable<SeasonCode> entities);

        /// <summary>
        /// Групи за услуги.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="ServiceGroup"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllServiceGroups", ReplyAction = "http://services.example/IAdministrationService/GetAllServiceGroupsResponse")]
        Task<List<ServiceGroup>> GetAllServiceGroupsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от групи за услуги.
        /// </summary>
        /// <returns>Масив от <see cref="ServiceGroup"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllServiceGroups", ReplyAction = "http://services.example/IAdministrationService/RefreshAllServiceGroupsResponse")]
        Task<List<ServiceGroup>> RefreshAllServiceGroupsAsync();

        /// <summary>
        /// Метод за запис на масив от групи за услуги.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="ServiceGroup"/>.</param>
        /// <returns>Масив от <see cref="ServiceGroup"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceGroups", ReplyAction = "http://services.example/IAdministrationService/SaveServiceGroupsResponse")]
        Task<List<ServiceGroup>> SaveServiceGroupsAsync(IEnumerable<ServiceGroup> entities);

        /// <summary>
        /// Услуги.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="ServiceItem"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllServiceItems", ReplyAction = "http://services.example/IAdministrationService/GetAllServiceItemsResponse")]
        Task<List<ServiceItem>> GetAllServiceItemsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от услуги.
        /// </summary>
        /// <returns>Масив от <see cref="ServiceItem"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllServiceItems", ReplyAction = "http://services.example/IAdministrationService/RefreshAllServiceItemsResponse")]
        Task<List<ServiceItem>> RefreshAllServiceItemsAsync();

        /// <summary>
        /// Метод за запис на масив от услуги.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="ServiceItem"/>.</param>
        /// <returns>Масив от <see cref="ServiceItem"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceItems", ReplyAction = "http://services.example/IAdministrationService/SaveServiceItemsResponse")]
        Task<List<ServiceItem>> SaveServiceItemsAsync(IEnumerable<ServiceItem> entities);

        /// <summary>
        /// Стандартни джобове.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="StandardFolioPocket"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllStandardFolioPockets", ReplyAction = "http://services.example/IAdministrationService/GetAllStandardFolioPocketsResponse")]
        Task<List<StandardFolioPocket>> GetAllStandardFolioPocketsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от стандартни джобове.
        /// </summary>
        /// <returns>Масив от <see cref="StandardFolioPocket"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllStandardFolioPockets", ReplyAction = "http://services.example/IAdministrationService/RefreshAllStandardFolioPocketsResponse")]
        Task<List<StandardFolioPocket>> RefreshAllStandardFolioPocketsAsync();

        /// <summary>
        /// Метод за запис на масив от стандартни джобове.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="StandardFolioPocket"/>.</param>
        /// <returns>Масив от <see cref="StandardFolioPocket"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveStandardFolioPockets", ReplyAction = "http://services.example/IAdministrationService/SaveStandardFolioPocketsResponse")]
        Task<List<StandardFolioPocket>> SaveStandardFolioPocketsAsync(IEnumerable<StandardFolioPocket> entities);

        /// <summary>
        /// Тагове.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Tag"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTags", ReplyAction = "http://services.example/IAdministrationService/GetAllTagsResponse")]
        Task<List<Tag>> GetAllTagsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от тагове.
        /// </summary>
        /// <returns>Масив от <see cref="Tag"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTags", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTagsResponse")]
        Task<List<Tag>> RefreshAllTagsAsync();

        /// <summary>
        /// Метод за запис на масив от тагове.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Tag"/>.</param>
        /// <returns>Масив от <see cref="Tag"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTags", ReplyAction = "http://services.example/IAdministrationService/SaveTagsResponse")]
        Task<List<Tag>> SaveTagsAsync(IEnumerable<Tag> entities);

        /// <summary>
        /// Групи Тагове.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TagGroup"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTagGroups", ReplyAction = "http://services.example/IAdministrationService/GetAllTagGroupsResponse")]
        Task<List<TagGroup>> GetAllTagGroupsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от групи тагове.
        /// </summary>
        /// <returns>Масив от <see cref="TagGroup"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTagGroups", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTagGroupsResponse")]
        Task<List<TagGroup>> RefreshAllTagGroupsAsync();

        /// <summary>
        /// Метод за запис на масив от групи тагове.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TagGroup"/>.</param>
        /// <returns>Масив от <see cref="TagGroup"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTagGroups", ReplyAction = "http://services.example/IAdministrationService/SaveTagGroupsResponse")]
        Task<List<TagGroup>> SaveTagGroupsAsync(IEnumerable<TagGroup> entities);

        /// <summary>
        /// Данъчни дефиниции.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TaxDefinition"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTaxDefinitions", ReplyAction = "http://services.example/IAdministrationService/GetAllTaxDefinitionsResponse")]
        Task<List<TaxDefinition>> GetAllTaxDefinitionsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от данъчни дефиниции.
        /// </summary>
        /// <returns>Масив от <see cref="TaxDefinition"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTaxDefinitions", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTaxDefinitionsResponse")]
        Task<List<TaxDefinition>> RefreshAllTaxDefinitionsAsync();

        /// <summary>
        /// Метод за запис на масив от данъчни дефиниции.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TaxDefinition"/>.</param>
        /// <returns>Масив от <see cref="TaxDefinition"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTaxDefinitions", ReplyAction = "http://services.example/IAdministrationService/SaveTaxDefinitionsResponse")]
        Task<List<TaxDefinition>> SaveTaxDefinitionsAsync(IEnumerable<TaxDefinition> entities);

        /// <summary>
        /// Данъчни схеми.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TaxSchema"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTaxSchemas", ReplyAction = "http://services.example/IAdministrationService/GetAllTaxSchemasResponse")]
        Task<List<TaxSchema>> GetAllTaxSchemasAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от данъчни схеми.
        /// </summary>
        /// <returns>Масив от <see cref="TaxSchema"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTaxSchemas", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTaxSchemasResponse")]
        Task<List<TaxSchema>> RefreshAllTaxSchemasAsync();

        /// <summary>
        /// Метод за запис на масив от данъчни схеми.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TaxSchema"/>.</param>
        /// <returns>Масив от <see cref="TaxSchema"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTaxSchemas", ReplyAction = "http://services.example/IAdministrationService/SaveTaxSchemasResponse")]
        Task<List<TaxSchema>> SaveTaxSchemasAsync(IEnumerable<TaxSchema> entities);

        /// <summary>
        /// Кодове за проследяване на продажби.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TrackCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTrackCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllTrackCodesResponse")]
        Task<List<TrackCode>> GetAllTrackCodesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от кодове за проследяване на продажби.
        /// </summary>
        /// <returns>Масив от <see cref="TrackCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTrackCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTrackCodesResponse")]
        Task<List<TrackCode>> RefreshAllTrackCodesAsync();

        /// <summary>
        /// Метод за запис на масив от кодове за проследяване на продажби.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TrackCode"/>.</param>
        /// <returns>Масив от <see cref="TrackCode"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTrackCodes", ReplyAction = "http://services.example/IAdministrationService/SaveTrackCodesResponse")]
        Task<List<TrackCode>> SaveTrackCodesAsync(IEnumerable<TrackCode> entities);

        /// <summary>
        /// Кодове транзакции.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TransactionCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTransactionCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllTransactionCodesResponse")]
        Task<List<TransactionCode>> GetAllTransactionCodesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от кодове транзакции.
        /// </summary>
        /// <returns>Масив от <see cref="TransactionCode"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTransactionCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTransactionCodesResponse")]
        Task<List<TransactionCode>> RefreshAllTransactionCodesAsync();

        /// <summary>
        /// Метод за запис на масив от кодове транзакции.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TransactionCode"/>.</param>
        /// <returns>Масив от <see cref="TransactionCode"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTransactionCodes", ReplyAction = "http://services.example/IAdministrationService/SaveTransactionCodesResponse")]
        Task<List<TransactionCode>> SaveTransactionCodesAsync(IEnumerable<TransactionCode> entities);

        /// <summary>
        /// Видове транзакции.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TransactionType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTransactionTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllTransactionTypesResponse")]
        Task<List<TransactionType>> GetAllTransactionTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове транзакции.
        /// </summary>
        /// <returns>Масив от <see cref="TransactionType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTransactionTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTransactionTypesResponse")]
        Task<List<TransactionType>> RefreshAllTransactionTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове транзакции.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TransactionType"/>.</param>
        /// <returns>Масив от <see cref="TransactionType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTransactionTypes", ReplyAction = "http://services.example/IAdministrationService/SaveTransactionTypesResponse")]
        Task<List<TransactionType>> SaveTransactionTypesAsync(IEnumerable<TransactionType> entities);

        /// <summary>
        /// Групи Видове транзакции.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="TransactionTypeGroup"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTransactionTypeGroups", ReplyAction = "http://services.example/IAdministrationService/GetAllTransactionTypeGroupsResponse")]
        Task<List<TransactionTypeGroup>> GetAllTransactionTypeGroupsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от групи видове транзакции.
        /// </summary>
        /// <returns>Масив от <see cref="TransactionTypeGroup"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTransactionTypeGroups", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTransactionTypeGroupsResponse")]
        Task<List<TransactionTypeGroup>> RefreshAllTransactionTypeGroupsAsync();

        /// <summary>
        /// Метод за запис на масив от групи видове транзакции.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="TransactionTypeGroup"/>.</param>
        /// <returns>Масив от <see cref="TransactionTypeGroup"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTransactionTypeGroups", ReplyAction = "http://services.example/IAdministrationService/SaveTransactionTypeGroupsResponse")]
        Task<List<TransactionTypeGroup>> SaveTransactionTypeGroupsAsync(IEnumerable<TransactionTypeGroup> entities);

        /// <summary>
        /// Видове визи.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="VisaType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllVisaTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllVisaTypesResponse")]
        Task<List<VisaType>> GetAllVisaTypesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от видове визи.
        /// </summary>
        /// <returns>Масив от <see cref="VisaType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllVisaTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllVisaTypesResponse")]
        Task<List<VisaType>> RefreshAllVisaTypesAsync();

        /// <summary>
        /// Метод за запис на масив от видове визи.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="VisaType"/>.</param>
        /// <returns>Масив от <see cref="VisaType"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveVisaTypes", ReplyAction = "http://services.example/IAdministrationService/SaveVisaTypesResponse")]
        Task<List<VisaType>> SaveVisaTypesAsync(IEnumerable<VisaType> entities);

        /// <summary>
        /// Цели на пътуване.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="VisitPurpose"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllVisitPurposes", ReplyAction = "http://services.example/IAdministrationService/GetAllVisitPurposesResponse")]
        Task<List<VisitPurpose>> GetAllVisitPurposesAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от цели на пътуване.
        /// </summary>
        /// <returns>Масив от <see cref="VisitPurpose"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllVisitPurposes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllVisitPurposesResponse")]
        Task<List<VisitPurpose>> RefreshAllVisitPurposesAsync();

        /// <summary>
        /// Метод за запис на масив от цели на пътуване.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="VisitPurpose"/>.</param>
        /// <returns>Масив от <see cref="VisitPurpose"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveVisitPurposes", ReplyAction = "http://services.example/IAdministrationService/SaveVisitPurposesResponse")]
        Task<List<VisitPurpose>> SaveVisitPurposesAsync(IEnumerable<VisitPurpose> entities);

        /// <summary>
        /// Списъци за чакане.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="WaitList"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllWaitLists", ReplyAction = "http://services.example/IAdministrationService/GetAllWaitListsResponse")]
        Task<List<WaitList>> GetAllWaitListsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от Списъци за чакане.
        /// </summary>
        /// <returns>Масив от <see cref="WaitList"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllWaitLists", ReplyAction = "http://services.example/IAdministrationService/RefreshAllWaitListsResponse")]
        Task<List<WaitList>> RefreshAllWaitListsAsync();

        /// <summary>
        /// Метод за запис на масив от списъци за чакане.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="WaitList"/>.</param>
        /// <returns>Масив от <see cref="WaitList"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveWaitLists", ReplyAction = "http://services.example/IAdministrationService/SaveWaitListsResponse")]
        Task<List<WaitList>> SaveWaitListsAsync(IEnumerable<WaitList> entities);

        /// <summary>
        /// Обслужващи място.
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Workstation"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllWorkstations", ReplyAction = "http://services.example/IAdministrationService/GetAllWorkstationsResponse")]
        Task<List<Workstation>> GetAllWorkstationsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от обслужващи място.
        /// </summary>
        /// <returns>Масив от <see cref="Workstation"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllWorkstations", ReplyAction = "http://services.example/IAdministrationService/RefreshAllWorkstationsResponse")]
        Task<List<Workstation>> RefreshAllWorkstationsAsync();

        /// <summary>
        /// Метод за запис на масив от обслужващи място.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="Workstation"/>.</param>
        /// <returns>Масив от <see cref="Workstation"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveWorkstations", ReplyAction = "http://services.example/IAdministrationService/SaveWorkstationsResponse")]
        Task<List<Workstation>> SaveWorkstationsAsync(IEnumerable<Workstation> entities);

        /// <summary>
        /// Консумативни материали
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="ConsumableMaterial"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllConsumableMaterials", ReplyAction = "http://services.example/IAdministrationService/GetAllConsumableMaterialsResponse")]
        Task<List<ConsumableMaterial>> GetAllConsumableMaterialsAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от консумативни материали
        /// </summary>
        /// <returns>Масив от <see cref="ConsumableMaterial"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllConsumableMaterials", ReplyAction = "http://services.example/IAdministrationService/RefreshAllConsumableMaterialsResponse")]
        Task<List<ConsumableMaterial>> RefreshAllConsumableMaterialsAsync();

        /// <summary>
        /// Запис на масив от консумативни материали в базата
        /// </summary>
        /// <returns>Масив от <see cref="ConsumableMaterial"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveConsumableMaterials", ReplyAction = "http://services.example/IAdministrationService/SaveConsumableMaterialsResponse")]
        Task<List<ConsumableMaterial>> SaveConsumableMaterialsAsync(IEnumerable<ConsumableMaterial> entities);

        /// <summary>
        /// Складове
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="Store"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllStores", ReplyAction = "http://services.example/IAdministrationService/GetAllStoresResponse")]
        Task<List<Store>> GetAllStoresAsync(long? propertyId = null);

        /// <summary>
        /// Зареждане на масив от скорадове
        /// </summary>
        /// <returns>Масив от <see cref="Store"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllStores", ReplyAction = "http://services.example/IAdministrationService/RefreshAllStoresResponse")]
        Task<List<Store>> RefreshAllStoresAsync();

        /// <summary>
        /// Запис на масив от скорадове в базата
        /// </summary>
        /// <returns>Масив от <see cref="Store"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveStores", ReplyAction = "http://services.example/IAdministrationService/SaveStoresResponse")]
        Task<List<Store>> SaveStoresAsync(IEnumerable<Store> entities);

        /// <summary>
        /// Типове задачи
        /// </summary>
        /// <returns>Масив от <see cref="TaskType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTaskTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllTaskTypesResponse")]
        Task<List<TaskType>> GetAllTaskTypesAsync();

        /// <summary>
        /// Зареждане на масив от типове задачи
        /// </summary>
        /// <returns>Масив от <see cref="TaskType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTaskTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTaskTypesResponse")]
        Task<List<TaskType>> RefreshAllTaskTypesAsync();

        /// <summary>
        /// Запис на масив от типове задачи в базата
        /// </summary>
        /// <returns>Масив от <see cref="TaskType"/></returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTaskTypes", ReplyAction = "http://services.example/IAdministrationService/SaveTaskTypesResponse")]
        Task<List<TaskType>> SaveTaskTypesAsync(IEnumerable<TaskType> entities);

        /// <summary>
        /// Курсови листове
        /// </summary>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CurrencyExchangeRate"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCurrencyExchangeRates", ReplyAction = "http://services.example/IAdministrationService/GetAllCurrencyExchangeRatesResponse")]
        Task<List<CurrencyExchangeRate>> GetAllCurrencyExchangeRatesAsync(long propertyId);

        /// <summary>
        /// Метод за запис на курсови листове.
        /// </summary>
        /// <param name="entities">Масив от обекти от тип <see cref="CurrencyExchangeRate"/>.</param>
        /// <param name="propertyId">Идентификатор на хотел.</param>
        /// <returns>Масив от <see cref="CurrencyExchangeRate"/>.</returns>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCurrencyExchangeRates", ReplyAction = "http://services.example/IAdministrationService/SaveCurrencyExchangeRatesResponse")]
        Task<List<CurrencyExchangeRate>> SaveCurrencyExchangeRatesAsync(IEnumerable<CurrencyExchangeRate> entities, long propertyId);

        /// <summary>
        /// Споделяне настройките на определена тарифа за всички варианти на тарифата
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/InheritRateVariant", ReplyAction = "http://services.example/IAdministrationService/InheritRateVariantResponse")]
        Task<Rate> InheritRateVariantAsync(InheritRateRequest request);

        /// <summary>
        /// Добавя нов варит за тарифа, като го изчислява на база дефиницията за варианти на тарифи
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/AddRateVariant", ReplyAction = "http://services.example/IAdministrationService/AddRateVariantResponse")]
        Task<Rate> AddRateVariantAsync(Rate rate);

        /// <summary>
        /// Добавя специфична цена за дадена матрица на цени за определен вариант
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/AddRateVariantMatrixColumn", ReplyAction = "http://services.example/IAdministrationService/AddRateVariantMatrixColumnResponse")]
        Task<Rate> AddRateVariantMatrixColumnAsync(ServiceRequest<Rate, RateVariantColumnRequest> request);

        /// <summary>
        /// Премахва специфична цена за дадена матрица на цени за определен вариант
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/RemoveRateVariantMatrixColumn", ReplyAction = "http://services.example/IAdministrationService/RemoveRateVariantMatrixColumnResponse")]
        Task<Rate> RemoveRateVariantMatrixColumnAsync(ServiceRequest<Rate, RateVariantColumnRequest> request, NotificationContainer container);

        /// <summary>
        /// Запис на информацията за полета събирани динамично от клиента през метаданъните
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveFieldDescriptors", ReplyAction = "http://services.example/IAdministrationService/SaveFieldDescriptorsResponse")]
        Task<List<FieldDescriptorDto>> SaveFieldDescriptorsAsync(string keyPrefix, List<FieldDescriptorDto> fieldDescriptors);

        /// <summary>
        /// Взима динамично количина от клиента - полета през техните метаданни
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetFieldDescriptors", ReplyAction = "http://services.example/IAdministrationService/GetFieldDescriptorsResponse")]
        Task<List<FieldDescriptorDto>> GetFieldDescriptorsAsync(string keyPrefix, Type typeToValidate);

        /// <summary>
        /// Взимане на фактурни блокове за определена фирма или общо
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetInvoiceBlanks", ReplyAction = "http://services.example/IAdministrationService/GetInvoiceBlanksResponse")]
        Task<List<InvoiceBlank>> GetInvoiceBlanksAsync(InvoiceBlankFilter filter);

        /// <summary>
        /// Записва фактурни блокове за хотел
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveInvoiceBlanks", ReplyAction = "http://services.example/IAdministrationService/SaveInvoiceBlanksResponse")]
        Task<List<InvoiceBlank>> SaveInvoiceBlanksAsync(List<InvoiceBlank> invoiceBlanks);

        /// <summary>
        /// Сервизен метод за вмъкване на нови бланки, колкото е нужно да се запълнят липсващите номера.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/InsertNewBlanks", ReplyAction = "http://services.example/IAdministrationService/InsertNewBlanksResponse")]
        System.Threading.Tasks.Task InsertNewBlanksAsync(InvoiceNewBlanksRequest request);

        /// <summary>
        /// Fetches a single rate by its identifier. The Action and ReplyAction strings are the same
        /// ones the synchronous contract uses for this operation, so this Task-based method sends
        /// and receives the same SOAP messages. Changing either string breaks the match with the
        /// service endpoint. Unlike the list getters, the identifier is a non-nullable long, so a
        /// caller must always supply a concrete rate id.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetRateById", ReplyAction = "http://services.example/IAdministrationService/GetRateByIdResponse")]
        Task<Rate> GetRateByIdAsync(long rateId);

        /// <summary>
        /// Service item prices take a non-nullable propertyId. Most other GetAll operations in this
        /// contract take long? instead. A caller therefore cannot ask for prices without naming a
        /// hotel, and a null id has to be resolved before this call.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllServiceItemPrices", ReplyAction = "http://services.example/IAdministrationService/GetAllServiceItemPricesResponse")]
        Task<List<ServiceItemPrice>> GetAllServiceItemPricesAsync(long propertyId);

        /// <summary>
        /// Unlike the other Refresh operations, which take no arguments, this one takes a
        /// propertyId. The reload is therefore scoped to one hotel and not to the whole list. The
        /// Action name must stay paired with the synchronous RefreshAllServiceItemPrices.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllServiceItemPrices", ReplyAction = "http://services.example/IAdministrationService/RefreshAllServiceItemPricesResponse")]
        Task<List<ServiceItemPrice>> RefreshAllServiceItemPricesAsync(long propertyId);

        /// <summary>
        /// The hotel id is passed separately from the entities, as in SaveCurrencyExchangeRates.
        /// The call therefore carries the target hotel even when the collection is empty. The saved
        /// list is returned so the caller can pick up values filled in by the service.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceItemPrices", ReplyAction = "http://services.example/IAdministrationService/SaveServiceItemPricesResponse")]
        Task<List<ServiceItemPrice>> SaveServiceItemPricesAsync(IEnumerable<ServiceItemPrice> entities, long propertyId);

        /// <summary>
        /// Saves one price, where the other Save operations take a collection. It returns the
        /// stored instance, which callers should use in place of the object they sent. Its Action
        /// differs from SaveServiceItemPrices only by the trailing "s", so the two must not be
        /// swapped when editing.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceItemPrice", ReplyAction = "http://services.example/IAdministrationService/SaveServiceItemPriceResponse")]
        Task<ServiceItemPrice> SaveServiceItemPriceAsync(ServiceItemPrice entity);
    }
}
