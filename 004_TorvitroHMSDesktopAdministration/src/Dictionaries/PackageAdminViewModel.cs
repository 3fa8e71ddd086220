/*
 * Wraps one package as an editable administration row: the shared package row is built from the
 * model and context, then given the infrastructure and administration services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Row wrapper for one package. It adds the administration service to the shared PackageViewModel.
    /// </summary>
    public class PackageAdminViewModel : PackageViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public PackageAdminViewModel(Package model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            // The model is applied again only after both services are set; keep this call last so
            // it runs with them in place.
            this.UpdateModel(model);
        }
    }
}
