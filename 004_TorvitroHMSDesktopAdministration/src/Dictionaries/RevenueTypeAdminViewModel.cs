/*
 * Wraps one revenue type as an editable administration row: the shared revenue type row is built
 * from model and context, then receives the infrastructure and administration services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Row wrapper for one revenue type. It adds the administration service to the shared RevenueTypeViewModel.
    /// </summary>
    public class RevenueTypeAdminViewModel : RevenueTypeViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public RevenueTypeAdminViewModel(RevenueType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            // Re-applies the model once both services are assigned; moving it above them would run
            // it before they are set.
            this.UpdateModel(model);
        }
    }
}
