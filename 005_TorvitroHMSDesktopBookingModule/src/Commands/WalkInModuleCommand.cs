/*
 * Adds a module command for the create-and-check-in flow. It opens the same "BookingWizard" view
 * as OpenBookingWizardCommand and takes the same optional model factory. The only difference is
 * that it passes one more argument, true, to the BookingWizardViewModel constructor. It has its
 * own icon and a "Create and check in" title.
 */
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Prism;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using System;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Booking;
using Quirco.Common.Infrastructure.HotKeys;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.BookingModule.Commands
{
    public class WalkInModuleCommand : CardActivationModuleCommand
    {
        private readonly BookingModuleViewModelContext _context;
        private readonly Func<BookingModel> _modelBuilder;
        public WalkInModuleCommand(
            IModuleNavigationManager navigationModel, 
            BookingModuleViewModelContext context,
            Func<BookingModel> modelBuilder = null) :
          base(navigationModel)
        {
            _context = context;
            _modelBuilder = modelBuilder;
        }

        protected override string Icon { get { return "o"; } }

        public override string Name
        {
            get
            {
                return "Create and check in".Loc();
            }
       
        }

        public override CardActivationIntent CreateIntent()
        {
            // Here _modelBuilder runs once per activation when present, and null is passed
            // otherwise. The trailing true is the only thing that sets this intent apart from the
            // plain wizard's. NavigationModel must be a BookingModuleViewModel for the cast to
            // succeed.
            return new CardActivationIntent(
                NavigationModel,
                Name,
                "BookingWizard",
                new BookingWizardViewModel((BookingModuleViewModel)NavigationModel, _context, _modelBuilder == null ? null : _modelBuilder(), true)
                );
        }

        /// <summary>
        /// This override forwards every argument unchanged to the base implementation, including
        /// the modifier keys array. Hot-key registration behaves exactly as in
        /// CardActivationModuleCommand.
        /// </summary>
        public override BaseModuleCommand WithHotKey(Key hotKey, Action action = null, string description = null, HotKeyPositionEnum position = HotKeyPositionEnum.HotKeysBar, bool isGlobal = false, params ModifierKeys[] modifierKeys)
        {
            return base.WithHotKey(hotKey, action, description, position, isGlobal, modifierKeys);
        }
    }
}
