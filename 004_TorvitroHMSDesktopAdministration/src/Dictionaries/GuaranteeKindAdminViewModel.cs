/*
 * Admin view model for one GuaranteeKind record; it attaches the infrastructure service and keeps
 * the administration service for later use.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;


namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class GuaranteeKindAdminViewModel : GuaranteeKindViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;
        public GuaranteeKindAdminViewModel(GuaranteeKind model, ViewModelContext context,
            IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this
                .WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            // UpdateModel is called last, once both services are set, so it runs with them
            // available.
            UpdateModel(model);
        }
    }
}
