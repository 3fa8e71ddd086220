/*
 * Row view model for one day type in administration, extending DayTypeViewModel with an
 * administration service. The constructor sets the infrastructure service and the administration
 * service first, then calls UpdateModel with the model already handed to the base, so it runs with
 * both present.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class DayTypeAdminViewModel : DayTypeViewModel
    {
        #region properties

        protected IAdministrationServiceAsync AdministrationService;

        #endregion properties

        #region constructors

        public DayTypeAdminViewModel(DayType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            this.UpdateModel(model);
        }

        #endregion constructors
    }
}
