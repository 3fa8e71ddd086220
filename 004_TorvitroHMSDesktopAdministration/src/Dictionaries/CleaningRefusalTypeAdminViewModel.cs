/*
 * Wraps a CleaningRefusalType entity for editing in the administration module, extending
 * CleaningRefusalTypeViewModel. The constructor attaches the infrastructure service and keeps the
 * administration service. Only after both are in place does it call UpdateModel on the given
 * model.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class CleaningRefusalTypeAdminViewModel : CleaningRefusalTypeViewModel
	{
		protected IAdministrationServiceAsync AdministrationService;

		public CleaningRefusalTypeAdminViewModel(CleaningRefusalType model, ViewModelContext context,
			IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService) : base(model, context)
		{
			WithInfrastructureService(infrastructureService);

			AdministrationService = administrationService;

			UpdateModel(model);
		}
	}
}
