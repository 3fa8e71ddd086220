/*
 * Administration-side transaction type view model that attaches the infrastructure service and
 * keeps the async administration service on top of the base TransactionTypeViewModel.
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
    public class TransactionTypeAdminViewModel : TransactionTypeViewModel
    {
        #region Services
        /// <summary>
        /// Protected, so derived classes can reach the service passed to the constructor.
        /// </summary>
        protected IAdministrationServiceAsync AdministrationService;
        #endregion
    

        public TransactionTypeAdminViewModel(TransactionType model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // UpdateModel is called only after both services are attached, so it runs with them
            // already set.
            UpdateModel(model);
        }
    }
}
