/*
 * Wraps one ExternalDeviceInterface dictionary entry for administration by adding the
 * administration and infrastructure services to the shared ExternalDeviceInterfaceViewModel.
 * ExternalDeviceInterfaceListViewModel creates one for each model it loads.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ExternalDeviceInterfaceAdminViewModel : ExternalDeviceInterfaceViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public ExternalDeviceInterfaceAdminViewModel(ExternalDeviceInterface model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
			
			WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // Placed after both services are attached so that whatever UpdateModel does can
            // already reach them.
            UpdateModel(model);
        }


}
}
