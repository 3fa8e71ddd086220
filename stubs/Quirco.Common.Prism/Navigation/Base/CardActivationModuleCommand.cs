// Stand-in for the Quirco Prism extensions: module command that opens a card.
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Prism.Navigation.Base
{
    public abstract class CardActivationModuleCommand : BaseModuleCommand
    {
        protected CardActivationModuleCommand(IModuleNavigationManager navigationModel)
        {
            NavigationModel = navigationModel;
        }

        protected CardActivationModuleCommand(IModuleNavigationManager navigationModel, params Permission[] requiredPermissions)
            : base(requiredPermissions)
        {
            NavigationModel = navigationModel;
        }

        public IModuleNavigationManager NavigationModel { get; }

        public abstract CardActivationIntent CreateIntent();

        public override void Execute(object parameter)
        {
            NavigationModel.ActivateCard(CreateIntent());
        }

        public void Execute()
        {
            Execute(null);
        }
    }
}
