/*
 * Provides the shared login flow for the login and lock screens. The constructor prefills Login
 * and Password from the credentials provider. CmdLogin pushes the typed values into a
 * StaticCredentialsProvider, runs LoginAsync through the task manager, and hands the principal to
 * the subclass's OnSuccessfulLogin. Any failure goes to OnLoginException, which clears IsBusy and
 * shows an error notification chosen by the exception type. IsBusy is set before each attempt and
 * must be cleared by whichever handler runs.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Login
{
    using System;
    using System.Configuration;
    using ConfigurationManager = System.Configuration.ConfigurationManager;
    using System.ServiceModel;
    using System.ServiceModel.Security;

    using Common.Logging;

    using Prism.Commands;
    using Prism.Events;

    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.Desktop.Infrastructure.Security;
    using Torvitro.HMS.Events;

    using Quirco.Common.Infrastructure.Configuration;
    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Infrastructure.ServiceClient;
    using Quirco.Common.Mvvm.Notifications;
    using Quirco.SimpleLocalizer;
    using Quirco.Common.Mvvm.ViewModels;

    public abstract class BaseLoginViewModel : ViewModel
    {
        protected readonly IAuthenticationServiceAsync AuthenticationService;
        protected readonly IEventAggregator EventAggregator;
        protected readonly ITaskManager TaskManager;
        private DelegateCommand _cmdLogin;
        protected readonly IConfigurationProvider Configuration;

        private readonly NotificationsManager _notifications;
        private readonly IUserCredentialsProvider _credentialsProvider;
        private string _login;
        private string _password;
        private bool _isBusy;
        private decimal? _torvitroTextFontSize;
        
        /// <summary>
        /// The logger is static, so every login and lock view model shares it.
        /// </summary>
        protected static ILog Log = LogManager.GetLogger<LoginViewModel>();
      
        public BaseLoginViewModel(
            IAuthenticationServiceAsync authenticationService, 
            IEventAggregator eventAggregator, 
            ITaskManager taskManager,
            IUserCredentialsProvider credentialsProvider,
            IConfigurationProvider configuration,
            NotificationsManager notifications)
        {
            this.AuthenticationService = authenticationService;
            this.EventAggregator = eventAggregator;
            this.TaskManager = taskManager;
            this._credentialsProvider = credentialsProvider;
            this.Configuration = configuration;
            this._notifications = notifications;
            var userCredentials = credentialsProvider.GetCredentials();
            // When the provider has no stored credentials, both fields stay null.
            if (userCredentials != null)
            {
                _login = userCredentials.Login;
                _password = userCredentials.Password;
            }
        }

        public bool IsUserNamePasswordEnabled
        {
            // This is read on every get, so a subclass that changes
            // Configuration.AuthenticationMode must raise a change for this property itself.
            get { return Configuration.AuthenticationMode == ClientAuthenticationMode.UserNamePassword; }
        }

        /// <summary>
        /// Called when LoginAsync succeeds; implementations are responsible for setting IsBusy back
        /// to false.
        /// </summary>
        protected abstract void OnSuccessfulLogin(BL.Contracts.Security.TorvitroPrincipal principal);

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged(() => IsBusy);
            }
        }

        public string Login
        {
            get { return _login; }
            set
            {
                _login = value;
                OnPropertyChanged(() => Login);
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(()=>Password);
            }
        }

        public DelegateCommand CmdLogin
        {
            get
            {
                return _cmdLogin ?? (_cmdLogin = new DelegateCommand(CmdLoginExecute));
            }
        }

        public string TorvitroText
        {
            get
            {
                // If the app setting is absent, the three-line default is used, with a line break
                // between each word.
                return ConfigurationManager.AppSettings["TorvitroText"] ?? "Hospitality\nManagement\nSystem";
            }
        }

        public decimal TorvitroTextFontSize
        {
            get
            {
                if (_torvitroTextFontSize == null)
                {
                    var data = ConfigurationManager.AppSettings["TorvitroTextFontSize"];
                    // Parsed once and then cached. If the setting is absent the value is 17; a
                    // value that is not a valid decimal makes decimal.Parse throw on first read.
                    _torvitroTextFontSize = data != null ? decimal.Parse(data) : 17;
                }
                return _torvitroTextFontSize.Value;
            }
        }

        private void CmdLoginExecute()
        {
            IsBusy = true;

            (this._credentialsProvider as StaticCredentialsProvider)?.SetCredentials(_login, _password);

            // LoginAsync is invoked while this argument is built, which is after the
            // SetCredentials call above, so the provider already holds the typed values when the
            // call starts.
            TaskManager.Execute(
                new Operation<BL.Contracts.Security.TorvitroPrincipal>(
                    SimpleLocalizerMixin.Loc("Logging in"),
                    AuthenticationService.LoginAsync(),
                    true),
                    
                OnSuccessfulLogin,
                OnLoginException);
        }

        protected bool OnLoginException(Exception arg)
        {
            // The security exception is replaced by its inner exception when there is one, so that
            // the checks below test the underlying cause.
            if (arg is MessageSecurityException)
            {
                arg = arg.InnerException ?? arg;
            }

            IsBusy = false;

            // A KnownFault carries a title and message from the server, and these are shown
            // unchanged.
            var fault = arg as FaultException<KnownFault>;
            if (fault != null)
            {
                _notifications.Show(
                    NotificationLevel.Error,
                    fault.Detail.Title,
                    fault.Detail.Message);
            }
            else if (arg is EndpointNotFoundException)
            {
                _notifications.Show(
                    NotificationLevel.Error,
                    SimpleLocalizerMixin.Loc("Connection error"),
                    SimpleLocalizerMixin.Loc("It is impossible to connect to server, try again later"));
            }
            else
            {
                // Only this unclassified case is written to the log; the known fault and the
                // unreachable-endpoint case are only shown to the user.
                _notifications.Show(
                    NotificationLevel.Error,
                    SimpleLocalizerMixin.Loc("An error of enter"),
                    arg.Message + "\n" + SimpleLocalizerMixin.Loc("Ensure client certificate is installed and client and server clocks are in sync"));
                Log.Error("Ошибка входа", arg);
            }
            // Every branch returns true.
            return true;
        }
    }
}
