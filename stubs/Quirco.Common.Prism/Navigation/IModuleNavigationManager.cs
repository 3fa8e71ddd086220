// Stand-in for the Quirco Prism extensions: navigation within a module (its sections and cards).
using Quirco.Common.Prism.Navigation.Base;

namespace Quirco.Common.Prism.Navigation
{
    public interface IModuleNavigationManager
    {
        /// <summary>
        /// Shows the card of the intent in the module's content region.
        /// </summary>
        void ActivateCard(CardActivationIntent intent);
    }
}
