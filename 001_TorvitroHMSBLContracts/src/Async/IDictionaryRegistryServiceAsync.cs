/*
 * Declares awaitable WCF calls for reading dictionary entries: typed lookups that each take a long
 * id and return one entity class, two Find operations that take a query string and return arrays,
 * and generic operations that name a dictionary by a string and return IEntity<long> values.
 * Nothing here holds state or runs code; a channel built from this interface turns each call into
 * a request message, and the returned task completes with the deserialized reply. The typed calls
 * do not depend on the known-type list, while the generic calls depend on it to rebuild concrete
 * classes from the reply.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.DictionaryRegistry;

namespace Torvitro.HMS.BL.Contracts.Async {
    /// <summary>
    /// Task-based client view of the dictionary registry. It inherits both sync contracts so one
    /// channel type can be used either way. Every Action and ReplyAction repeats the sync
    /// operation's address, so each Task method goes out as that same wire message. Changing a URI
    /// here without the server changes it into an operation the server does not answer. The known
    /// types are the dictionaries the generic calls answer with (those DictionaryRegistry loads).
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.ServiceItemPrice))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.AccessArea))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.BookingSource))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.BusinessUnit))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CancellationReason))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CleaningRefusalType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CleaningType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Country))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CountryType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CreditCardTerminal))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CreditCardType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CreditLimit))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Currency))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.CustomField))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.DayType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Department))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Discount))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.DocumentType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.EntityType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.EntryGoal))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.EventType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Exposure))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.ExternalDevice))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.ExternalDeviceInterface))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.FiscalPrinter))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.GeoCode))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.GuaranteeKind))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.GuestClass))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.InvoiceType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Language))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.LoadSegment))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Location))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.ManualRateChangeReason))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.MarketSegment))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.OpenCode))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Package))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.PointOfSale))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.PrintableForm))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Property))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Rate))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.RepairType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Report))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.RevenueType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Room))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.RoomType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.RoomTypeCategory))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.RoomTypeClass))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.SeasonCode))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.ServiceGroup))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.ServiceItem))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.StandardFolioPocket))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Tag))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TagGroup))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TaxDefinition))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TaxSchema))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TrackCode))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TransactionCode))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TransactionType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.TransactionTypeGroup))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.VisaType))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.VisitPurpose))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.WaitList))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Dictionaries.Workstation))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Store.ConsumableMaterial))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Store.Store))]
    [ServiceKnownType(typeof(Torvitro.HMS.Entities.Tasks.TaskType))]
    [ServiceKnownType(typeof(Quirco.Common.Entities.Security.Role))]
    [ServiceKnownType(typeof(Quirco.Common.Entities.Security.User))]
    public interface IDictionaryRegistryServiceAsync : IDictionaryRegistryService, IDictionaryRegistryService<Quirco.Common.EF.IEntity<long>> {
        // Every typed lookup below builds its Action the same way: the shared prefix, the segment
        // IDictionaryRegistryService, then Get, the plural dictionary name and ById; its
        // ReplyAction is that same string with Response appended. Traced for this line: AccessArea
        // gives GetAccessAreasById and GetAccessAreasByIdResponse. A lookup added here must copy
        // the exact string the server uses, which is not always this pattern applied mechanically
        // to the class name.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetAccessAreasById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetAccessAreasByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.AccessArea> GetAccessAreasByIdAsync(long id);
        // The parameter name id is part of the request body, because WCF writes each argument as
        // an element named after its parameter. Renaming it on this side only means the server no
        // longer finds the value under the name it expects, even though the action still matches.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetBookingSourcesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetBookingSourcesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.BookingSource> GetBookingSourcesByIdAsync(long id);
        // The returned task completes when the reply message arrives. A fault or channel error
        // from the server is raised when the task is awaited, so error handling belongs around the
        // await.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetBusinessUnitsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetBusinessUnitsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.BusinessUnit> GetBusinessUnitsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCancellationReasonsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCancellationReasonsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CancellationReason> GetCancellationReasonsByIdAsync(long id);
        // The declared return type here is the concrete CleaningRefusalType, so this reply can be
        // read without the known-type list. That list matters for the operations near the end of
        // the interface, whose declared result is IEntity<long>.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningRefusalTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningRefusalTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CleaningRefusalType> GetCleaningRefusalTypesByIdAsync(
            long id);
        // CleaningType and CleaningRefusalType are separate operations with separate action
        // strings. Both take a single long, so one entity cannot be fetched through the other's
        // method; the server only ever looks in the dictionary its action names.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCleaningTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CleaningType> GetCleaningTypesByIdAsync(long id);
        // The plural in the action is written out by hand, not derived from the type: Country
        // becomes Countries. A new operation therefore has to copy the server's exact spelling
        // rather than build the string from the class name.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCountriesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCountriesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Country> GetCountriesByIdAsync(long id);
        // Ids are plain longs in every lookup. Nothing in the contract stops a Country key from
        // being passed here in place of a CountryType key; the compiler catches a wrong result
        // type but never a wrong id.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCountryTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCountryTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CountryType> GetCountryTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTerminalsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTerminalsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CreditCardTerminal> GetCreditCardTerminalsByIdAsync(
            long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCreditCardTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CreditCardType> GetCreditCardTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCreditLimitsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCreditLimitsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CreditLimit> GetCreditLimitsByIdAsync(long id);
        // Currency becomes Currencies, the same y-to-ies change as Countries. A spelling such as
        // Currencys would be a different action string from the server's, and the call would no
        // longer reach this lookup.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCurrenciesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCurrenciesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Currency> GetCurrenciesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetCustomFieldsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetCustomFieldsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.CustomField> GetCustomFieldsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDayTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDayTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.DayType> GetDayTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDepartmentsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDepartmentsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Department> GetDepartmentsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDiscountsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDiscountsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Discount> GetDiscountsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDocumentTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDocumentTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.DocumentType> GetDocumentTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetEntityTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetEntityTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.EntityType> GetEntityTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetEntryGoalsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetEntryGoalsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.EntryGoal> GetEntryGoalsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetEventTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetEventTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.EventType> GetEventTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetExposuresById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetExposuresByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Exposure> GetExposuresByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDevicesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDevicesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.ExternalDevice> GetExternalDevicesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDeviceInterfacesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetExternalDeviceInterfacesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.ExternalDeviceInterface>
            GetExternalDeviceInterfacesByIdAsync(long id);
        // Reads the FiscalPrinter dictionary entry only. The fiscalization queue calls sit on a
        // separate contract whose actions use the IFiscalizationService segment rather than this
        // one.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetFiscalPrintersById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetFiscalPrintersByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.FiscalPrinter> GetFiscalPrintersByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetGeoCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetGeoCodesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.GeoCode> GetGeoCodesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetGuaranteeKindsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetGuaranteeKindsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.GuaranteeKind> GetGuaranteeKindsByIdAsync(long id);
        // Class takes -es in the plural, giving GuestClasses; RoomTypeClasses further down follows
        // the same spelling.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetGuestClassesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetGuestClassesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.GuestClass> GetGuestClassesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetInvoiceTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetInvoiceTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.InvoiceType> GetInvoiceTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetLanguagesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetLanguagesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Language> GetLanguagesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetLoadSegmentsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetLoadSegmentsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.LoadSegment> GetLoadSegmentsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetLocationsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetLocationsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Location> GetLocationsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetManualRateChangeReasonsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetManualRateChangeReasonsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.ManualRateChangeReason>
            GetManualRateChangeReasonsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetMarketSegmentsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetMarketSegmentsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.MarketSegment> GetMarketSegmentsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetOpenCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetOpenCodesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.OpenCode> GetOpenCodesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPackagesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPackagesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Package> GetPackagesByIdAsync(long id);
        // The plural here adds s to the whole compound, giving PointOfSales. A more grammatical
        // form such as PointsOfSale would be a different action string from the one this operation
        // sends.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPointOfSalesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPointOfSalesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.PointOfSale> GetPointOfSalesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPrintableFormsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPrintableFormsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.PrintableForm> GetPrintableFormsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetPropertiesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetPropertiesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Property> GetPropertiesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRatesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRatesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Rate> GetRatesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRepairTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRepairTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.RepairType> GetRepairTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetReportsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetReportsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Report> GetReportsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRevenueTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRevenueTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.RevenueType> GetRevenueTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Room> GetRoomsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.RoomType> GetRoomTypesByIdAsync(long id);
        // Category becomes Categories, and Property above becomes Properties. Each irregular
        // plural is fixed in the string and must stay as written.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeCategoriesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeCategoriesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.RoomTypeCategory> GetRoomTypeCategoriesByIdAsync(
            long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeClassesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetRoomTypeClassesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.RoomTypeClass> GetRoomTypeClassesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetSeasonCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetSeasonCodesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.SeasonCode> GetSeasonCodesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetServiceGroupsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetServiceGroupsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.ServiceGroup> GetServiceGroupsByIdAsync(long id);
        // ServiceItem has a typed lookup here. ServiceItemPrice, Role and User are in the
        // known-type list but have no typed lookup in this interface, so through it they can only
        // arrive from the generic IEntity<long> calls.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetServiceItemsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetServiceItemsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.ServiceItem> GetServiceItemsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetStandardFolioPocketsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetStandardFolioPocketsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.StandardFolioPocket> GetStandardFolioPocketsByIdAsync(
            long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTagsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTagsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Tag> GetTagsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTagGroupsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTagGroupsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TagGroup> GetTagGroupsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTaxDefinitionsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTaxDefinitionsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TaxDefinition> GetTaxDefinitionsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTaxSchemasById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTaxSchemasByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TaxSchema> GetTaxSchemasByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTrackCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTrackCodesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TrackCode> GetTrackCodesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionCodesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionCodesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TransactionCode> GetTransactionCodesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TransactionType> GetTransactionTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypeGroupsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTransactionTypeGroupsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.TransactionTypeGroup>
            GetTransactionTypeGroupsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetVisaTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetVisaTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.VisaType> GetVisaTypesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetVisitPurposesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetVisitPurposesByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.VisitPurpose> GetVisitPurposesByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetWaitListsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetWaitListsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.WaitList> GetWaitListsByIdAsync(long id);
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetWorkstationsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetWorkstationsByIdResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.Workstation> GetWorkstationsByIdAsync(long id);
        // ConsumableMaterial lives in the Store namespace rather than Dictionaries, yet its action
        // uses the same IDictionaryRegistryService segment. The CLR namespace of a return type
        // plays no part in the action string.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetConsumableMaterialsById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetConsumableMaterialsByIdResponse")]
        Task<Torvitro.HMS.Entities.Store.ConsumableMaterial> GetConsumableMaterialsByIdAsync(long id);
        // Store is written out in full because Store is both a namespace and a class name in that
        // path. The full path keeps the compiler from resolving the short name to the namespace.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetStoresById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetStoresByIdResponse")]
        Task<Torvitro.HMS.Entities.Store.Store> GetStoresByIdAsync(long id);
        // Every entity in this file is written with its full namespace. Here that also keeps
        // Torvitro.HMS.Entities.Tasks apart from the imported System.Threading.Tasks, which
        // supplies Task<T>.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetTaskTypesById", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetTaskTypesByIdResponse")]
        Task<Torvitro.HMS.Entities.Tasks.TaskType> GetTaskTypesByIdAsync(long id);
        // AuthorityOrgan and EntranceCheckpoint below are not in the known-type list. They do not
        // need to be, because each is the declared element type of its array reply. The arguments
        // travel in declaration order, query then includeDiscontinued, each under its own
        // parameter name.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/FindAuthorityOrgans", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/FindAuthorityOrgansResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.AuthorityOrgan[]> FindAuthorityOrgansAsync(
            string query,
            bool includeDiscontinued);
        // Unlike the search above, this one takes only the query string and has no
        // includeDiscontinued flag. The two searches therefore cannot share one call shape.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/FindEntranceCheckpoints", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/FindEntranceCheckpointsResponse")]
        Task<Torvitro.HMS.Entities.Dictionaries.EntranceCheckpoint[]> FindEntranceCheckpointsAsync(
            string query);
        // Takes no arguments, so the request carries only an empty body wrapper. The reply is a
        // plain string array, which the serializer reads without any known types.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetAllDefinitions", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetAllDefinitionsResponse")]
        Task<string[]> GetAllDefinitionsAsync();
        // The reply is an array of DictionaryDefinition closed over IEntity<long>, the same type
        // argument the inherited generic contract is closed over. Any IEntity<long> value inside
        // the reply is rebuilt as its concrete class only if that class appears in the
        // ServiceKnownType list. An entity class missing from the list makes the whole reply fail
        // to deserialize on the client.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaries", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDictionariesResponse")]
        Task<DictionaryDefinition<Quirco.Common.EF.IEntity<long>>[]> GetDictionariesAsync(
            string[] dictionaryTypes);
        // One operation covers every dictionary: the string picks the dictionary and the long
        // picks the entry. The result is typed IEntity<long>, so the caller casts the awaited
        // value to the class it expects, and a wrong cast throws InvalidCastException. The actual
        // class still has to be listed as a known type.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValue", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValueResponse")]
        Task<Quirco.Common.EF.IEntity<long>> GetDictionaryValueAsync(string dictionaryType, long id);
        // Both arguments are strings, so swapping dictionaryType and code still compiles. Each
        // value would then be sent under the other's element name, so the order must stay
        // dictionaryType, then code.
        [OperationContract(Action = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValueByCode", ReplyAction = "http://jalbebex.com/IDictionaryRegistryService/GetDictionaryValueByCodeResponse")]
        Task<Quirco.Common.EF.IEntity<long>> GetDictionaryValueByCodeAsync(
            string dictionaryType,
            string code);
    }
}
