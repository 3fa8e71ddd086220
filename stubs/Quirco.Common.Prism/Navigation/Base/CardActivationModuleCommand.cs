// Stand-in for the Quirco Prism extensions: module command that opens a card.
namespace Quirco.Common.Prism.Navigation.Base
{
    public abstract class CardActivationModuleCommand : BaseModuleCommand
    {
        protected CardActivationModuleCommand(IModuleNavigationManager navigationModel)
        {
            NavigationModel = navigationModel;
        }

        public IModuleNavigationManager NavigationModel { get; }

        public abstract CardActivationIntent CreateIntent();

        public override void Execute(object parameter)
        {
            NavigationModel.ActivateCard(CreateIntent());
        }
    }
}
