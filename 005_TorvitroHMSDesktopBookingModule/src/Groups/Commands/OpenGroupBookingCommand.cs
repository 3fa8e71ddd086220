/*
 * Opens the card of an existing group booking from a view model the caller built beforehand. Every
 * intent hands over that same instance, with the GroupBookingView layout.
 */
using Torvitro.HMS.Desktop.BookingModule.Groups.Booking;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Commands
{
    /// <summary>
    /// Navigation command that opens the card of one group booking.
    /// </summary>
    public class OpenGroupBookingCommand : CardActivationModuleCommand
    {
        /// <summary>
        /// Supplied by the caller and reused by each intent.
        /// </summary>
        private readonly GroupBookingViewModel _viewModel;

        public OpenGroupBookingCommand(IModuleNavigationManager navigationModel, GroupBookingViewModel viewModel)
            : base(navigationModel)
        {
            _viewModel = viewModel;
        }

        public override string Name => "Group reservation".Loc();

        public override CardActivationIntent CreateIntent()
        {
            return new CardActivationIntent(NavigationModel, Name, "GroupBookingView", _viewModel);
        }
    }
}
