/*
 * Wraps one EventType dictionary entry for administration by adding the administration and
 * infrastructure services to the shared EventTypeViewModel. EventTypeListViewModel builds one of
 * these for each loaded model.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class EventTypeAdminViewModel : EventTypeViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public EventTypeAdminViewModel(EventType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
			
			WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;

            // This runs only after both services are set, so anything it triggers can use them.
            UpdateModel(model);
        }


    }
}
