/*
 * Adds a module command that starts the booking creation wizard. Each CreateIntent call builds a
 * new BookingWizardViewModel from the navigation model, the shared context and an optional initial
 * BookingModel. It then wraps that view model in an intent for the "BookingWizard" view.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using System;
using Torvitro.HMS.BL.Contracts.Booking;

namespace Torvitro.HMS.Desktop.BookingModule.Commands
{
    public class OpenBookingWizardCommand : CardActivationModuleCommand
    {
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// This factory is optional. When given, it is called once per activation, so every wizard
        /// card gets its own fresh model.
        /// </summary>
        private readonly Func<BookingModel> _modelBuilder;
        public OpenBookingWizardCommand(
            IModuleNavigationManager navigationModel,
            BookingModuleViewModelContext context,
            Func<BookingModel> modelBuilder = null) :
          base(navigationModel)
        {
            _context = context;
            _modelBuilder = modelBuilder;
        }

        protected override string Icon { get { return "C"; } }

        public override string Name
        {
            get
            {
                return "Create booking".Loc();
            }


        }

        public override CardActivationIntent CreateIntent()
        {
            // NavigationModel must be a BookingModuleViewModel at run time, or the cast throws
            // InvalidCastException. Without a _modelBuilder, the wizard receives null as its
            // model.
            return new CardActivationIntent(
                NavigationModel,
                Name,
                "BookingWizard",
                new BookingWizardViewModel((BookingModuleViewModel)NavigationModel, _context, _modelBuilder == null ? null : _modelBuilder())
                );
        }
    }
}
