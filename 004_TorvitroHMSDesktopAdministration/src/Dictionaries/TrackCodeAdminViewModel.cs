/*
 * Wraps one track code for administration, storing the administration service and reloading the
 * model once both services are set. No save operation is overridden, so saving follows
 * TrackCodeViewModel.
 */
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.WPF;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TrackCodeAdminViewModel :
		TrackCodeViewModel
	{
		protected IAdministrationServiceAsync AdministrationService;
		
		public TrackCodeAdminViewModel(
				TrackCode model,
				ViewModelContext context,
				IAdministrationServiceAsync administrationService,
				IInfrastructureServiceAsync infrastructureService)
			: base(model, context)
		{
			WithInfrastructureService(infrastructureService);
			AdministrationService = administrationService;

			// Called last, after both services are assigned.
			UpdateModel(model);
		}
	}
}
