/*
 * Wraps one ExternalDevice dictionary entry for the administration screens by giving the shared
 * ExternalDeviceViewModel the administration and infrastructure services.
 * ExternalDeviceListViewModel constructs one of these for each model it loads.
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
    public class ExternalDeviceAdminViewModel : ExternalDeviceViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public ExternalDeviceAdminViewModel(ExternalDevice model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
			
			WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // UpdateModel is called after the infrastructure service and AdministrationService are
            // both in place, so any work it sets off can already use them.
            UpdateModel(model);
        }


}
}
