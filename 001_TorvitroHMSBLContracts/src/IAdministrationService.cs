/*
 * Declares the WCF contract through which clients read, reread and store the system's reference
 * data, such as rooms, rates, taxes and currencies, plus a few operations for rate variants, field
 * descriptors, invoice blanks and service item prices. Most entity kinds get three operations in a
 * fixed shape: a GetAll read that usually takes an optional property id, a RefreshAll read with no
 * argument, and a batch Save that returns a list. Every operation fixes its SOAP Action and
 * ReplyAction explicitly and carries [LogOperation], and the interface itself carries
 * [FaultContractBehavior]. Incoming messages are matched to methods by their Action header, so
 * these strings are what clients and the service must agree on.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Invoice;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.BL.Contracts.Shared;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Entities.Tasks;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Administration contract: dictionaries, rates and settings. Async/IAdministrationServiceAsync
    /// repeats each operation with the same Action.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example")]
    [FaultContractBehavior]
    public interface IAdministrationService
    {
        /// <summary>
        /// Each Action is built as the contract namespace, then the interface name, then the method
        /// name, which is the same shape WCF would produce by default. Writing it out keeps the
        /// message identity fixed even if the C# method is renamed. The dispatcher routes a request
        /// here only when its Action header equals this string exactly, character for character.
        /// The propertyId is a nullable long, so a caller may send no property at all, which is a
        /// different request from sending 0.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllAccessAreas", ReplyAction = "http://services.example/IAdministrationService/GetAllAccessAreasResponse")]
        [LogOperation]
        List<AccessArea> GetAllAccessAreas(long? propertyId);

        /// <summary>
        /// Refresh takes no parameters, so its request body is only an empty wrapper element named
        /// after the operation. The reply has the same List&lt;AccessArea&gt; type as
        /// GetAllAccessAreas, so client code that consumes one reply can consume the other.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllAccessAreas", ReplyAction = "http://services.example/IAdministrationService/RefreshAllAccessAreasResponse")]
        [LogOperation]
        List<AccessArea> RefreshAllAccessAreas();

        /// <summary>
        /// The batch is serialized into the request, so the service works on copies, and any value
        /// it assigns reaches the caller only through the returned list; a caller should continue
        /// with the result rather than the instances it sent. WCF deserializes an IEnumerable
        /// parameter as an array on the receiving side. A deferred LINQ query passed here is
        /// enumerated while the request is being written, so an exception inside that query is
        /// thrown from this call.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveAccessAreas", ReplyAction = "http://services.example/IAdministrationService/SaveAccessAreasResponse")]
        [LogOperation]
        List<AccessArea> SaveAccessAreas(IEnumerable<AccessArea> entities);

        /// <summary>
        /// Operation names in one WCF contract must be unique, so nothing here is overloaded: a
        /// read narrowed to one property and an unfiltered read are two methods with two Actions
        /// rather than one method with an optional argument.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllBookingSources", ReplyAction = "http://services.example/IAdministrationService/GetAllBookingSourcesResponse")]
        [LogOperation]
        List<BookingSource> GetAllBookingSources(long? propertyId);

        /// <summary>
        /// Refresh operations take no filter argument, the one exception being
        /// RefreshAllServiceItemPrices near the end. Any narrowing of this reply to one property
        /// therefore has to be done by the caller on the returned list.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllBookingSources", ReplyAction = "http://services.example/IAdministrationService/RefreshAllBookingSourcesResponse")]
        [LogOperation]
        List<BookingSource> RefreshAllBookingSources();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveBookingSources", ReplyAction = "http://services.example/IAdministrationService/SaveBookingSourcesResponse")]
        [LogOperation]
        List<BookingSource> SaveBookingSources(IEnumerable<BookingSource> entities);

        /// <summary>
        /// These signatures are synchronous: a call blocks the calling thread until the reply
        /// arrives or the binding's send timeout expires. A caller that must not block needs the
        /// asynchronous counterpart of the same operation, which works with a service implementing
        /// only this interface because both sides match on the same Action.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllBusinessUnits", ReplyAction = "http://services.example/IAdministrationService/GetAllBusinessUnitsResponse")]
        [LogOperation]
        List<BusinessUnit> GetAllBusinessUnits(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllBusinessUnits", ReplyAction = "http://services.example/IAdministrationService/RefreshAllBusinessUnitsResponse")]
        [LogOperation]
        List<BusinessUnit> RefreshAllBusinessUnits();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveBusinessUnits", ReplyAction = "http://services.example/IAdministrationService/SaveBusinessUnitsResponse")]
        [LogOperation]
        List<BusinessUnit> SaveBusinessUnits(IEnumerable<BusinessUnit> entities);

        /// <summary>
        /// Changing this Action or its ReplyAction has to be matched in the asynchronous contract
        /// and in every deployed client. Routing is done on these strings, and a request whose
        /// Action matches no operation is rejected by the service as unsupported instead of
        /// reaching any method.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCancellationReasons", ReplyAction = "http://services.example/IAdministrationService/GetAllCancellationReasonsResponse")]
        [LogOperation]
        List<CancellationReason> GetAllCancellationReasons(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCancellationReasons", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCancellationReasonsResponse")]
        [LogOperation]
        List<CancellationReason> RefreshAllCancellationReasons();

        /// <summary>
        /// A value set on an entity before saving travels only if the entity type exposes it as a
        /// serialized member; anything else is dropped in transit, and the service never sees it.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCancellationReasons", ReplyAction = "http://services.example/IAdministrationService/SaveCancellationReasonsResponse")]
        [LogOperation]
        List<CancellationReason> SaveCancellationReasons(IEnumerable<CancellationReason> entities);

        /// <summary>
        /// Each dictionary offers two reads, and the only difference their signatures show is the
        /// propertyId: a caller choosing between GetAllCleaningRefusalTypes and
        /// RefreshAllCleaningRefusalTypes picks by whether it has a property to pass.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCleaningRefusalTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCleaningRefusalTypesResponse")]
        [LogOperation]
        List<CleaningRefusalType> GetAllCleaningRefusalTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCleaningRefusalTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCleaningRefusalTypesResponse")]
        [LogOperation]
        List<CleaningRefusalType> RefreshAllCleaningRefusalTypes();

        /// <summary>
        /// A batch save costs one round trip for the whole sequence, so a caller that edits many
        /// rows can collect them and call Save once instead of calling it once per row.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCleaningRefusalTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCleaningRefusalTypesResponse")]
        [LogOperation]
        List<CleaningRefusalType> SaveCleaningRefusalTypes(IEnumerable<CleaningRefusalType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCleaningTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCleaningTypesResponse")]
        [LogOperation]
        List<CleaningType> GetAllCleaningTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCleaningTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCleaningTypesResponse")]
        [LogOperation]
        List<CleaningType> RefreshAllCleaningTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCleaningTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCleaningTypesResponse")]
        [LogOperation]
        List<CleaningType> SaveCleaningTypes(IEnumerable<CleaningType> entities);

        /// <summary>
        /// Renaming a method leaves its explicit Action unchanged, but it still changes the
        /// operation name that WCF uses for the request and reply body wrapper elements. A rename
        /// such as GetAllCountries to some other name therefore still changes the wire format that
        /// existing clients expect.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCountries", ReplyAction = "http://services.example/IAdministrationService/GetAllCountriesResponse")]
        [LogOperation]
        List<Country> GetAllCountries(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCountries", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCountriesResponse")]
        [LogOperation]
        List<Country> RefreshAllCountries();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCountries", ReplyAction = "http://services.example/IAdministrationService/SaveCountriesResponse")]
        [LogOperation]
        List<Country> SaveCountries(IEnumerable<Country> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCountryTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCountryTypesResponse")]
        [LogOperation]
        List<CountryType> GetAllCountryTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCountryTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCountryTypesResponse")]
        [LogOperation]
        List<CountryType> RefreshAllCountryTypes();

        /// <summary>
        /// The signature does not stop a caller from passing null instead of a sequence; the
        /// parameter is then sent as a nil element, and the service receives null rather than an
        /// empty collection.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCountryTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCountryTypesResponse")]
        [LogOperation]
        List<CountryType> SaveCountryTypes(IEnumerable<CountryType> entities);

        /// <summary>
        /// Each GetAll reply carries the whole list in one message, so its size is bounded by the
        /// receive quotas of the client's binding. A dictionary that grows past those quotas makes
        /// the read fail with an exception; it does not return a partial list.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCreditCardTerminals", ReplyAction = "http://services.example/IAdministrationService/GetAllCreditCardTerminalsResponse")]
        [LogOperation]
        List<CreditCardTerminal> GetAllCreditCardTerminals(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCreditCardTerminals", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCreditCardTerminalsResponse")]
        [LogOperation]
        List<CreditCardTerminal> RefreshAllCreditCardTerminals();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCreditCardTerminals", ReplyAction = "http://services.example/IAdministrationService/SaveCreditCardTerminalsResponse")]
        [LogOperation]
        List<CreditCardTerminal> SaveCreditCardTerminals(IEnumerable<CreditCardTerminal> entities);

        /// <summary>
        /// The read and the save for this dictionary use the same element type, CreditCardType, so
        /// entities read here can be edited and sent straight back through SaveCreditCardTypes
        /// without conversion.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCreditCardTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllCreditCardTypesResponse")]
        [LogOperation]
        List<CreditCardType> GetAllCreditCardTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCreditCardTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCreditCardTypesResponse")]
        [LogOperation]
        List<CreditCardType> RefreshAllCreditCardTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCreditCardTypes", ReplyAction = "http://services.example/IAdministrationService/SaveCreditCardTypesResponse")]
        [LogOperation]
        List<CreditCardType> SaveCreditCardTypes(IEnumerable<CreditCardType> entities);

        /// <summary>
        /// Because propertyId is long? rather than long, null and 0 are distinct on the wire. Null
        /// goes out as a nil element, while 0 goes out as the number zero and is treated as an
        /// ordinary id value.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCreditLimits", ReplyAction = "http://services.example/IAdministrationService/GetAllCreditLimitsResponse")]
        [LogOperation]
        List<CreditLimit> GetAllCreditLimits(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCreditLimits", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCreditLimitsResponse")]
        [LogOperation]
        List<CreditLimit> RefreshAllCreditLimits();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCreditLimits", ReplyAction = "http://services.example/IAdministrationService/SaveCreditLimitsResponse")]
        [LogOperation]
        List<CreditLimit> SaveCreditLimits(IEnumerable<CreditLimit> entities);

        /// <summary>
        /// Currencies are kept apart from the exchange rates further down: this read takes an
        /// optional property id, while GetAllCurrencyExchangeRates requires one and has no Refresh
        /// companion.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCurrencies", ReplyAction = "http://services.example/IAdministrationService/GetAllCurrenciesResponse")]
        [LogOperation]
        List<Currency> GetAllCurrencies(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCurrencies", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCurrenciesResponse")]
        [LogOperation]
        List<Currency> RefreshAllCurrencies();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCurrencies", ReplyAction = "http://services.example/IAdministrationService/SaveCurrenciesResponse")]
        [LogOperation]
        List<Currency> SaveCurrencies(IEnumerable<Currency> entities);

        /// <summary>
        /// Every operation in this interface carries [LogOperation]. A new operation added without
        /// it would be the only one here not marked.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCustomFields", ReplyAction = "http://services.example/IAdministrationService/GetAllCustomFieldsResponse")]
        [LogOperation]
        List<CustomField> GetAllCustomFields(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllCustomFields", ReplyAction = "http://services.example/IAdministrationService/RefreshAllCustomFieldsResponse")]
        [LogOperation]
        List<CustomField> RefreshAllCustomFields();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCustomFields", ReplyAction = "http://services.example/IAdministrationService/SaveCustomFieldsResponse")]
        [LogOperation]
        List<CustomField> SaveCustomFields(IEnumerable<CustomField> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDayTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllDayTypesResponse")]
        [LogOperation]
        List<DayType> GetAllDayTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDayTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDayTypesResponse")]
        [LogOperation]
        List<DayType> RefreshAllDayTypes();

        /// <summary>
        /// The interface has no delete operation for any dictionary. Save is the only write path
        /// these entity types have through this contract, and the one remove operation concerns
        /// rate variant matrix columns.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDayTypes", ReplyAction = "http://services.example/IAdministrationService/SaveDayTypesResponse")]
        [LogOperation]
        List<DayType> SaveDayTypes(IEnumerable<DayType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDepartments", ReplyAction = "http://services.example/IAdministrationService/GetAllDepartmentsResponse")]
        [LogOperation]
        List<Department> GetAllDepartments(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDepartments", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDepartmentsResponse")]
        [LogOperation]
        List<Department> RefreshAllDepartments();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDepartments", ReplyAction = "http://services.example/IAdministrationService/SaveDepartmentsResponse")]
        [LogOperation]
        List<Department> SaveDepartments(IEnumerable<Department> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDiscounts", ReplyAction = "http://services.example/IAdministrationService/GetAllDiscountsResponse")]
        [LogOperation]
        List<Discount> GetAllDiscounts(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDiscounts", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDiscountsResponse")]
        [LogOperation]
        List<Discount> RefreshAllDiscounts();

        /// <summary>
        /// Save returns List&lt;Discount&gt; rather than void, and it is request-reply, not
        /// one-way. Even a batch that changes nothing yields a reply body, and the caller waits for
        /// it.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDiscounts", ReplyAction = "http://services.example/IAdministrationService/SaveDiscountsResponse")]
        [LogOperation]
        List<Discount> SaveDiscounts(IEnumerable<Discount> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllDocumentTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllDocumentTypesResponse")]
        [LogOperation]
        List<DocumentType> GetAllDocumentTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllDocumentTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllDocumentTypesResponse")]
        [LogOperation]
        List<DocumentType> RefreshAllDocumentTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveDocumentTypes", ReplyAction = "http://services.example/IAdministrationService/SaveDocumentTypesResponse")]
        [LogOperation]
        List<DocumentType> SaveDocumentTypes(IEnumerable<DocumentType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllEntityTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllEntityTypesResponse")]
        [LogOperation]
        List<EntityType> GetAllEntityTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllEntityTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllEntityTypesResponse")]
        [LogOperation]
        List<EntityType> RefreshAllEntityTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveEntityTypes", ReplyAction = "http://services.example/IAdministrationService/SaveEntityTypesResponse")]
        [LogOperation]
        List<EntityType> SaveEntityTypes(IEnumerable<EntityType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllEntryGoals", ReplyAction = "http://services.example/IAdministrationService/GetAllEntryGoalsResponse")]
        [LogOperation]
        List<EntryGoal> GetAllEntryGoals(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllEntryGoals", ReplyAction = "http://services.example/IAdministrationService/RefreshAllEntryGoalsResponse")]
        [LogOperation]
        List<EntryGoal> RefreshAllEntryGoals();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveEntryGoals", ReplyAction = "http://services.example/IAdministrationService/SaveEntryGoalsResponse")]
        [LogOperation]
        List<EntryGoal> SaveEntryGoals(IEnumerable<EntryGoal> entities);

        /// <summary>
        /// Unlike most dictionaries, EventTypes are read with no propertyId. The signature is
        /// therefore identical to RefreshAllEventTypes, and only the Action tells the two requests
        /// apart.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllEventTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllEventTypesResponse")]
        [LogOperation]
        List<EventType> GetAllEventTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllEventTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllEventTypesResponse")]
        [LogOperation]
        List<EventType> RefreshAllEventTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveEventTypes", ReplyAction = "http://services.example/IAdministrationService/SaveEventTypesResponse")]
        [LogOperation]
        List<EventType> SaveEventTypes(IEnumerable<EventType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllExposures", ReplyAction = "http://services.example/IAdministrationService/GetAllExposuresResponse")]
        [LogOperation]
        List<Exposure> GetAllExposures(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllExposures", ReplyAction = "http://services.example/IAdministrationService/RefreshAllExposuresResponse")]
        [LogOperation]
        List<Exposure> RefreshAllExposures();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveExposures", ReplyAction = "http://services.example/IAdministrationService/SaveExposuresResponse")]
        [LogOperation]
        List<Exposure> SaveExposures(IEnumerable<Exposure> entities);

        /// <summary>
        /// The asynchronous contract reuses this Action. A client built from either shape sends the
        /// same message, and this synchronous method answers both.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllExternalDevices", ReplyAction = "http://services.example/IAdministrationService/GetAllExternalDevicesResponse")]
        [LogOperation]
        List<ExternalDevice> GetAllExternalDevices(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllExternalDevices", ReplyAction = "http://services.example/IAdministrationService/RefreshAllExternalDevicesResponse")]
        [LogOperation]
        List<ExternalDevice> RefreshAllExternalDevices();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveExternalDevices", ReplyAction = "http://services.example/IAdministrationService/SaveExternalDevicesResponse")]
        [LogOperation]
        List<ExternalDevice> SaveExternalDevices(IEnumerable<ExternalDevice> entities);

        /// <summary>
        /// ExternalDeviceInterfaces are read without a property filter, while ExternalDevices above
        /// are read per property. A client loading both calls GetAllExternalDevices with the
        /// property and this operation with nothing.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllExternalDeviceInterfaces", ReplyAction = "http://services.example/IAdministrationService/GetAllExternalDeviceInterfacesResponse")]
        [LogOperation]
        List<ExternalDeviceInterface> GetAllExternalDeviceInterfaces();

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllExternalDeviceInterfaces", ReplyAction = "http://services.example/IAdministrationService/RefreshAllExternalDeviceInterfacesResponse")]
        [LogOperation]
        List<ExternalDeviceInterface> RefreshAllExternalDeviceInterfaces();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveExternalDeviceInterfaces", ReplyAction = "http://services.example/IAdministrationService/SaveExternalDeviceInterfacesResponse")]
        [LogOperation]
        List<ExternalDeviceInterface> SaveExternalDeviceInterfaces(IEnumerable<ExternalDeviceInterface> entities);

        /// <summary>
        /// Each operation is request-reply because none sets IsOneWay. The client waits for the
        /// reply, and an error raised by the service comes back as an exception from the call
        /// rather than being lost.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllFiscalPrinters", ReplyAction = "http://services.example/IAdministrationService/GetAllFiscalPrintersResponse")]
        [LogOperation]
        List<FiscalPrinter> GetAllFiscalPrinters(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllFiscalPrinters", ReplyAction = "http://services.example/IAdministrationService/RefreshAllFiscalPrintersResponse")]
        [LogOperation]
        List<FiscalPrinter> RefreshAllFiscalPrinters();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveFiscalPrinters", ReplyAction = "http://services.example/IAdministrationService/SaveFiscalPrintersResponse")]
        [LogOperation]
        List<FiscalPrinter> SaveFiscalPrinters(IEnumerable<FiscalPrinter> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllGeoCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllGeoCodesResponse")]
        [LogOperation]
        List<GeoCode> GetAllGeoCodes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllGeoCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllGeoCodesResponse")]
        [LogOperation]
        List<GeoCode> RefreshAllGeoCodes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveGeoCodes", ReplyAction = "http://services.example/IAdministrationService/SaveGeoCodesResponse")]
        [LogOperation]
        List<GeoCode> SaveGeoCodes(IEnumerable<GeoCode> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllGuaranteeKinds", ReplyAction = "http://services.example/IAdministrationService/GetAllGuaranteeKindsResponse")]
        [LogOperation]
        List<GuaranteeKind> GetAllGuaranteeKinds(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllGuaranteeKinds", ReplyAction = "http://services.example/IAdministrationService/RefreshAllGuaranteeKindsResponse")]
        [LogOperation]
        List<GuaranteeKind> RefreshAllGuaranteeKinds();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveGuaranteeKinds", ReplyAction = "http://services.example/IAdministrationService/SaveGuaranteeKindsResponse")]
        [LogOperation]
        List<GuaranteeKind> SaveGuaranteeKinds(IEnumerable<GuaranteeKind> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllGuestClasses", ReplyAction = "http://services.example/IAdministrationService/GetAllGuestClassesResponse")]
        [LogOperation]
        List<GuestClass> GetAllGuestClasses(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllGuestClasses", ReplyAction = "http://services.example/IAdministrationService/RefreshAllGuestClassesResponse")]
        [LogOperation]
        List<GuestClass> RefreshAllGuestClasses();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveGuestClasses", ReplyAction = "http://services.example/IAdministrationService/SaveGuestClassesResponse")]
        [LogOperation]
        List<GuestClass> SaveGuestClasses(IEnumerable<GuestClass> entities);

        /// <summary>
        /// InvoiceTypes are read with no argument, while the invoice blank operations near the end
        /// take an InvoiceBlankFilter object instead of a property id.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllInvoiceTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllInvoiceTypesResponse")]
        [LogOperation]
        List<InvoiceType> GetAllInvoiceTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllInvoiceTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllInvoiceTypesResponse")]
        [LogOperation]
        List<InvoiceType> RefreshAllInvoiceTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveInvoiceTypes", ReplyAction = "http://services.example/IAdministrationService/SaveInvoiceTypesResponse")]
        [LogOperation]
        List<InvoiceType> SaveInvoiceTypes(IEnumerable<InvoiceType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllLanguages", ReplyAction = "http://services.example/IAdministrationService/GetAllLanguagesResponse")]
        [LogOperation]
        List<Language> GetAllLanguages(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllLanguages", ReplyAction = "http://services.example/IAdministrationService/RefreshAllLanguagesResponse")]
        [LogOperation]
        List<Language> RefreshAllLanguages();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveLanguages", ReplyAction = "http://services.example/IAdministrationService/SaveLanguagesResponse")]
        [LogOperation]
        List<Language> SaveLanguages(IEnumerable<Language> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllLoadSegments", ReplyAction = "http://services.example/IAdministrationService/GetAllLoadSegmentsResponse")]
        [LogOperation]
        List<LoadSegment> GetAllLoadSegments(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllLoadSegments", ReplyAction = "http://services.example/IAdministrationService/RefreshAllLoadSegmentsResponse")]
        [LogOperation]
        List<LoadSegment> RefreshAllLoadSegments();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveLoadSegments", ReplyAction = "http://services.example/IAdministrationService/SaveLoadSegmentsResponse")]
        [LogOperation]
        List<LoadSegment> SaveLoadSegments(IEnumerable<LoadSegment> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllLocations", ReplyAction = "http://services.example/IAdministrationService/GetAllLocationsResponse")]
        [LogOperation]
        List<Location> GetAllLocations(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllLocations", ReplyAction = "http://services.example/IAdministrationService/RefreshAllLocationsResponse")]
        [LogOperation]
        List<Location> RefreshAllLocations();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveLocations", ReplyAction = "http://services.example/IAdministrationService/SaveLocationsResponse")]
        [LogOperation]
        List<Location> SaveLocations(IEnumerable<Location> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllManualRateChangeReasons", ReplyAction = "http://services.example/IAdministrationService/GetAllManualRateChangeReasonsResponse")]
        [LogOperation]
        List<ManualRateChangeReason> GetAllManualRateChangeReasons(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllManualRateChangeReasons", ReplyAction = "http://services.example/IAdministrationService/RefreshAllManualRateChangeReasonsResponse")]
        [LogOperation]
        List<ManualRateChangeReason> RefreshAllManualRateChangeReasons();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveManualRateChangeReasons", ReplyAction = "http://services.example/IAdministrationService/SaveManualRateChangeReasonsResponse")]
        [LogOperation]
        List<ManualRateChangeReason> SaveManualRateChangeReasons(IEnumerable<ManualRateChangeReason> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllMarketSegments", ReplyAction = "http://services.example/IAdministrationService/GetAllMarketSegmentsResponse")]
        [LogOperation]
        List<MarketSegment> GetAllMarketSegments(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllMarketSegments", ReplyAction = "http://services.example/IAdministrationService/RefreshAllMarketSegmentsResponse")]
        [LogOperation]
        List<MarketSegment> RefreshAllMarketSegments();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveMarketSegments", ReplyAction = "http://services.example/IAdministrationService/SaveMarketSegmentsResponse")]
        [LogOperation]
        List<MarketSegment> SaveMarketSegments(IEnumerable<MarketSegment> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllOpenCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllOpenCodesResponse")]
        [LogOperation]
        List<OpenCode> GetAllOpenCodes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllOpenCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllOpenCodesResponse")]
        [LogOperation]
        List<OpenCode> RefreshAllOpenCodes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveOpenCodes", ReplyAction = "http://services.example/IAdministrationService/SaveOpenCodesResponse")]
        [LogOperation]
        List<OpenCode> SaveOpenCodes(IEnumerable<OpenCode> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllPackages", ReplyAction = "http://services.example/IAdministrationService/GetAllPackagesResponse")]
        [LogOperation]
        List<Package> GetAllPackages(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllPackages", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPackagesResponse")]
        [LogOperation]
        List<Package> RefreshAllPackages();

        [OperationContract(Action = "http://services.example/IAdministrationService/SavePackages", ReplyAction = "http://services.example/IAdministrationService/SavePackagesResponse")]
        [LogOperation]
        List<Package> SavePackages(IEnumerable<Package> entities);

        /// <summary>
        /// Action matching is an exact, case-sensitive string comparison. The plural PointOfSales
        /// must be spelled exactly as written in every client, even though the element type is
        /// PointOfSale.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllPointOfSales", ReplyAction = "http://services.example/IAdministrationService/GetAllPointOfSalesResponse")]
        [LogOperation]
        List<PointOfSale> GetAllPointOfSales(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllPointOfSales", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPointOfSalesResponse")]
        [LogOperation]
        List<PointOfSale> RefreshAllPointOfSales();

        [OperationContract(Action = "http://services.example/IAdministrationService/SavePointOfSales", ReplyAction = "http://services.example/IAdministrationService/SavePointOfSalesResponse")]
        [LogOperation]
        List<PointOfSale> SavePointOfSales(IEnumerable<PointOfSale> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllPrintableForms", ReplyAction = "http://services.example/IAdministrationService/GetAllPrintableFormsResponse")]
        [LogOperation]
        List<PrintableForm> GetAllPrintableForms(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllPrintableForms", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPrintableFormsResponse")]
        [LogOperation]
        List<PrintableForm> RefreshAllPrintableForms();

        [OperationContract(Action = "http://services.example/IAdministrationService/SavePrintableForms", ReplyAction = "http://services.example/IAdministrationService/SavePrintableFormsResponse")]
        [LogOperation]
        List<PrintableForm> SavePrintableForms(IEnumerable<PrintableForm> entities);

        /// <summary>
        /// Properties are read without any argument, like five other dictionaries here, so this
        /// signature matches RefreshAllProperties apart from its Action.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllProperties", ReplyAction = "http://services.example/IAdministrationService/GetAllPropertiesResponse")]
        [LogOperation]
        List<Property> GetAllProperties();

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllProperties", ReplyAction = "http://services.example/IAdministrationService/RefreshAllPropertiesResponse")]
        [LogOperation]
        List<Property> RefreshAllProperties();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveProperties", ReplyAction = "http://services.example/IAdministrationService/SavePropertiesResponse")]
        [LogOperation]
        List<Property> SaveProperties(IEnumerable<Property> entities);

        /// <summary>
        /// Rates can be read in three ways through this contract: this per-property list, the
        /// unfiltered RefreshAllRates, and GetRateById for a single rate. SaveRates stores a batch,
        /// while each variant operation further down returns one Rate.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRates", ReplyAction = "http://services.example/IAdministrationService/GetAllRatesResponse")]
        [LogOperation]
        List<Rate> GetAllRates(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRates", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRatesResponse")]
        [LogOperation]
        List<Rate> RefreshAllRates();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRates", ReplyAction = "http://services.example/IAdministrationService/SaveRatesResponse")]
        [LogOperation]
        List<Rate> SaveRates(IEnumerable<Rate> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRepairTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllRepairTypesResponse")]
        [LogOperation]
        List<RepairType> GetAllRepairTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRepairTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRepairTypesResponse")]
        [LogOperation]
        List<RepairType> RefreshAllRepairTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRepairTypes", ReplyAction = "http://services.example/IAdministrationService/SaveRepairTypesResponse")]
        [LogOperation]
        List<RepairType> SaveRepairTypes(IEnumerable<RepairType> entities);

        /// <summary>
        /// Reports are among the six dictionaries read without a property argument, together with
        /// EventTypes, ExternalDeviceInterfaces, InvoiceTypes, Properties and TaskTypes.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllReports", ReplyAction = "http://services.example/IAdministrationService/GetAllReportsResponse")]
        [LogOperation]
        List<Report> GetAllReports();

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllReports", ReplyAction = "http://services.example/IAdministrationService/RefreshAllReportsResponse")]
        [LogOperation]
        List<Report> RefreshAllReports();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveReports", ReplyAction = "http://services.example/IAdministrationService/SaveReportsResponse")]
        [LogOperation]
        List<Report> SaveReports(IEnumerable<Report> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRevenueTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllRevenueTypesResponse")]
        [LogOperation]
        List<RevenueType> GetAllRevenueTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRevenueTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRevenueTypesResponse")]
        [LogOperation]
        List<RevenueType> RefreshAllRevenueTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRevenueTypes", ReplyAction = "http://services.example/IAdministrationService/SaveRevenueTypesResponse")]
        [LogOperation]
        List<RevenueType> SaveRevenueTypes(IEnumerable<RevenueType> entities);

        /// <summary>
        /// Rooms, RoomTypes, RoomTypeCategories and RoomTypeClasses are four separate triples.
        /// Saving a new room type together with rooms of that type takes at least two Save calls,
        /// and the contract itself states no order between them.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRooms", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomsResponse")]
        [LogOperation]
        List<Room> GetAllRooms(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRooms", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomsResponse")]
        [LogOperation]
        List<Room> RefreshAllRooms();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRooms", ReplyAction = "http://services.example/IAdministrationService/SaveRoomsResponse")]
        [LogOperation]
        List<Room> SaveRooms(IEnumerable<Room> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRoomTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomTypesResponse")]
        [LogOperation]
        List<RoomType> GetAllRoomTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRoomTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomTypesResponse")]
        [LogOperation]
        List<RoomType> RefreshAllRoomTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRoomTypes", ReplyAction = "http://services.example/IAdministrationService/SaveRoomTypesResponse")]
        [LogOperation]
        List<RoomType> SaveRoomTypes(IEnumerable<RoomType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRoomTypeCategories", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomTypeCategoriesResponse")]
        [LogOperation]
        List<RoomTypeCategory> GetAllRoomTypeCategories(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRoomTypeCategories", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomTypeCategoriesResponse")]
        [LogOperation]
        List<RoomTypeCategory> RefreshAllRoomTypeCategories();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRoomTypeCategories", ReplyAction = "http://services.example/IAdministrationService/SaveRoomTypeCategoriesResponse")]
        [LogOperation]
        List<RoomTypeCategory> SaveRoomTypeCategories(IEnumerable<RoomTypeCategory> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllRoomTypeClasses", ReplyAction = "http://services.example/IAdministrationService/GetAllRoomTypeClassesResponse")]
        [LogOperation]
        List<RoomTypeClass> GetAllRoomTypeClasses(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllRoomTypeClasses", ReplyAction = "http://services.example/IAdministrationService/RefreshAllRoomTypeClassesResponse")]
        [LogOperation]
        List<RoomTypeClass> RefreshAllRoomTypeClasses();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveRoomTypeClasses", ReplyAction = "http://services.example/IAdministrationService/SaveRoomTypeClassesResponse")]
        [LogOperation]
        List<RoomTypeClass> SaveRoomTypeClasses(IEnumerable<RoomTypeClass> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllSeasonCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllSeasonCodesResponse")]
        [LogOperation]
        List<SeasonCode> GetAllSeasonCodes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllSeasonCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllSeasonCodesResponse")]
        [LogOperation]
        List<SeasonCode> RefreshAllSeasonCodes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveSeasonCodes", ReplyAction = "http://services.example/IAdministrationService/SaveSeasonCodesResponse")]
        [LogOperation]
        List<SeasonCode> SaveSeasonCodes(IEnumerable<SeasonCode> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllServiceGroups", ReplyAction = "http://services.example/IAdministrationService/GetAllServiceGroupsResponse")]
        [LogOperation]
        List<ServiceGroup> GetAllServiceGroups(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllServiceGroups", ReplyAction = "http://services.example/IAdministrationService/RefreshAllServiceGroupsResponse")]
        [LogOperation]
        List<ServiceGroup> RefreshAllServiceGroups();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceGroups", ReplyAction = "http://services.example/IAdministrationService/SaveServiceGroupsResponse")]
        [LogOperation]
        List<ServiceGroup> SaveServiceGroups(IEnumerable<ServiceGroup> entities);

        /// <summary>
        /// ServiceItems are read with an optional property id, while their prices further down
        /// require one. Reading a property's items and their prices takes two calls whose arguments
        /// have different types.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllServiceItems", ReplyAction = "http://services.example/IAdministrationService/GetAllServiceItemsResponse")]
        [LogOperation]
        List<ServiceItem> GetAllServiceItems(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllServiceItems", ReplyAction = "http://services.example/IAdministrationService/RefreshAllServiceItemsResponse")]
        [LogOperation]
        List<ServiceItem> RefreshAllServiceItems();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceItems", ReplyAction = "http://services.example/IAdministrationService/SaveServiceItemsResponse")]
        [LogOperation]
        List<ServiceItem> SaveServiceItems(IEnumerable<ServiceItem> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllStandardFolioPockets", ReplyAction = "http://services.example/IAdministrationService/GetAllStandardFolioPocketsResponse")]
        [LogOperation]
        List<StandardFolioPocket> GetAllStandardFolioPockets(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllStandardFolioPockets", ReplyAction = "http://services.example/IAdministrationService/RefreshAllStandardFolioPocketsResponse")]
        [LogOperation]
        List<StandardFolioPocket> RefreshAllStandardFolioPockets();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveStandardFolioPockets", ReplyAction = "http://services.example/IAdministrationService/SaveStandardFolioPocketsResponse")]
        [LogOperation]
        List<StandardFolioPocket> SaveStandardFolioPockets(IEnumerable<StandardFolioPocket> entities);

        /// <summary>
        /// Tags and TagGroups are saved through separate operations, so storing both takes two
        /// requests. Nothing in this contract, such as a transaction flow attribute, joins them
        /// into one unit, so the second call can fail after the first has already returned.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTags", ReplyAction = "http://services.example/IAdministrationService/GetAllTagsResponse")]
        [LogOperation]
        List<Tag> GetAllTags(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTags", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTagsResponse")]
        [LogOperation]
        List<Tag> RefreshAllTags();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTags", ReplyAction = "http://services.example/IAdministrationService/SaveTagsResponse")]
        [LogOperation]
        List<Tag> SaveTags(IEnumerable<Tag> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTagGroups", ReplyAction = "http://services.example/IAdministrationService/GetAllTagGroupsResponse")]
        [LogOperation]
        List<TagGroup> GetAllTagGroups(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTagGroups", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTagGroupsResponse")]
        [LogOperation]
        List<TagGroup> RefreshAllTagGroups();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTagGroups", ReplyAction = "http://services.example/IAdministrationService/SaveTagGroupsResponse")]
        [LogOperation]
        List<TagGroup> SaveTagGroups(IEnumerable<TagGroup> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTaxDefinitions", ReplyAction = "http://services.example/IAdministrationService/GetAllTaxDefinitionsResponse")]
        [LogOperation]
        List<TaxDefinition> GetAllTaxDefinitions(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTaxDefinitions", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTaxDefinitionsResponse")]
        [LogOperation]
        List<TaxDefinition> RefreshAllTaxDefinitions();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTaxDefinitions", ReplyAction = "http://services.example/IAdministrationService/SaveTaxDefinitionsResponse")]
        [LogOperation]
        List<TaxDefinition> SaveTaxDefinitions(IEnumerable<TaxDefinition> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTaxSchemas", ReplyAction = "http://services.example/IAdministrationService/GetAllTaxSchemasResponse")]
        [LogOperation]
        List<TaxSchema> GetAllTaxSchemas(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTaxSchemas", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTaxSchemasResponse")]
        [LogOperation]
        List<TaxSchema> RefreshAllTaxSchemas();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTaxSchemas", ReplyAction = "http://services.example/IAdministrationService/SaveTaxSchemasResponse")]
        [LogOperation]
        List<TaxSchema> SaveTaxSchemas(IEnumerable<TaxSchema> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTrackCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllTrackCodesResponse")]
        [LogOperation]
        List<TrackCode> GetAllTrackCodes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTrackCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTrackCodesResponse")]
        [LogOperation]
        List<TrackCode> RefreshAllTrackCodes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTrackCodes", ReplyAction = "http://services.example/IAdministrationService/SaveTrackCodesResponse")]
        [LogOperation]
        List<TrackCode> SaveTrackCodes(IEnumerable<TrackCode> entities);

        /// <summary>
        /// TransactionCodes, TransactionTypes and TransactionTypeGroups each have their own triple
        /// with the same shape. Loading all three for a property takes three GetAll calls, each
        /// passing the same propertyId.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTransactionCodes", ReplyAction = "http://services.example/IAdministrationService/GetAllTransactionCodesResponse")]
        [LogOperation]
        List<TransactionCode> GetAllTransactionCodes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTransactionCodes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTransactionCodesResponse")]
        [LogOperation]
        List<TransactionCode> RefreshAllTransactionCodes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTransactionCodes", ReplyAction = "http://services.example/IAdministrationService/SaveTransactionCodesResponse")]
        [LogOperation]
        List<TransactionCode> SaveTransactionCodes(IEnumerable<TransactionCode> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTransactionTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllTransactionTypesResponse")]
        [LogOperation]
        List<TransactionType> GetAllTransactionTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTransactionTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTransactionTypesResponse")]
        [LogOperation]
        List<TransactionType> RefreshAllTransactionTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTransactionTypes", ReplyAction = "http://services.example/IAdministrationService/SaveTransactionTypesResponse")]
        [LogOperation]
        List<TransactionType> SaveTransactionTypes(IEnumerable<TransactionType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTransactionTypeGroups", ReplyAction = "http://services.example/IAdministrationService/GetAllTransactionTypeGroupsResponse")]
        [LogOperation]
        List<TransactionTypeGroup> GetAllTransactionTypeGroups(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTransactionTypeGroups", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTransactionTypeGroupsResponse")]
        [LogOperation]
        List<TransactionTypeGroup> RefreshAllTransactionTypeGroups();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTransactionTypeGroups", ReplyAction = "http://services.example/IAdministrationService/SaveTransactionTypeGroupsResponse")]
        [LogOperation]
        List<TransactionTypeGroup> SaveTransactionTypeGroups(IEnumerable<TransactionTypeGroup> entities);

        /// <summary>
        /// Serialization keeps the order of elements in a returned List, so whatever ordering the
        /// service applies is exactly the order the client sees.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllVisaTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllVisaTypesResponse")]
        [LogOperation]
        List<VisaType> GetAllVisaTypes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllVisaTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllVisaTypesResponse")]
        [LogOperation]
        List<VisaType> RefreshAllVisaTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveVisaTypes", ReplyAction = "http://services.example/IAdministrationService/SaveVisaTypesResponse")]
        [LogOperation]
        List<VisaType> SaveVisaTypes(IEnumerable<VisaType> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllVisitPurposes", ReplyAction = "http://services.example/IAdministrationService/GetAllVisitPurposesResponse")]
        [LogOperation]
        List<VisitPurpose> GetAllVisitPurposes(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllVisitPurposes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllVisitPurposesResponse")]
        [LogOperation]
        List<VisitPurpose> RefreshAllVisitPurposes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveVisitPurposes", ReplyAction = "http://services.example/IAdministrationService/SaveVisitPurposesResponse")]
        [LogOperation]
        List<VisitPurpose> SaveVisitPurposes(IEnumerable<VisitPurpose> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllWaitLists", ReplyAction = "http://services.example/IAdministrationService/GetAllWaitListsResponse")]
        [LogOperation]
        List<WaitList> GetAllWaitLists(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllWaitLists", ReplyAction = "http://services.example/IAdministrationService/RefreshAllWaitListsResponse")]
        [LogOperation]
        List<WaitList> RefreshAllWaitLists();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveWaitLists", ReplyAction = "http://services.example/IAdministrationService/SaveWaitListsResponse")]
        [LogOperation]
        List<WaitList> SaveWaitLists(IEnumerable<WaitList> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllWorkstations", ReplyAction = "http://services.example/IAdministrationService/GetAllWorkstationsResponse")]
        [LogOperation]
        List<Workstation> GetAllWorkstations(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllWorkstations", ReplyAction = "http://services.example/IAdministrationService/RefreshAllWorkstationsResponse")]
        [LogOperation]
        List<Workstation> RefreshAllWorkstations();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveWorkstations", ReplyAction = "http://services.example/IAdministrationService/SaveWorkstationsResponse")]
        [LogOperation]
        List<Workstation> SaveWorkstations(IEnumerable<Workstation> entities);

        /// <summary>
        /// ConsumableMaterials and Stores follow the same triple shape as the other dictionaries.
        /// Adding another dictionary means adding all three operations here with fresh Action and
        /// ReplyAction strings, plus matching entries in the asynchronous contract.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllConsumableMaterials", ReplyAction = "http://services.example/IAdministrationService/GetAllConsumableMaterialsResponse")]
        [LogOperation]
        List<ConsumableMaterial> GetAllConsumableMaterials(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllConsumableMaterials", ReplyAction = "http://services.example/IAdministrationService/RefreshAllConsumableMaterialsResponse")]
        [LogOperation]
        List<ConsumableMaterial> RefreshAllConsumableMaterials();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveConsumableMaterials", ReplyAction = "http://services.example/IAdministrationService/SaveConsumableMaterialsResponse")]
        [LogOperation]
        List<ConsumableMaterial> SaveConsumableMaterials(IEnumerable<ConsumableMaterial> entities);

        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllStores", ReplyAction = "http://services.example/IAdministrationService/GetAllStoresResponse")]
        [LogOperation]
        List<Store> GetAllStores(long? propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllStores", ReplyAction = "http://services.example/IAdministrationService/RefreshAllStoresResponse")]
        [LogOperation]
        List<Store> RefreshAllStores();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveStores", ReplyAction = "http://services.example/IAdministrationService/SaveStoresResponse")]
        [LogOperation]
        List<Store> SaveStores(IEnumerable<Store> entities);

        /// <summary>
        /// TaskTypes is the last of the unfiltered dictionaries, so its Get and Refresh differ only
        /// in their Actions.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllTaskTypes", ReplyAction = "http://services.example/IAdministrationService/GetAllTaskTypesResponse")]
        [LogOperation]
        List<TaskType> GetAllTaskTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllTaskTypes", ReplyAction = "http://services.example/IAdministrationService/RefreshAllTaskTypesResponse")]
        [LogOperation]
        List<TaskType> RefreshAllTaskTypes();

        [OperationContract(Action = "http://services.example/IAdministrationService/SaveTaskTypes", ReplyAction = "http://services.example/IAdministrationService/SaveTaskTypesResponse")]
        [LogOperation]
        List<TaskType> SaveTaskTypes(IEnumerable<TaskType> entities);

        /// <summary>
        /// Here propertyId is a plain long, so every request names a property and null cannot be
        /// sent, although 0 is still a legal value. This dictionary has no Refresh operation, and
        /// its save also takes the property id.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllCurrencyExchangeRates", ReplyAction = "http://services.example/IAdministrationService/GetAllCurrencyExchangeRatesResponse")]
        [LogOperation]
        List<CurrencyExchangeRate> GetAllCurrencyExchangeRates(long propertyId);

        /// <summary>
        /// WCF matches operation parameters by name in the request body. Renaming entities or
        /// propertyId here changes the message even though the Action stays the same, and the
        /// property id travels as its own parameter next to the batch.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveCurrencyExchangeRates", ReplyAction = "http://services.example/IAdministrationService/SaveCurrencyExchangeRatesResponse")]
        [LogOperation]
        List<CurrencyExchangeRate> SaveCurrencyExchangeRates(IEnumerable<CurrencyExchangeRate> entities, long propertyId);

        /// <summary>
        /// All input is wrapped in one InheritRateRequest, and the operation returns one Rate. New
        /// inputs can be added to the request type without changing this signature or its Action,
        /// and the returned Rate is the only result the caller receives.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/InheritRateVariant", ReplyAction = "http://services.example/IAdministrationService/InheritRateVariantResponse")]
        [LogOperation]
        Rate InheritRateVariant(InheritRateRequest request);

        /// <summary>
        /// The caller sends a whole Rate and receives a whole Rate. As with the batch saves, the
        /// object sent is a serialized copy, so any change the service makes is visible to the
        /// caller only in the returned Rate.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/AddRateVariant", ReplyAction = "http://services.example/IAdministrationService/AddRateVariantResponse")]
        [LogOperation]
        Rate AddRateVariant(Rate rate);

        /// <summary>
        /// ServiceRequest&lt;Rate, RateVariantColumnRequest&gt; pairs the rate with the column
        /// description in one argument. The add and remove operations take the same request type,
        /// so a client can build one request shape for both.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/AddRateVariantMatrixColumn", ReplyAction = "http://services.example/IAdministrationService/AddRateVariantMatrixColumnResponse")]
        [LogOperation]
        Rate AddRateVariantMatrixColumn(ServiceRequest<Rate, RateVariantColumnRequest> request);

        /// <summary>
        /// This takes the same paired request as the add operation, plus a NotificationContainer.
        /// Neither parameter is ref or out, so WCF carries the container only to the service;
        /// anything the service writes into it does not come back, and the returned Rate is the
        /// only output.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/RemoveRateVariantMatrixColumn", ReplyAction = "http://services.example/IAdministrationService/RemoveRateVariantMatrixColumnResponse")]
        [LogOperation]
        Rate RemoveRateVariantMatrixColumn(ServiceRequest<Rate, RateVariantColumnRequest> request, NotificationContainer container);

        /// <summary>
        /// Descriptors are grouped under a caller-supplied keyPrefix, and that string is the only
        /// key the save and GetFieldDescriptors share in their signatures. The reply is the list as
        /// the service holds it after saving.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveFieldDescriptors", ReplyAction = "http://services.example/IAdministrationService/SaveFieldDescriptorsResponse")]
        [LogOperation]
        List<FieldDescriptorDto> SaveFieldDescriptors(string keyPrefix, List<FieldDescriptorDto> fieldDescriptors);

        /// <summary>
        /// Besides the prefix, this read takes a System.Type, which is sent as a serialized
        /// parameter along with the string. The type appears only on the read side;
        /// SaveFieldDescriptors takes none.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetFieldDescriptors", ReplyAction = "http://services.example/IAdministrationService/GetFieldDescriptorsResponse")]
        [LogOperation]
        List<FieldDescriptorDto> GetFieldDescriptors(string keyPrefix, Type typeToValidate);

        /// <summary>
        /// Invoice blanks are selected through an InvoiceBlankFilter object instead of a property
        /// id, so the selection criteria live in that type rather than in this operation's
        /// signature.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetInvoiceBlanks", ReplyAction = "http://services.example/IAdministrationService/GetInvoiceBlanksResponse")]
        [LogOperation]
        List<InvoiceBlank> GetInvoiceBlanks(InvoiceBlankFilter filter);

        /// <summary>
        /// This save takes a List rather than an IEnumerable. Both have the same collection shape
        /// on the wire, but callers of this interface in C# must build the list before the call.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveInvoiceBlanks", ReplyAction = "http://services.example/IAdministrationService/SaveInvoiceBlanksResponse")]
        [LogOperation]
        List<InvoiceBlank> SaveInvoiceBlanks(List<InvoiceBlank> invoiceBlanks);

        /// <summary>
        /// This returns void but is not marked one-way, so the caller still waits for an empty
        /// reply carrying the InsertNewBlanksResponse action, and a service error surfaces as an
        /// exception. No blanks come back, so a caller that needs them has to read them again, for
        /// example through GetInvoiceBlanks.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/InsertNewBlanks", ReplyAction = "http://services.example/IAdministrationService/InsertNewBlanksResponse")]
        [LogOperation]
        void InsertNewBlanks(InvoiceNewBlanksRequest request);

        /// <summary>
        /// This reads one rate by id, the single-item counterpart of the list reads. The id is a
        /// plain long, so it is always present in the request and cannot be null.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetRateById", ReplyAction = "http://services.example/IAdministrationService/GetRateByIdResponse")]
        [LogOperation]
        Rate GetRateById(long rateId);

        /// <summary>
        /// Prices take a required long propertyId on both Get and Refresh.
        /// RefreshAllServiceItemPrices is therefore the only Refresh in this interface that takes
        /// an argument.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/GetAllServiceItemPrices", ReplyAction = "http://services.example/IAdministrationService/GetAllServiceItemPricesResponse")]
        [LogOperation]
        List<ServiceItemPrice> GetAllServiceItemPrices(long propertyId);

        [OperationContract(Action = "http://services.example/IAdministrationService/RefreshAllServiceItemPrices", ReplyAction = "http://services.example/IAdministrationService/RefreshAllServiceItemPricesResponse")]
        [LogOperation]
        List<ServiceItemPrice> RefreshAllServiceItemPrices(long propertyId);

        /// <summary>
        /// Like SaveCurrencyExchangeRates, this batch save takes the entities and the property id
        /// as two separate parameters of one request.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceItemPrices", ReplyAction = "http://services.example/IAdministrationService/SaveServiceItemPricesResponse")]
        [LogOperation]
        List<ServiceItemPrice> SaveServiceItemPrices(IEnumerable<ServiceItemPrice> entities, long propertyId);

        /// <summary>
        /// This stores a single price and returns a single price, next to the batch form above.
        /// Unlike the batch form, it takes no propertyId argument.
        /// </summary>
        [OperationContract(Action = "http://services.example/IAdministrationService/SaveServiceItemPrice", ReplyAction = "http://services.example/IAdministrationService/SaveServiceItemPriceResponse")]
        [LogOperation]
        ServiceItemPrice SaveServiceItemPrice(ServiceItemPrice entity);
    }
}
