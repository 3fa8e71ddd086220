/*
 * Lists and edits the AccessArea dictionary in the administration module. This class supplies the
 * factory that turns each entity into an AccessAreaAdminViewModel, plus three operations for
 * refresh, get-all and save. Each operation is a named Operation that wraps one
 * administration-service call. The infrastructure service is not used here directly; it is handed
 * on to every item view-model built.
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
	public class AccessAreaListViewModel : DictionaryListViewModel<AccessAreaAdminViewModel, AccessArea>
	{
		protected IAdministrationServiceAsync _adminService;

		protected IInfrastructureServiceAsync _infrastructureService;

		protected IModalDialogService _modalDialogService;

		public AccessAreaListViewModel(
			IAdministrationServiceAsync adminService,
			IInfrastructureServiceAsync infrastructureService,
			ViewModelContext context, AdministrationModuleViewModel navigationManager) :
			base(navigationManager, context)
		{
			_adminService = adminService;
			_infrastructureService = infrastructureService;

		}

		/// <summary>
		/// Each item shares this list's Context and both services, so all rows talk to the same
		/// service instances.
		/// </summary>
		protected override AccessAreaAdminViewModel BuildViewModel(AccessArea model)
		{
			return new AccessAreaAdminViewModel(model, Context, _adminService, _infrastructureService);
		}

		/// <summary>
		/// The operation is named with nameof of its method and wraps the task the service method
		/// returns. The service call is made when this method is called, not when the operation is
		/// later run.
		/// </summary>
		protected override Operation<List<AccessArea>> RefreshAllTask()
		{
			return new Operation<List<AccessArea>>(nameof(RefreshAllTask), _adminService.RefreshAllAccessAreasAsync());
		}
		protected override Operation<List<AccessArea>> GetAllTask()
		{
			return new Operation<List<AccessArea>>(nameof(GetAllTask), _adminService.GetAllAccessAreasAsync());
		}

		/// <summary>
		/// GetChangedModels is evaluated here, when SaveTask is called, and its result is exactly
		/// what SaveAccessAreasAsync receives.
		/// </summary>
		protected override Operation<List<AccessArea>> SaveTask()
		{
			return new Operation<List<AccessArea>>(nameof(SaveTask), _adminService.SaveAccessAreasAsync(GetChangedModels()));
		}


	}
}
