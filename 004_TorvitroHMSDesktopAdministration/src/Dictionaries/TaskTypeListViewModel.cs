/*
 * Lists task types for administration, loading, refreshing and saving them through the
 * administration service and wrapping each item in a TaskTypeAdminViewModel. Each load or save is
 * returned as an Operation with a localized caption. Opening an item shows it in the
 * TaskTypeDetailsView card.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Tasks;
using Torvitro.HMS.Events;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;
using IModuleNavigationManager = Quirco.Common.Prism.Navigation.IModuleNavigationManager;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class TaskTypeListViewModel :
		DictionaryListViewModel<TaskTypeAdminViewModel,
		TaskType>
	{
		#region Fields

		/// <summary>
		/// Passed on to every item view model that BuildViewModel creates.
		/// </summary>
		protected IAdministrationServiceAsync _adminService;
		protected IInfrastructureServiceAsync _infrastructureService;
		protected IModalDialogService _modalDialogService;

		#endregion

		/// <summary>
		/// Opens the chosen item by building a card activation command whose intent targets
		/// TaskTypeDetailsView with this view model, then running that command at once.
		/// </summary>
		protected override void CmdOpenItemExecute(
			TaskTypeAdminViewModel viewModel)
		{
			new CardActivationDelegateCommand(
				NavigationManager,
				"--",
				() =>
				new CardActivationIntent(
					NavigationManager,
					"--",
					"TaskTypeDetailsView",
					viewModel)).Execute();
		}

		#region Parent overrides

		#region Constructor

		public TaskTypeListViewModel(
			IAdministrationServiceAsync adminService,
			IInfrastructureServiceAsync infrastructureService,
			ViewModelContext context,
			AdministrationModuleViewModel navigationManager)
			: base(navigationManager, context)
		{
			_adminService = adminService;
			_infrastructureService = infrastructureService;
		}

		#endregion

		#endregion

		protected override TaskTypeAdminViewModel
			BuildViewModel(TaskType model)
		{
			return new TaskTypeAdminViewModel(
				model,
				Context,
				_adminService,
				_infrastructureService);
		}

		/// <summary>
		/// Refresh and load differ only in the service call and the caption, and both yield the
		/// full task type list.
		/// </summary>
		protected override Operation<List<TaskType>> RefreshAllTask()
		{

			return new Operation<List<TaskType>>(
							SimpleLocalizerMixin.Loc("RefreshAllTask"),
							_adminService.RefreshAllTaskTypesAsync());
		}

		protected override Operation<List<TaskType>> GetAllTask()
		{

			return new Operation<List<TaskType>>(
							SimpleLocalizerMixin.Loc("GetAllTask"),
							_adminService.GetAllTaskTypesAsync());
		}

		/// <summary>
		/// Sends only what GetChangedModels returns, and the operation's result is the list the
		/// service gives back.
		/// </summary>
		protected override Operation<List<TaskType>> SaveTask()
		{
			return new Operation<List<TaskType>>(
				SimpleLocalizerMixin.Loc("SaveTask"),
				_adminService.SaveTaskTypesAsync(
					GetChangedModels()));
		}
	}
}
