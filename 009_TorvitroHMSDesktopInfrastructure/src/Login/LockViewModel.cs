/*
 * Re-authenticates a user on the lock screen through the base login flow. It starts with an empty
 * password, so the user has to type it again. On success it sets the thread principal only if no
 * TorvitroPrincipal is already present, then publishes LoggedInEvent with false as the second
 * payload argument and clears IsBusy.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.Login
{
    using Prism.Events;

    using System;
    using System.Security.Principal;
    using System.Threading;

    using Torvitro.HMS.BL.Contracts.Async;
    using Torvitro.HMS.Desktop.Infrastructure.Events;

    using Quirco.Common.Infrastructure.Configuration;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Infrastructure.ServiceClient;
    using Quirco.Common.Mvvm.Notifications;

    public class LockViewModel : BaseLoginViewModel
    {
        public LockViewModel(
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
            // Clears the password that the base constructor may have prefilled from the
            // credentials provider.
            Password = String.Empty;
        }

        protected override void OnSuccessfulLogin(BL.Contracts.Security.TorvitroPrincipal principal)
        {
            // If a TorvitroPrincipal is already current, the existing principal is kept and the
            // new one is used only in the event payload.
            if (!(Thread.CurrentPrincipal is BL.Contracts.Security.TorvitroPrincipal))
            {
                AppDomain.CurrentDomain.SetThreadPrincipal(principal);
                Thread.CurrentPrincipal = principal;
            }
            
            EventAggregator.GetEvent<LoggedInEvent>().Publish(new LoggedInEventPayload(principal, false));
            this.IsBusy = false;
        }
    }
}
