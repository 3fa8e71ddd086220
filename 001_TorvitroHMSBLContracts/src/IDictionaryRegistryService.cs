/*
 * Declares the WCF service contract for fetching one dictionary, store or task entity by a numeric
 * id, plus two text searches that return arrays. Each operation sets its SOAP Action and
 * ReplyAction explicitly. The Action follows the pattern of contract namespace, interface name and
 * method name, and the ReplyAction adds a Response suffix. Client proxies and the service host
 * both bind to these strings, so they are the wire contract, and the host routes each incoming
 * request by matching its Action header. Every operation carries LogOperation, and the interface
 * carries FaultContractBehavior.
 */
using System.ServiceModel;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Typed lookups of dictionary entries; the generic lookups by type name are in
    /// IDictionaryRegistryService&lt;T&gt;. Async/IDictionaryRegistryServiceAsync repeats each
    /// operation with the same Action.
    /// </summary>
    [ServiceContract(Namespace = "http://jalbebex.com")]
    [FaultContractBehavior]
    public interface IDictionaryRegistryService
    {
        /// <summary>
        /// The host matches an incoming message against the Action string, not the C# method name.
        /// If this string changes here but not in every client proxy and in the async contract,
        /// callers get a contract-filter mismatch fault from the endpoint dispatcher. The fault
        /// comes before any service code runs.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetAccessAreasById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetAccessAreasByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.AccessArea GetAccessAreasById(long id);

        /// <summary>
        /// Under the default message formatter, the parameter name id becomes an XML element name
        /// inside the request body. Renaming the parameter changes the message shape even though
        /// the Action stays the same. Existing clients would then send an element the host no
        /// longer looks for.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetBookingSourcesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetBookingSourcesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.BookingSource GetBookingSourcesById(long id);

        /// <summary>
        /// Even with an explicit Action, the request and response wrapper elements default to the
        /// method name and the method name plus Response. Renaming this method therefore changes
        /// the body of both messages, so clients must be updated together with the contract.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetBusinessUnitsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetBusinessUnitsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.BusinessUnit GetBusinessUnitsById(long id);

        /// <summary>
        /// The host stamps ReplyAction on the response message. Like every other operation in this
        /// contract, it mirrors the request Action with a Response suffix, so a new lookup added
        /// here should keep both strings in step with its method name.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCancellationReasonsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCancellationReasonsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CancellationReason GetCancellationReasonsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningRefusalTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningRefusalTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CleaningRefusalType GetCleaningRefusalTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CleaningType GetCleaningTypesById(long id);

        /// <summary>
        /// OperationContract leaves IsOneWay at false, so every operation here is request-reply. A
        /// caller of a lookup such as this one waits for either the serialized entity or a fault
        /// before it continues.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCountriesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCountriesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Country GetCountriesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCountryTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCountryTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CountryType GetCountryTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTerminalsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTerminalsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CreditCardTerminal GetCreditCardTerminalsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CreditCardType GetCreditCardTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCreditLimitsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCreditLimitsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CreditLimit GetCreditLimitsById(long id);

        /// <summary>
        /// The id is a 64-bit long and the contract puts no range on it. Zero or negative values
        /// reach the host as sent, and any check on them happens on the service side.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCurrenciesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCurrenciesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Currency GetCurrenciesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCustomFieldsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCustomFieldsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.CustomField GetCustomFieldsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDayTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDayTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.DayType GetDayTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDepartmentsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDepartmentsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Department GetDepartmentsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDiscountsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDiscountsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Discount GetDiscountsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDocumentTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDocumentTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.DocumentType GetDocumentTypesById(long id);

        /// <summary>
        /// Dispatch goes by Action, so the order of declarations has no effect on routing. The
        /// lookups are listed by entity type name, which lets a new one be inserted where its type
        /// name falls without touching the others.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetEntityTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetEntityTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.EntityType GetEntityTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetEntryGoalsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetEntryGoalsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.EntryGoal GetEntryGoalsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetEventTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetEventTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.EventType GetEventTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetExposuresById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetExposuresByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Exposure GetExposuresById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDevicesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDevicesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.ExternalDevice GetExternalDevicesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDeviceInterfacesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDeviceInterfacesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.ExternalDeviceInterface GetExternalDeviceInterfacesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetFiscalPrintersById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetFiscalPrintersByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.FiscalPrinter GetFiscalPrintersById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetGeoCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetGeoCodesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.GeoCode GetGeoCodesById(long id);

        /// <summary>
        /// The returned entity is serialized into the reply body. Every member reachable from it
        /// must be serializable by the serializer the endpoint uses. Otherwise the call fails while
        /// the reply is being written, after the lookup itself has already run.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetGuaranteeKindsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetGuaranteeKindsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.GuaranteeKind GetGuaranteeKindsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetGuestClassesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetGuestClassesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.GuestClass GetGuestClassesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetInvoiceTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetInvoiceTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.InvoiceType GetInvoiceTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetLanguagesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetLanguagesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Language GetLanguagesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetLoadSegmentsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetLoadSegmentsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.LoadSegment GetLoadSegmentsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetLocationsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetLocationsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Location GetLocationsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetManualRateChangeReasonsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetManualRateChangeReasonsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.ManualRateChangeReason GetManualRateChangeReasonsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetMarketSegmentsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetMarketSegmentsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.MarketSegment GetMarketSegmentsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetOpenCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetOpenCodesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.OpenCode GetOpenCodesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPackagesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPackagesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Package GetPackagesById(long id);

        /// <summary>
        /// The Action, the ReplyAction and the method name all keep the same wording, PointOfSales.
        /// Any rename has to change all three consistently, because the strings and the wrapper
        /// element names must still agree with what deployed clients send and expect.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPointOfSalesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPointOfSalesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.PointOfSale GetPointOfSalesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPrintableFormsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPrintableFormsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.PrintableForm GetPrintableFormsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPropertiesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPropertiesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Property GetPropertiesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRatesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRatesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Rate GetRatesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRepairTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRepairTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.RepairType GetRepairTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetReportsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetReportsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Report GetReportsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRevenueTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRevenueTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.RevenueType GetRevenueTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Room GetRoomsById(long id);

        /// <summary>
        /// Room, RoomType, RoomTypeCategory and RoomTypeClass each have their own operation with a
        /// distinct Action. Each call returns a single entity of the named type, and the contract
        /// defines no combined fetch across these types.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.RoomType GetRoomTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeCategoriesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeCategoriesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.RoomTypeCategory GetRoomTypeCategoriesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeClassesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeClassesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.RoomTypeClass GetRoomTypeClassesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetSeasonCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetSeasonCodesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.SeasonCode GetSeasonCodesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetServiceGroupsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetServiceGroupsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.ServiceGroup GetServiceGroupsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetServiceItemsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetServiceItemsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.ServiceItem GetServiceItemsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetStandardFolioPocketsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetStandardFolioPocketsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.StandardFolioPocket GetStandardFolioPocketsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTagsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTagsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Tag GetTagsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTagGroupsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTagGroupsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TagGroup GetTagGroupsById(long id);

        /// <summary>
        /// As with every lookup here, the contract carries only the id. Any filtering by caller,
        /// property or date is outside what this signature expresses, and the signature passes no
        /// other context.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTaxDefinitionsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTaxDefinitionsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TaxDefinition GetTaxDefinitionsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTaxSchemasById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTaxSchemasByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TaxSchema GetTaxSchemasById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTrackCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTrackCodesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TrackCode GetTrackCodesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionCodesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TransactionCode GetTransactionCodesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TransactionType GetTransactionTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypeGroupsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypeGroupsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.TransactionTypeGroup GetTransactionTypeGroupsById(long id);

        /// <summary>
        /// Each lookup names its return type with a fully qualified entity type instead of a using
        /// directive. The signatures therefore stay unambiguous where entity names could clash
        /// across namespaces, such as the Store type returned further down.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetVisaTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetVisaTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.VisaType GetVisaTypesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetVisitPurposesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetVisitPurposesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.VisitPurpose GetVisitPurposesById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetWaitListsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetWaitListsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.WaitList GetWaitListsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetWorkstationsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetWorkstationsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.Workstation GetWorkstationsById(long id);

        /// <summary>
        /// This lookup and the next two return types from the Store and Tasks entity namespaces
        /// rather than Dictionaries. They still use the IDictionaryRegistryService Action prefix,
        /// so they are dispatched through this same contract and endpoint.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetConsumableMaterialsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetConsumableMaterialsByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Store.ConsumableMaterial GetConsumableMaterialsById(long id);

        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetStoresById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetStoresByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Store.Store GetStoresById(long id);

        /// <summary>
        /// The Action and ReplyAction strings carry no version segment, so any change to this
        /// signature is a breaking change for deployed clients. Clients that use the async
        /// counterpart are affected too, because it shares the same Action.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTaskTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTaskTypesByIdResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Tasks.TaskType GetTaskTypesById(long id);

        /// <summary>
        /// This is a search, not an id lookup, and the result is an array serialized as a repeated
        /// element sequence. Nothing in the contract rules out a null array or an empty one, so
        /// callers should handle both. Both query and includeDiscontinued travel as named body
        /// elements, and query may arrive null.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/FindAuthorityOrgans", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/FindAuthorityOrgansResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.AuthorityOrgan[] FindAuthorityOrgans(string query, bool includeDiscontinued);

        /// <summary>
        /// This search takes only the query text. Unlike FindAuthorityOrgans, it has no flag, so
        /// the host alone decides whether any entries are filtered out. Adding a parameter later
        /// changes the request body that existing clients send.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/FindEntranceCheckpoints", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/FindEntranceCheckpointsResponse")]
        [LogOperation]
        Torvitro.HMS.Entities.Dictionaries.EntranceCheckpoint[] FindEntranceCheckpoints(string query);
    }
}
