/*
 * Module command that opens the user details card for a card view model supplied at construction.
 * Every CreateIntent call reuses that same instance rather than building one, and it uses the same
 * name and title as the add-user command.
 */
using Torvitro.HMS.Desktop.AdministrationModule.User;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;

namespace Torvitro.HMS.Desktop.AdministrationModule.Commands
{
    public class OpenUserModuleCommand : CardActivationModuleCommand
    {
        private readonly UserProfileCardViewModel _userProfile;

        public OpenUserModuleCommand(IModuleNavigationManager navigationModel, UserProfileCardViewModel userProfile) : base(navigationModel)
        {
            _userProfile = userProfile;
        }

        public override string Name => Loc("Add a user");

        public override CardActivationIntent CreateIntent()
        {
            return new CardActivationIntent(NavigationModel, Loc("New user"), "UserDetailsView", _userProfile);
        }
    }
}
