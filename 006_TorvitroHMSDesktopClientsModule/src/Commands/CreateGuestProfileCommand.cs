/*
 * Guest-profile counterpart of the company command. The client service's create call runs through
 * the task manager, and the returned profile is wrapped in an edit view model inside an intent for
 * the "GuestProfileView" card, which is passed to the base command's callback.
 */
using System;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.ClientsModule.Commands
{
    /// <summary>
    /// Создать гостя
    /// </summary>
    public class CreateGuestProfileCommand : CardActivationAsyncCommand
    {
        private readonly ClientsModuleViewModel _context;

        public CreateGuestProfileCommand(ClientsModuleViewModel context, string name,
                                         params Permission[] requiredPermissions)
            : base(context, name, requiredPermissions)
        {
            _context = context;
        }

        protected override void IntentBuilder(Action<CardActivationIntent> intentCreatedAction)
        {
            // Only a success callback is supplied here, so no failure handler is passed for this
            // operation.
            _context.Context.TaskManager.Execute(
                new Quirco.Common.Infrastructure.Operations.Operation<Entities.GuestProfile>(
                    Quirco.SimpleLocalizer.SimpleLocalizerMixin.Loc("Creating a guest profile"), _context.Context.ClientService.CreateGuestProfileAsync(), true),
                gp => intentCreatedAction(new CardActivationIntent(_context, Name, "GuestProfileView",
                                                                   new EditGuestProfileViewModel(_context,
                                                                                                 _context.Context.ToClientsModuleViewModelContext(),
                                                                                                 gp, false))));
                
        }
    }
}
