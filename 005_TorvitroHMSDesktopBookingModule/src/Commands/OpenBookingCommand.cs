/*
 * Adds a module command that opens the reservation card for one existing booking. The
 * BookingViewModel is handed in at construction and reused on every activation, rather than being
 * built anew. Icon is not overridden, so the base class supplies it.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.Groups;
using Torvitro.HMS.Desktop.Common.Booking;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.HotKeys;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Commands
{
    public class OpenBookingCommand : CardActivationModuleCommand 
    {
        private readonly BookingViewModel _viewModel;

        public OpenBookingCommand(
            BookingModuleViewModel navigationModel, BookingViewModel  viewModel) :
          base(navigationModel)
        {
            _viewModel = viewModel;
        }

        public override CardActivationIntent CreateIntent()
        {
            // Every intent this command creates carries the same _viewModel instance. Opening the
            // card twice therefore shows the same reservation state both times.
            return new CardActivationIntent(
                NavigationModel,
                Name,
                "BookingView",
                _viewModel
                );
        }

        public override string Name { get { return "Reservation".Loc(); } }
    }
}
