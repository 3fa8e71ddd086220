/*
 * Declares a duplex WCF contract through which clients publish events and subscribe to event
 * types, with delivery going back over INotificationServiceCallback.
 */
namespace Torvitro.HMS.BL.Contracts
{
    #region Using Directives

    using System.ServiceModel;

    using Torvitro.HMS.Events;

    using Quirco.Common.Entities.Dictionaries;
    using Quirco.Common.Events;
    using Quirco.Common.Infrastructure.WCF;

    #endregion

    /// <summary>
    /// SessionMode.Required needs a session-capable binding, since the callback channel lives on
    /// that session; each concrete event sent as IEvent must be in the ServiceKnownType list or
    /// serialization fails.
    /// </summary>
    [ServiceContract(
        Namespace = ServiceContractNamespace.Value,
        SessionMode = SessionMode.Required,
        CallbackContract = typeof(INotificationServiceCallback))]
    [FaultContractBehavior]
    [ServiceKnownType(typeof(DictionaryEntityChangedEvent))]
    [ServiceKnownType(typeof(PropertyAvailabilityChangedEvent))]
    [ServiceKnownType(typeof(CurrencyExchangeRateChangedEvent))]
    [ServiceKnownType(typeof(RepairRequestChangedEvent))]
    [ServiceKnownType(typeof(TextMessageEvent))]
    [ServiceKnownType(typeof(AuditEvent))]
    [ServiceKnownType(typeof(ReservationChangedEvent))]
    [ServiceKnownType(typeof(ReservationUpdatedInfo))]
    [ServiceKnownType(typeof(MassReservationsCreatedEvent))]
    [ServiceKnownType(typeof(TaskChangedEvent))]
    [ServiceKnownType(typeof(FolioChangedEvent))]
    [ServiceKnownType(typeof(FiscalizationQueueChangedEvent))]
    public interface INotificationService
    {
        [OperationContract(IsInitiating = true)]
        void Publish(IEvent @event);

        /// <summary>
        /// Event types are named by full type name strings.
        /// </summary>
        [OperationContract(IsInitiating = true)]
        void Subscribe(string[] eventTypeFullNames);

        [OperationContract]
        string Ping();
    }
}
