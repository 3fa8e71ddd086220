/*
 * Module command that opens a card for adding a user. Each CreateIntent call builds a fresh empty
 * UserProfile and wraps it in a UserProfileCardViewModel with the stored security admin service
 * and context. It returns an intent for the UserDetailsView view under the localized title. The
 * navigation manager goes to the base class, which exposes it as NavigationModel.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.AdministrationModule.User;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;

namespace Torvitro.HMS.Desktop.AdministrationModule.Commands
{
    public class CreateUserModuleCommand : CardActivationModuleCommand
    {
        private readonly ViewModelContext _context;
        private readonly ISecurityAdminServiceAsync _securityAdminService;

        public CreateUserModuleCommand(IModuleNavigationManager navigationModel,
            ISecurityAdminServiceAsync securityAdminService, IModalDialogService modalDialogService,
            ViewModelContext context)
            : base(navigationModel)
        {
            _securityAdminService = securityAdminService;
            _context = context;

        }

        public override string Name => Loc("Add a user");

        public override CardActivationIntent CreateIntent()
        {
            var userProfile = new UserProfile();
            var view = new UserProfileCardViewModel(userProfile, _securityAdminService, _context, false);

            return new CardActivationIntent(NavigationModel, Loc("New user"), "UserDetailsView", view);
        }
    }
}
