/*
 * Edits one BusinessUnit in the administration module, overriding GetSaveOperation so that saving
 * goes through the administration service. The constructor attaches the infrastructure service and
 * stores the administration service before calling UpdateModel, so GetSaveOperation has a service
 * to call.
 */
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class BusinessUnitAdminViewModel : BusinessUnitViewModel
	{
		protected IAdministrationServiceAsync AdministrationService;

		/// <summary>
		/// Builds an unstarted Task, so the synchronous SaveBusinessUnits call runs only once the
		/// task is started, and Model is read at that moment. The unit is sent in a one-element
		/// array. FirstOrDefault returns the first unit the service gives back, or the type's
		/// default if it returns none.
		/// </summary>
		protected override Operation<BusinessUnit> GetSaveOperation(NotificationContainer notifications)
		{
			return new Operation<BusinessUnit>("Saving", new Task<BusinessUnit>(() => AdministrationService.SaveBusinessUnits(new BusinessUnit[] { Model }).FirstOrDefault()));
		}

		public BusinessUnitAdminViewModel(BusinessUnit model, ViewModelContext context,
			IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService) : base(model, context)
		{
			WithInfrastructureService(infrastructureService);

			AdministrationService = administrationService;

			UpdateModel(model);
		}
	}
}
