/*
 * Backs the CleaningRefusalType dictionary list in the administration module. It builds a
 * CleaningRefusalTypeAdminViewModel for each entity and defines the refresh, get-all and save
 * operations. Each operation is an Operation named with nameof of its method that wraps the task
 * from one administration-service method. Both injected services travel down to each item.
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
	public class CleaningRefusalTypeListViewModel : DictionaryListViewModel<CleaningRefusalTypeAdminViewModel, CleaningRefusalType>
	{
		protected IAdministrationServiceAsync _adminService;

		protected IInfrastructureServiceAsync _infrastructureService;

		protected IModalDialogService _modalDialogService;

		public CleaningRefusalTypeListViewModel(
			IAdministrationServiceAsync adminService,
			IInfrastructureServiceAsync infrastructureService,
			ViewModelContext context, AdministrationModuleViewModel navigationManager) :
			base(navigationManager, context)
		{
			_adminService = adminService;
			_infrastructureService = infrastructureService;
		}

		/// <summary>
		/// Each item receives this list's Context and the same two service instances.
		/// </summary>
		protected override CleaningRefusalTypeAdminViewModel BuildViewModel(CleaningRefusalType model)
		{
			return new CleaningRefusalTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
		}

		/// <summary>
		/// The service method is invoked when this override is called; the Operation holds only the
		/// task it returns.
		/// </summary>
		protected override Operation<List<CleaningRefusalType>> RefreshAllTask()
		{
			return new Operation<List<CleaningRefusalType>>(nameof(RefreshAllTask), _adminService.RefreshAllCleaningRefusalTypesAsync());
		}
		protected override Operation<List<CleaningRefusalType>> GetAllTask()
		{
			return new Operation<List<CleaningRefusalType>>(nameof(GetAllTask), _adminService.GetAllCleaningRefusalTypesAsync());
		}

		/// <summary>
		/// Changed models are gathered when SaveTask is called and passed as they are to
		/// SaveCleaningRefusalTypesAsync.
		/// </summary>
		protected override Operation<List<CleaningRefusalType>> SaveTask()
		{
			return new Operation<List<CleaningRefusalType>>(nameof(SaveTask), _adminService.SaveCleaningRefusalTypesAsync(GetChangedModels()));
		}


	}
}
