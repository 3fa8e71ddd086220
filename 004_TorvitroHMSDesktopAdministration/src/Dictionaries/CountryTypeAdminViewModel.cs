/*
 * Row view model for one country type on the administration screens, extending
 * CountryTypeViewModel with an administration service. The constructor assigns the infrastructure
 * and administration services before calling UpdateModel with the model already passed to the
 * base, so UpdateModel runs with both services in place.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CountryTypeAdminViewModel : CountryTypeViewModel
    {
        #region properties

        protected IAdministrationServiceAsync AdministrationService;

        #endregion properties

        #region constructors

        public CountryTypeAdminViewModel(CountryType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            this.UpdateModel(model);
        }

        #endregion constructors
    }
}
