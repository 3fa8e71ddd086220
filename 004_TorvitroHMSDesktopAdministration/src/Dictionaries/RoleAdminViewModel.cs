/*
 * Admin-side wrapper for a single security role: it reuses RoleViewModel and adds the
 * administration service. The infrastructure service is attached, and then the model is applied
 * again.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    using Role = Quirco.Common.Entities.Security.Role;
    public class RoleAdminViewModel : RoleViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public RoleAdminViewModel(Role model, ViewModelContext context, IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService) : base(model, context)
        {
            // The infrastructure service is attached before UpdateModel runs, so the service is
            // already set when the model is applied again.
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
