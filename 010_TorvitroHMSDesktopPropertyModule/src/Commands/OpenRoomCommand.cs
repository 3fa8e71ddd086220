/*
 * Navigation command that opens a read-only room details card. It keeps the given view model and
 * wraps it in an intent keyed "RoomDetailsReadOnlyView". The base class also receives the room
 * dictionary administration permission.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Desktop.PropertyModule.RoomDetailsReadOnly;
using Torvitro.HMS.Desktop.Infrastructure;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Commands
{
	public class OpenRoomCommand : CardActivationModuleCommand
	{
		private readonly RoomDetailsReadOnlyViewModel _viewModel;

		/// <summary>
		/// The permission argument is handed to CardActivationModuleCommand along with the
		/// navigation manager.
		/// </summary>
		public OpenRoomCommand(IModuleNavigationManager navigationModel, RoomDetailsReadOnlyViewModel viewModel) : base(navigationModel, TorvitroPermission.Administration_Dictionaries_Room)
		{
			_viewModel = viewModel;
		}

		public override string Name { get { return "Open room".Loc(); } }

		public override CardActivationIntent CreateIntent()
		{
			// Every intent carries the same view model instance that was captured in the
			// constructor.
			return new CardActivationIntent(NavigationModel, Name, "RoomDetailsReadOnlyView", _viewModel);
		}
	}
}
