/*
 * Opens the overbooking card. The command carries a prepared OverbookingViewModel, and when its
 * intent is built it passes that view model, the localized name and the OverbookingView key to the
 * navigation model.
 */
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Overbooking
{
    public class OverbookingCommand : CardActivationModuleCommand
    {
        #region Fields

        private readonly OverbookingViewModel _viewModel;

        #endregion

        #region Constructors

        public OverbookingCommand(IModuleNavigationManager navigationModel, OverbookingViewModel viewModel) : base(navigationModel)
        {
            _viewModel = viewModel;
        }

        #endregion

        #region Implementation of BaseModuleCommand

        /// <summary>
        /// Falls back to an empty string when localization returns null, so the card title is never
        /// null.
        /// </summary>
        public override string Name => Loc("Overbooking...") ?? "";

        public override CardActivationIntent CreateIntent()
        {
            return new CardActivationIntent(NavigationModel, Name, "OverbookingView", _viewModel);
        }

        #endregion
    }
}
