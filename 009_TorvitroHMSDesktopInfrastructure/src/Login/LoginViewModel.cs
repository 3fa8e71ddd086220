/*
 * Drives the main login screen, which also attempts login automatically under Windows or
 * certificate authentication. The automatic attempt starts from the constructor through the task
 * manager. If it fails under Windows mode, the view switches to user name and password entry
 * without showing an error; under certificate mode it falls back to the base error handling. A
 * successful login sets the thread principal if none is present and publishes LoggedInEvent with
 * true as the second payload argument.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Login
{
    using System;
    using System.Security.Principal;
    using System.Threading;

    using Prism.Events;

    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.Desktop.Infrastructure.Events;

    using Quirco.Common.Infrastructure.Configuration;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Infrastructure.ServiceClient;
    using Quirco.Common.Mvvm.Notifications;
    using Quirco.SimpleLocalizer;

    public class LoginViewModel : BaseLoginViewModel
    {
        public LoginViewModel(
            IAuthenticationServiceAsync authenticationService,
            IEventAggregator eventAggregator,
            ITaskManager taskManager,
            IUserCredentialsProvider credentialsProvider,
            IConfigurationProvider configuration,
            NotificationsManager notifications)
            : base(
                 authenticationService,
                 eventAggregator,
                 taskManager,
                 credentialsProvider,
                 configuration,
                 notifications)
        {
            // In user name and password mode nothing starts automatically, and the user must
            // invoke CmdLogin.
            if (configuration.AuthenticationMode == ClientAuthenticationMode.Windows ||
                configuration.AuthenticationMode == ClientAuthenticationMode.Certificate)
            {
                TryAutoLogin();
            }
        }

        private void TryAutoLogin()
        {
            IsBusy = true;
            TaskManager.Execute(
                new Operation<BL.Contracts.Security.TorvitroPrincipal>(
                    SimpleLocalizerMixin.Loc("Loggin in with the parameters of the current user"),
                    AuthenticationService.LoginAsync(),
                    false),
                OnSuccessfulLogin,
                OnAutoLoginException);
        }

        private bool OnAutoLoginException(Exception exc)
        {
            IsBusy = false;
            if (Configuration.AuthenticationMode == ClientAuthenticationMode.Windows)
            {
                // This changes the shared configuration itself, so IsUserNamePasswordEnabled now
                // returns true. The explicit notification makes the bound input fields become
                // enabled.
                Configuration.AuthenticationMode = ClientAuthenticationMode.UserNamePassword;
                OnPropertyChanged(() => IsUserNamePasswordEnabled);
                return true;
            }
            // Certificate failures get the same notifications as a manual login, including the
            // hint about certificates and clock sync.
            return OnLoginException(exc);
        }

        protected override void OnSuccessfulLogin(BL.Contracts.Security.TorvitroPrincipal principal)
        {
            if (!(Thread.CurrentPrincipal is BL.Contracts.Security.TorvitroPrincipal))
            {
                AppDomain.CurrentDomain.SetThreadPrincipal(principal);
                Thread.CurrentPrincipal = principal;
            }
            // The true flag here contrasts with LockViewModel, which publishes the same event with
            // false.
            EventAggregator.GetEvent<LoggedInEvent>().Publish(new LoggedInEventPayload(principal, true));
            IsBusy = false;
        }
    }
}
