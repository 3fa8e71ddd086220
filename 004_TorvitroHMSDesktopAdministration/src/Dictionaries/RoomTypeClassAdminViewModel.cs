/*
 * Admin-side wrapper for one room type class, built row by row by the class list screen; it adds
 * the administration service to RoomTypeClassViewModel.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class RoomTypeClassAdminViewModel : RoomTypeClassViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public RoomTypeClassAdminViewModel(RoomTypeClass model, ViewModelContext context,
          IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService) : base(model, context)
        {
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // The model is applied again only after both services are in place, so UpdateModel
            // runs with the infrastructure service already attached.
            UpdateModel(model);
        }
    }
}
