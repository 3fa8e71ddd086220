/*
 * Edits one tax definition for administration, keeping the administration service so that
 * GetSaveOperation can save Model on its own.
 */
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.WPF;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	public class TaxDefinitionAdminViewModel :
		TaxDefinitionViewModel
	{
		protected IAdministrationServiceAsync AdministrationService;

		/// <summary>
		/// The Task is created unstarted, and its result is the first definition the service
		/// returns, or null when it returns none.
		/// </summary>
		protected override Operation<TaxDefinition>
            GetSaveOperation(NotificationContainer container)
        {
            return new Operation<TaxDefinition>(
                            SimpleLocalizerMixin.Loc("Saving"),
                            new Task<TaxDefinition>(
                                () =>
                                AdministrationService.SaveTaxDefinitions(
                                        new[] { Model }).FirstOrDefault()));
		}
		
		public TaxDefinitionAdminViewModel(
			TaxDefinition model,
			ViewModelContext context,
			IAdministrationServiceAsync administrationService,
			IInfrastructureServiceAsync infrastructureService)
			: base(model, context)
		{
			// The infrastructure service goes to the base class, and the administration service is
			// kept here for saving.
			WithInfrastructureService(infrastructureService);
			AdministrationService = administrationService;

			// Reloads the model after both services are set.
			UpdateModel(model);
		}
	}
}
