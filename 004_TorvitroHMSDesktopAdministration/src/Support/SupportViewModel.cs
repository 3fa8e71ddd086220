/*
 * Backs the support screen. It exposes the dictionary registry, the current property and the
 * client configuration for binding. The current property is looked up on each read from the id
 * held by the client security context. Typed message text is sent as a TextMessageEvent through
 * the notification service. A task run on the thread pool does the publishing, and the task
 * manager executes it as a localized operation. A separate command takes an address string, parses
 * it as a URI and launches the Remote Desktop client against its host.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Events;
using Prism.Commands;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using SharpWcf.Configuration;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Torvitro.HMS.Desktop.AdministrationModule.Support
{
    public class SupportViewModel : ViewModel
    {
        readonly ITaskManager _taskManager;
        readonly IClientSecurityContext _clientSecurityContext;
        readonly INotificationServiceAsync _notificationService;
        readonly ClientsConfiguration _clientsConfig;

        private readonly DictionaryRegistry _dictionaries;

        public SupportViewModel(ITaskManager taskManager, DictionaryRegistry dictionaries, IClientSecurityContext clientSecurityContext, INotificationServiceAsync notificationService, ClientsConfiguration clientsConfig)
        {
            _taskManager = taskManager;
            _clientSecurityContext = clientSecurityContext;
            _notificationService = notificationService;
            _clientsConfig = clientsConfig;
            _dictionaries = dictionaries;
        }

        public DictionaryRegistry Dictionaries { get { return _dictionaries; } }

        /// <summary>
        /// This is recomputed on every get and raises no change notification, so a new
        /// CurrentPropertyId appears only when a binding reads the property again.
        /// </summary>
        public Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.PropertyViewModel CurrentProperty { get { return (Dictionaries.Property.Get(_clientSecurityContext.CurrentPropertyId)); } }
        public ClientsConfiguration ClientsConfig { get { return _clientsConfig; } }

        private string _messageText;

        public string MessageText
        {
            get { return _messageText; }
            set
            {
                // No equality check is made, so assigning the same text still raises a
                // notification.
                _messageText = value;
                OnPropertyChanged("MessageText");
            }
        }

        private NamedCommand _cmdSendMessage;
        public NamedCommand CmdSendMessage
        {
            get
            {
                // Created on first access and then cached, so bindings always see the same command
                // instance.
                return _cmdSendMessage ??
                       (_cmdSendMessage = new NamedCommand(SimpleLocalizerMixin.Loc("Send"), new DelegateCommand(CmdSendMessageExecute)).WithKind(CommandKind.Save));
            }
        }

        private void CmdSendMessageExecute()
        {
            _taskManager.Execute(new Operation(SimpleLocalizerMixin.Loc("Sending message"), Task.Run(() =>
            {
                // The sender name and _messageText are read when the task runs, not when the
                // command fires.
                _notificationService.Publish(new TextMessageEvent(Thread.CurrentPrincipal.Identity.Name, _messageText));
            }), false));
        }

        private NamedCommand _cmdLaunchRdp;
        public NamedCommand CmdLaunchRdp
        {
            get
            {
                // The generic DelegateCommand passes the bound command parameter as the address
                // string.
                return _cmdLaunchRdp ?? (_cmdLaunchRdp = new NamedCommand(SimpleLocalizerMixin.Loc("RDP"), new DelegateCommand<string>(CmdLaunchRdpExecute)));
            }
        }

        private void CmdLaunchRdpExecute(string address)
        {
            // An address that is not an absolute URI makes the Uri constructor throw.
            var uri = new Uri(address);
            Process.Start("mstsc.exe", "/v:" + uri.Host);
        }
    }
}
