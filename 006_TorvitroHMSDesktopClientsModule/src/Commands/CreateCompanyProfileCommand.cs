/*
 * Builds the activation intent for a new company profile card. The client service's create call
 * runs as a background operation through the task manager. When it yields a profile, an edit view
 * model for it is wrapped in an intent for the "CompanyProfileView" card and handed to the
 * callback supplied by the base command. On failure an error notification is shown and the
 * callback is not called.
 */
using System;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.Notifications;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule.Commands
{
    /// <summary>
    /// Создать компанию
    /// </summary>
    public class CreateCompanyProfileCommand : CardActivationAsyncCommand
    {
        /// <summary>
        /// Module view model whose Context supplies the task manager, client service and
        /// notifications manager used below.
        /// </summary>
        private readonly ClientsModuleViewModel _context;

        public CreateCompanyProfileCommand(ClientsModuleViewModel context, string name,
                                           params Permission[] requiredPermissions)
            : base(context, name, requiredPermissions)
        {
            _context = context;
        }

        protected override void IntentBuilder(Action<CardActivationIntent> intentCreatedAction)
        {
            _context.Context.TaskManager.Execute(
                new Quirco.Common.Infrastructure.Operations.Operation<Entities.CompanyProfile>(
                    SimpleLocalizerMixin.Loc("Creating a company profile"),
                    _context.Context.ClientService.CreateCompanyProfileAsync(), true),
                cp => intentCreatedAction(new CardActivationIntent(_context, Name, "CompanyProfileView",
                                                                   new EditCompanyProfileViewModel(_context.Context,
                                                                                                   cp, false))),
                ex =>
                    {
                        // The exception message becomes the notification text, under the same
                        // localized title as the operation.
                        _context.Context.NotificationsManager.Show(NotificationLevel.Error,
                                                                   SimpleLocalizerMixin.Loc(
                                                                       "Creating a company profile"), ex.Message, null);
                        return true;
                    });

        }
    }
}
