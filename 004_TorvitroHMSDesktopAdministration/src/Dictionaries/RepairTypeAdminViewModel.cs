using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Row wrapper for one service request type. It adds the administration service to the shared RepairTypeViewModel.
    /// </summary>
    public class RepairTypeAdminViewModel : RepairTypeViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public RepairTypeAdminViewModel(RepairType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            this.UpdateModel(model);
        }
    }
}
