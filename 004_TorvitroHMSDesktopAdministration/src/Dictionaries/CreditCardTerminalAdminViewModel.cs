/*
 * Admin-side view model for one credit card terminal: it builds on the shared terminal view model,
 * attaches the infrastructure and administration services, then applies the model.
 */
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CreditCardTerminalAdminViewModel : CreditCardTerminalViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;
        public CreditCardTerminalAdminViewModel(CreditCardTerminal model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            // Runs last, so the model is applied only after both services are attached.
            UpdateModel(model);
        }
    }
}
