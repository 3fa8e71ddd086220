/*
 * An editable consumable material item used by the administration list. It extends the shared
 * material view model and also holds the administration service, attaching the infrastructure
 * service through the base's fluent setter.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ConsumableMaterialAdminViewModel : ConsumableMaterialViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public ConsumableMaterialAdminViewModel(ConsumableMaterial model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            // Both services are attached before UpdateModel runs again, so the model is applied
            // with them in place.
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }
}
