/*
 * Declares the Task-based client view of the infrastructure service. It inherits the synchronous
 * IInfrastructureService contract and adds an awaitable twin for the operations listed here. Each
 * twin has an explicit Action and ReplyAction with the IInfrastructureService prefix and the sync
 * operation name. A channel built on this interface therefore sends and expects the same messages
 * as the sync contract, so the service needs no separate async implementation. The twins share no
 * state, and each call is an independent request and reply.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Entities.Logging;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata;
using Torvitro.HMS.HiLevelLog;
using Torvitro.HMS.BL.Contracts.Infrastructure;

namespace Torvitro.HMS.BL.Contracts.Async
{

    /// <summary>
    /// Because it derives from IInfrastructureService, a channel created for this interface also
    /// exposes the inherited sync operations, so blocking and awaited calls can be mixed on one
    /// proxy.
    /// </summary>
    [ServiceContract()]
    public interface IInfrastructureServiceAsync : IInfrastructureService
    {
        /// <summary>
        /// Returns only the matching entries; when the caller also needs a total count,
        /// GetEntityChangeLogWithTotalCountAsync takes the same LoggingFilter.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetEntityChangeLog", ReplyAction = "http://services.example/IInfrastructureService/GetEntityChangeLogResponse")]
        Task<List<BaseEntityChangeLogEntry>> GetEntityChangeLogAsync(LoggingFilter filter);

        /// <summary>
        /// Takes the same LoggingFilter as GetEntityChangeLogAsync, but the reply is a single DTO,
        /// so the entries and the total count arrive in one round trip.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetEntityChangeLogWithTotalCount", ReplyAction = "http://services.example/IInfrastructureService/GetEntityChangeLogWithTotalCountResponse")]
        Task<EntityChangeLogEntriesWithTotalCountDto> GetEntityChangeLogWithTotalCountAsync(LoggingFilter filter);

        /// <summary>
        /// Takes no arguments and returns no data, so the Task only signals completion or carries a
        /// fault from the service.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/UpdateReserveMasterPayments", ReplyAction = "http://services.example/IInfrastructureService/UpdateReserveMasterPaymentsResponse")]
        Task UpdateReserveMasterPaymentsAsync();

        /// <summary>
        /// Same shape as UpdateReserveMasterPaymentsAsync, so awaiting it is the only way to see
        /// that the update finished or failed.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/UpdateTarificatorPayments", ReplyAction = "http://services.example/IInfrastructureService/UpdateTarificatorPaymentsResponse")]
        Task UpdateTarificatorPaymentsAsync();

        /// <summary>
        /// Takes a key pattern and returns a list, so any number of stored entries, including none,
        /// can come back; GetKeyValueByKeyAsync is the single-key lookup.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetKeyValueByKeyLike", ReplyAction = "http://services.example/IInfrastructureService/GetKeyValueByKeyLikeResponse")]
        Task<List<KeyValueStorage>> GetKeyValueByKeyLikeAsync(string keyPattern);

        /// <summary>
        /// Exact-key counterpart of GetKeyValueByKeyLikeAsync, returning one KeyValueStorage
        /// instead of a list.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetKeyValueByKey", ReplyAction = "http://services.example/IInfrastructureService/GetKeyValueByKeyResponse")]
        Task<KeyValueStorage> GetKeyValueByKeyAsync(string key);

        /// <summary>
        /// Sends a list of KeyValueStorage and receives a list in the same round trip, so the
        /// caller gets the service's copy of the entries back.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/SaveKeyValues", ReplyAction = "http://services.example/IInfrastructureService/SaveKeyValuesResponse")]
        Task<List<KeyValueStorage>> SaveKeyValuesAsync(List<KeyValueStorage> values);

        /// <summary>
        /// bytesCount is the only input, and the reply is a raw byte array.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/TestSpeed", ReplyAction = "http://services.example/IInfrastructureService/TestSpeedResponse")]
        Task<byte[]> TestSpeedAsync(int bytesCount);

        /// <summary>
        /// Unlike the change-log calls it takes no filter, so the service alone decides which
        /// LogEntry items are returned.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetLogEntries", ReplyAction = "http://services.example/IInfrastructureService/GetLogEntriesResponse")]
        Task<List<LogEntry>> GetLogEntriesAsync();

        /// <summary>
        /// Импортирует бронирования в BL из excel файла в формате *.xlsx
        /// </summary>
        /// <param name="request">Запрос на импорт бронирований</param>
        /// <returns>Отчет об ошибках</returns>
        [OperationContract(Action = "http://services.example/IInfrastructureService/ImportBookingsFromExcel", ReplyAction = "http://services.example/IInfrastructureService/ImportBookingsFromExcelResponse")]
        Task<ImportReport> ImportBookingsFromExcelAsync(ImportBookingsRequest request);

        /// <summary>
        /// Возвращает метаданные набора разделов инфраструктуры
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetInfrastructureMetadata", ReplyAction = "http://services.example/IInfrastructureService/GetInfrastructureMetadataResponse")]
        Task<ModuleDescription[]> GetInfrastructureMetadataAsync();

        /// <summary>
        /// Возвращает указанный раздел инфраструктуры
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetInfrastructureSection", ReplyAction = "http://services.example/IInfrastructureService/GetInfrastructureSectionResponse")]
        Task<InfrastructureSection> GetInfrastructureSectionAsync(string moduleId);

        /// <summary>
        /// Выполняет указанную команду над указанным разделом инфраструктуры
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/ExecuteInfrastructureCommand", ReplyAction = "http://services.example/IInfrastructureService/ExecuteInfrastructureCommandResponse")]
        Task<InfrastructureSection> ExecuteInfrastructureCommandAsync(string moduleId, InfrastructureCommand command);

        /// <summary>
        /// The reply is a plain string array rather than typed module descriptions.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetClientModulesToLoad", ReplyAction = "http://services.example/IInfrastructureService/GetClientModulesToLoadResponse")]
        Task<string[]> GetClientModulesToLoadAsync();

        /// <summary>
        /// Looks up an AuthorityOrgan by numeric id; AuthorityOrganGetByCodeAsync reaches the same
        /// entity type by its string code.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/AuthorityOrganGetById", ReplyAction = "http://services.example/IInfrastructureService/AuthorityOrganGetByIdResponse")]
        Task<AuthorityOrgan> AuthorityOrganGetByIdAsync(long id);

        /// <summary>
        /// Code-based counterpart of AuthorityOrganGetByIdAsync, returning one AuthorityOrgan.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/AuthorityOrganGetByCode", ReplyAction = "http://services.example/IInfrastructureService/AuthorityOrganGetByCodeResponse")]
        Task<AuthorityOrgan> AuthorityOrganGetByCodeAsync(string code);

        /// <summary>
        /// Id-based lookup returning one EntranceCheckpoint; this interface declares no code-based
        /// variant.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/EntranceCheckpointGetById", ReplyAction = "http://services.example/IInfrastructureService/EntranceCheckpointGetByIdResponse")]
        Task<EntranceCheckpoint> EntranceCheckpointGetByIdAsync(long id);

        /// <summary>
        /// Sends one HiLevelLogRequest and receives the matching entries as an array rather than a
        /// list.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetHiLevelLogEntries", ReplyAction = "http://services.example/IInfrastructureService/GetHiLevelLogEntriesResponse")]
        Task<HiLevelLogEntry[]> GetHiLevelLogEntriesAsync(HiLevelLogRequest request);

        /// <summary>
        /// Sends one entry and receives one entry. This call's name covers both create and update,
        /// while AddHiLevelLogEntryAsync covers adding only.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/HiLevelLogCreateOrUpdate", ReplyAction = "http://services.example/IInfrastructureService/HiLevelLogCreateOrUpdateResponse")]
        Task<HiLevelLogEntry> HiLevelLogCreateOrUpdateAsync(HiLevelLogEntry entry);

        /// <summary>
        /// Add-only counterpart of HiLevelLogCreateOrUpdateAsync, with the same one-entry-in,
        /// one-entry-out shape.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/AddHiLevelLogEntry", ReplyAction = "http://services.example/IInfrastructureService/AddHiLevelLogEntryResponse")]
        Task<HiLevelLogEntry> AddHiLevelLogEntryAsync(HiLevelLogEntry entry);

        /// <summary>
        /// Both the date argument and the result are nullable, so callers may leave out the date
        /// and must handle a null rate in the reply.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetExchangeRate", ReplyAction = "http://services.example/IInfrastructureService/GetExchangeRateResponse")]
        Task<decimal?> GetExchangeRateAsync(long propertyId, string currencyCode, System.DateTime? date);

        /// <summary>
        /// Matches on a system id, a type's full name and a value, and returns a list, so several
        /// ExternalId records can be returned for one value.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetEntityIdsByValue", ReplyAction = "http://services.example/IInfrastructureService/GetEntityIdsByValueResponse")]
        Task<List<ExternalId>> GetEntityIdsByValueAsync(string systemId, string typeFullName, string value);

        /// <summary>
        /// Takes no arguments and returns a list of UserProfile.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetGuestRegistrationResponsiblePersons", ReplyAction = "http://services.example/IInfrastructureService/GetGuestRegistrationResponsiblePersonsResponse")]
        Task<List<UserProfile>> GetGuestRegistrationResponsiblePersonsAsync();

        /// <summary>
        /// forceProfileIds is passed as an array of profile ids together with the request; the
        /// reply has the same UserProfile list type as GetGuestRegistrationResponsiblePersonsAsync.
        /// </summary>
        [OperationContract(Action = "http://services.example/IInfrastructureService/GetAllActiveUserProfiles", ReplyAction = "http://services.example/IInfrastructureService/GetAllActiveUserProfilesResponse")]
        Task<List<UserProfile>> GetAllActiveUserProfilesAsync(long[] forceProfileIds);
    }
}
