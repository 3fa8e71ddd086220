/*
 * Administration-side transaction type group view model that attaches the infrastructure service
 * and keeps the async administration service on top of the base TransactionTypeGroupViewModel.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Modules;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TransactionTypeGroupAdminViewModel : TransactionTypeGroupViewModel
    {
        #region Services
        /// <summary>
        /// Protected, so derived classes can reach the service passed to the constructor.
        /// </summary>
        protected IAdministrationServiceAsync AdministrationService;
        #endregion
    

        public TransactionTypeGroupAdminViewModel(TransactionTypeGroup model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // UpdateModel comes last, after both services are attached, so it runs with them
            // already in place.
            UpdateModel(model);
        }
    }
}
