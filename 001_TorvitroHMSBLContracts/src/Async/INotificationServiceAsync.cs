using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Events;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.BL.Contracts.Async
{

    /// <summary>
    /// Requires a session, because the callback contract needs the duplex channel that the session
    /// keeps open.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example", SessionMode = SessionMode.Required, CallbackContract = typeof(INotificationServiceCallback))]
    public interface INotificationServiceAsync : INotificationService
    {

        /// <summary>
        /// Has no OperationContract attribute of its own, so it is not exposed as a separate
        /// operation by this interface.
        /// </summary>
        System.Threading.Tasks.Task PublishAsync(IEvent @event);
    }
}
