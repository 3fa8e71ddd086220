/*
 * Adds a module command that opens the fast posting card. Each CreateIntent call produces an
 * intent for the "FastPostItemView" view under the localized "Fast posting" title, with no view
 * model attached.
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
using System;

namespace Torvitro.HMS.Desktop.BookingModule.Commands
{
    public class FastPostModuleCommand : CardActivationModuleCommand
    {
        public FastPostModuleCommand(IModuleNavigationManager navigationModel) :
          base(navigationModel)
        {
        }

        public override CardActivationIntent CreateIntent()
        {
            // The null is cast to Func<object> so the argument binds to a parameter of that
            // delegate type. As a result, no view-model factory is given to the card.
            return new CardActivationIntent(
                NavigationModel,
                Name,
                "FastPostItemView",
                (Func<object>)null
                );
        }

        protected override string Icon { get { return ")"; } }

        public override string Name => "Fast posting".Loc();

     }
}
