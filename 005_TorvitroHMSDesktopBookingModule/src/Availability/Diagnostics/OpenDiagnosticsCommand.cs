/*
 * Menu command that opens the diagnostics card. CreateIntent targets DiagnosticsView by name and
 * passes the view model given at construction, so the card shows that instance with its fixed
 * range and room type.
 */
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.Availability.Diagnostics
{
    public class OpenDiagnosticsCommand : CardActivationModuleCommand
    {
        private readonly DiagnosticsViewModel _viewModel;
        public OpenDiagnosticsCommand(IModuleNavigationManager navigationModel, DiagnosticsViewModel viewModel) 
            : base(navigationModel)
        {
            _viewModel = viewModel;
        }

        public override string Name
        {
            get { return "Find availability".Loc() + "..."; }
        }

        public override CardActivationIntent CreateIntent()
        {
            return new CardActivationIntent(NavigationModel, Name, nameof(Availability.Diagnostics.DiagnosticsView), (object) _viewModel);
        }
    }
}
