/*
 * Administration-side user view model that attaches the infrastructure service and keeps the async
 * administration service on top of the base UserViewModel for a security User.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Modules;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    using User = Quirco.Common.Entities.Security.User;
    public class UserAdminViewModel : UserViewModel
    {
        #region Services
        /// <summary>
        /// Protected, so derived classes can reach the service passed to the constructor.
        /// </summary>
        protected IAdministrationServiceAsync AdministrationService;
        #endregion
    

        public UserAdminViewModel(User model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;
            // UpdateModel runs after both services are attached, so they are in place when it
            // runs.
            UpdateModel(model);
        }
    }
}
