/*
 * Admin-side store view model that extends StoreViewModel with the administration service. Its
 * constructor attaches the infrastructure service, stores the administration service, then calls
 * UpdateModel with the same store the base constructor received.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class StoreAdminViewModel : StoreViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public StoreAdminViewModel(
            Store model,
            ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
