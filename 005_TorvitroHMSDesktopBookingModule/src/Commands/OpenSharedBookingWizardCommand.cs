/*
 * Adds a module command that opens the shared-booking wizard. Each activation builds a new
 * SharedBookingWizardViewModel from the navigation model and the context. That view model is
 * wrapped in an intent for the "SharedBookingWizard" view, titled with the localized
 * "SharedBookingWizard" key.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared;
using Torvitro.HMS.Desktop.BookingModule.Commands;
using Torvitro.HMS.Desktop.Common.Booking;
using Quirco.Common.Entities.Security;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Commands
{
    public class OpenSharedBookingWizardCommand : CardActivationModuleCommand
    {
        private readonly BookingModuleViewModelContext _context;

        public OpenSharedBookingWizardCommand(
            IModuleNavigationManager navigationModel,
            BookingModuleViewModelContext context) :
          base(navigationModel)
        {
            _context = context;
        }

        protected override string Icon { get { return "C"; } }

        public override string Name
        {
            get
            {
                return "SharedBookingWizard".Loc();
            }
          
        }

        public override CardActivationIntent CreateIntent()
        {
            // A new view model is created on every call, so separate activations never share
            // wizard state. The cast requires NavigationModel to be a BookingModuleViewModel, or
            // it throws InvalidCastException.
            return new CardActivationIntent(
                NavigationModel,
                Name,
                "SharedBookingWizard",
                new SharedBookingWizardViewModel((BookingModuleViewModel)NavigationModel, _context)
                );
        }
    }
}
