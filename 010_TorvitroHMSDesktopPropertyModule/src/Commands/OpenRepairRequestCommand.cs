/*
 * Navigation command for a single repair request. It keeps the view model passed in at
 * construction and, when asked for an intent, bundles it with the localized command name and the
 * "RepairRequestView" key for the navigation model.
 */
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Prism.Navigation;
using Torvitro.HMS.Desktop.PropertyModule.RepairRequests;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Commands
{
	public class OpenRepairRequestCommand : CardActivationModuleCommand
	{
		private readonly RepairRequestViewModel _viewModel;

		/// <summary>
		/// Unlike the room command, no permission is passed to the base class here.
		/// </summary>
		public OpenRepairRequestCommand(PropertyModuleNavigationViewModel navigationModel, RepairRequestViewModel viewModel) : base(navigationModel)
		{
			_viewModel = viewModel;
		}

		public override CardActivationIntent CreateIntent()
		{
			return new CardActivationIntent(NavigationModel, Name, "RepairRequestView", _viewModel);
		}

		public override string Name { get { return "OpenRepairRequestCommand_Name_ЗаявкаНаРемонт".Loc(); } }
	}
}
