/*
 * Supplies the CancellationReason dictionary list in the administration module. It turns each
 * entity into a CancellationReasonAdminViewModel and defines three operations: refresh all, get
 * all and save changes. Each operation wraps the task from one administration-service method in an
 * Operation named after the overriding method. The injected infrastructure service is stored only
 * to be passed to each item view-model.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class CancellationReasonListViewModel : DictionaryListViewModel<CancellationReasonAdminViewModel, CancellationReason>
	{
		protected IAdministrationServiceAsync _adminService;

		protected IInfrastructureServiceAsync _infrastructureService;

		protected IModalDialogService _modalDialogService;

		public CancellationReasonListViewModel(
			IAdministrationServiceAsync adminService,
			IInfrastructureServiceAsync infrastructureService,
			ViewModelContext context, AdministrationModuleViewModel navigationManager) :
			base(navigationManager, context)
		{
			_adminService = adminService;
			_infrastructureService = infrastructureService;
		}

		/// <summary>
		/// Items are built with this list's Context and both services, so every row shares them.
		/// </summary>
		protected override CancellationReasonAdminViewModel BuildViewModel(CancellationReason model)
		{
			return new CancellationReasonAdminViewModel(model, Context, _adminService, _infrastructureService);
		}

		/// <summary>
		/// RefreshAllCancellationReasonsAsync is called right here; the Operation receives its task
		/// together with the name "RefreshAllTask".
		/// </summary>
		protected override Operation<List<CancellationReason>> RefreshAllTask()
		{
			return new Operation<List<CancellationReason>>(nameof(RefreshAllTask), _adminService.RefreshAllCancellationReasonsAsync());
		}
		protected override Operation<List<CancellationReason>> GetAllTask()
		{
			return new Operation<List<CancellationReason>>(nameof(GetAllTask), _adminService.GetAllCancellationReasonsAsync());
		}

		/// <summary>
		/// GetChangedModels runs when SaveTask is called, and its result is handed straight to
		/// SaveCancellationReasonsAsync.
		/// </summary>
		protected override Operation<List<CancellationReason>> SaveTask()
		{
			return new Operation<List<CancellationReason>>(nameof(SaveTask), _adminService.SaveCancellationReasonsAsync(GetChangedModels()));
		}

	}
}
