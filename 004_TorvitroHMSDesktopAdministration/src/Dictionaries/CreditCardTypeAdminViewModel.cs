/*
 * Row view model for one credit card type in administration, adding an administration service to
 * CreditCardTypeViewModel. In the constructor both services are set before UpdateModel is called
 * again with the model the base already received, so that call sees the services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CreditCardTypeAdminViewModel : CreditCardTypeViewModel
    {
        #region properties

        protected IAdministrationServiceAsync AdministrationService;

        #endregion properties

        #region constructors

        public CreditCardTypeAdminViewModel(CreditCardType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            this.UpdateModel(model);
        }

        #endregion constructors
    }
}
