/*
 * Declares the WCF contract for a mixed set of back-office operations: reading entity change logs
 * with or without a total count, triggering payment updates, reading and saving key-value entries,
 * module metadata and commands, dictionary lookups, high-level log entries, exchange rates,
 * external id lookups and user profile lists. Each operation carries [LogOperation], and
 * ExecuteInfrastructureCommand is the only one that declares a KnownFault fault contract. The
 * interface holds no state and sets no order between calls.
 */
namespace Torvitro.HMS.BL.Contracts
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using Torvitro.HMS.BL.Contracts.Infrastructure;
    using Torvitro.HMS.BL.Contracts.Infrastructure.Metadata;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Dictionaries;
    using Torvitro.HMS.HiLevelLog;

    using Quirco.Common.Entities.Logging;
    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.WCF;
    using Quirco.Common.Infrastructure.WCF.Logging;

    #endregion

    /// <summary>
    /// The namespace comes from the shared ServiceContractNamespace.Value constant, and client and
    /// server must use the same value because WCF matches message actions by contract namespace.
    /// </summary>
    [ServiceContract(Namespace = ServiceContractNamespace.Value)]
    [FaultContractBehavior]
    public interface IInfrastructureService
    {
        /// <summary>
        /// Получить журнал изменения сущности.
        /// </summary>
        /// <param name="filter">Фильтр.</param>
        /// <returns>Журнал изменения сущности.</returns>
        [OperationContract]
        [LogOperation]
        List<BaseEntityChangeLogEntry> GetEntityChangeLog(LoggingFilter filter);

        /// <summary>
        /// Получить журнал изменения сущности.
        /// </summary>
        /// <param name="filter">Фильтр.</param>
        /// <returns>Журнал изменения сущности.</returns>
        [OperationContract]
        [LogOperation]
        EntityChangeLogEntriesWithTotalCountDto GetEntityChangeLogWithTotalCount(LoggingFilter filter);

        /// <summary>
        /// This and UpdateTarificatorPayments take no arguments and return nothing, so what they
        /// update is decided on the server and a caller sees an error only as a fault.
        /// </summary>
        [OperationContract]
        [LogOperation]
        void UpdateReserveMasterPayments();

        [OperationContract]
        [LogOperation]
        void UpdateTarificatorPayments();

        /// <summary>
        /// Получить значения по маске.
        /// </summary>
        /// <param name="keyPattern">Маска.</param>
        /// <returns>Значения по маске.</returns>
        [OperationContract]
        [LogOperation]
        List<KeyValueStorage> GetKeyValueByKeyLike(string keyPattern);

        /// <summary>
        /// Получить значение по ключу.
        /// </summary>
        /// <param name="key">Ключ.</param>
        /// <returns>Значение.</returns>
        [OperationContract]
        [LogOperation]
        KeyValueStorage GetKeyValueByKey(string key);

        /// <summary>
        /// Сохранить значения.
        /// </summary>
        /// <param name="values">Списко пар значений ключ-значение.</param>
        /// <returns>Сохраненные значения.</returns>
        [OperationContract]
        [LogOperation]
        List<KeyValueStorage> SaveKeyValues(List<KeyValueStorage> values);

        /// <summary>
        /// Takes a byte count and returns a byte array, so the size of each reply is set by the
        /// caller's argument.
        /// </summary>
        [OperationContract]
        [LogOperation]
        byte[] TestSpeed(int bytesCount);

        [OperationContract]
        [LogOperation]
        List<LogEntry> GetLogEntries();

        [OperationContract]
        [LogOperation]
        ImportReport ImportBookingsFromExcel(ImportBookingsRequest request);

        #region Metadata

        [OperationContract]
        [LogOperation]
        ModuleDescription[] GetInfrastructureMetadata();

        /// <summary>
        /// This and ExecuteInfrastructureCommand address a module by its string id and both return
        /// an InfrastructureSection.
        /// </summary>
        [OperationContract]
        [LogOperation]
        InfrastructureSection GetInfrastructureSection(string moduleId);

        /// <summary>
        /// The only operation here that can report a KnownFault, so a failing command reaches the
        /// client as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        InfrastructureSection ExecuteInfrastructureCommand(string moduleId, InfrastructureCommand command);

        [OperationContract]
        [LogOperation]
        string[] GetClientModulesToLoad();

        #endregion

        #region Dictionaries

        /// <summary>
        /// These dictionary lookups, by id or by code, each return a single entity rather than a
        /// list.
        /// </summary>
        [OperationContract]
        [LogOperation]
        AuthorityOrgan AuthorityOrganGetById(long id);

        [OperationContract]
        [LogOperation]
        AuthorityOrgan AuthorityOrganGetByCode(string code);

        [OperationContract]
        [LogOperation]
        EntranceCheckpoint EntranceCheckpointGetById(long id);

        #endregion

        #region Hi-Level log

        [OperationContract]
        [LogOperation]
        HiLevelLogEntry[] GetHiLevelLogEntries(HiLevelLogRequest request);

        /// <summary>
        /// HiLevelLogCreateOrUpdate and AddHiLevelLogEntry both take and return a single
        /// HiLevelLogEntry.
        /// </summary>
        [OperationContract]
        [LogOperation]
        HiLevelLogEntry HiLevelLogCreateOrUpdate(HiLevelLogEntry entry);

        [OperationContract]
        [LogOperation]
        HiLevelLogEntry AddHiLevelLogEntry(HiLevelLogEntry entry);

        #endregion

        /// <summary>
        /// The nullable return allows for a missing rate; the null default for date is a C#
        /// compile-time value, so it applies only to callers compiling against this interface and
        /// is sent as null when omitted.
        /// </summary>
        [OperationContract]
        [LogOperation]
        decimal? GetExchangeRate(long propertyId, string currencyCode, DateTime? date = null);

        /// <summary>
        /// All three keys are strings, and the list result allows zero or more matches.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<ExternalId> GetEntityIdsByValue(string systemId, string typeFullName, string value);

        [OperationContract]
        [LogOperation]
        List<UserProfile> GetGuestRegistrationResponsiblePersons();

        /// <summary>
        /// forceProfileIds defaults to null for callers compiling against this interface, in which
        /// case no ids are sent.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<UserProfile> GetAllActiveUserProfiles(long[] forceProfileIds = null);
    }
}
