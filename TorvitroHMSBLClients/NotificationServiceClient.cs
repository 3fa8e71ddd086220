using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.ServiceClient;
using SharpWcf;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Events;

namespace Torvitro.HMS.BL.Clients
{
    /// <summary>
    /// Duplex session with the notification service. Remembers the events subscribed to, so a new
    /// session (after a server restart) can subscribe to them again.
    /// </summary>
    public class NotificationServiceClient : INotificationServiceAsync
    {
        private readonly ClientFactory _clientFactory;
        private readonly INotificationServiceCallback _callback;
        private readonly IUserCredentialsProvider _credentialsProvider;
        private readonly HashSet<string> _subscriptions = new HashSet<string>();
        private readonly object _locker = new object();
        private INotificationServiceAsync _channel;

        public NotificationServiceClient(ClientFactory clientFactory, INotificationServiceCallback callback, IUserCredentialsProvider credentialsProvider)
        {
            _clientFactory = clientFactory;
            _callback = callback;
            _credentialsProvider = credentialsProvider;
        }

        private INotificationServiceAsync Channel
        {
            get
            {
                lock (_locker)
                {
                    var communicationObject = _channel as ICommunicationObject;
                    if (_channel == null || communicationObject.State == CommunicationState.Faulted || communicationObject.State == CommunicationState.Closed)
                    {
                        var credentials = _credentialsProvider.GetCredentials();
                        var userName = credentials == null ? null : new NetworkCredential(credentials.Login, credentials.Password);
                        _channel = _clientFactory.CreateDuplexChannelFactory<INotificationServiceAsync>(_callback, userName).CreateChannel();
                        // A channel that replaces a lost one (the server restarted) starts its session
                        // as the contract allows, with Subscribe, not Ping: it subscribes again to every
                        // event subscribed so far.
                        if (communicationObject != null)
                            _channel.Subscribe(_subscriptions.ToArray());
                    }
                    return _channel;
                }
            }
        }

        public void Publish(IEvent @event)
        {
            Channel.Publish(@event);
        }

        public Task PublishAsync(IEvent @event)
        {
            return Channel.PublishAsync(@event);
        }

        public void Subscribe(string[] eventTypeFullNames)
        {
            lock (_locker)
            {
                foreach (var name in eventTypeFullNames)
                    _subscriptions.Add(name);
            }
            Channel.Subscribe(eventTypeFullNames);
        }

        /// <summary>
        /// The session id of the server; a different id means the server has restarted. A failed
        /// ping drops the channel (a session the server has shut down leaves it open but unusable),
        /// so the next call makes a new one. A ping refused because the channel is closing the
        /// session the server has shut down fails as a communication failure too.
        /// </summary>
        public string Ping()
        {
            var channel = Channel;
            try
            {
                return channel.Ping();
            }
            catch (CommunicationException)
            {
                ((ICommunicationObject)channel).Abort();
                throw;
            }
            catch (InvalidOperationException e) when (((ICommunicationObject)channel).State != CommunicationState.Created)
            {
                ((ICommunicationObject)channel).Abort();
                throw new CommunicationException(e.Message, e);
            }
        }

        /// <summary>
        /// Opens a new session and subscribes again to every event subscribed so far.
        /// </summary>
        public void ReSubscribeToEvents()
        {
            string[] names;
            lock (_locker)
            {
                (_channel as ICommunicationObject)?.Abort();
                _channel = null;
                names = _subscriptions.ToArray();
            }
            if (names.Length > 0)
                Channel.Subscribe(names);
        }
    }
}
