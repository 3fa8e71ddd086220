namespace Torvitro.HMS.BL.Contracts
{
    using System.ServiceModel;

    using Torvitro.HMS.Events;

    using Quirco.Common.Events;

    /// <summary>
    /// Callback side of INotificationService: the server delivers each published event to the
    /// subscribed clients through it. The known types are those INotificationService declares and
    /// every other event the desktop subscribes to.
    /// </summary>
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
    [ServiceKnownType(typeof(RoomStatusChangedEvent))]
    public interface INotificationServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnEvent(IEvent @event);
    }
}
