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
        /// Task-based twin of Publish with its Action and ReplyAction, so it can be called through a
        /// channel proxy.
        /// </summary>
        [OperationContract(Action = "http://services.example/INotificationService/Publish", ReplyAction = "http://services.example/INotificationService/PublishResponse")]
        System.Threading.Tasks.Task PublishAsync(IEvent @event);
    }
}
