namespace Torvitro.HMS.BL.Contracts
{
    using System.ServiceModel;

    using Torvitro.HMS.Events;

    using Quirco.Common.Events;

    /// <summary>
    /// Callback side of INotificationService: the server delivers each published event to the
    /// subscribed clients through it.
    /// </summary>
    public interface INotificationServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnEvent(IEvent @event);
    }
}
