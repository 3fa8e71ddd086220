// Stand-in for the Quirco Prism extensions: a card (view and its view model) to show in a module.
namespace Quirco.Common.Prism.Navigation.Base
{
    public class CardActivationIntent : NavigationIntent
    {
        public CardActivationIntent(IModuleNavigationManager navigationManager, string title, string viewName, object viewModel)
            : base(title)
        {
            NavigationManager = navigationManager;
            ViewName = viewName;
            ViewModel = viewModel;
        }

        public IModuleNavigationManager NavigationManager { get; }

        public string ViewName { get; }

        public object ViewModel { get; }

        public override void Navigate()
        {
            NavigationManager.ActivateCard(this);
        }

        /// <summary>
        /// Shows the card.
        /// </summary>
        public void Execute()
        {
            Navigate();
        }
    }
}
