/*
 * Lists the service item prices of the current property for administration. Three overrides give
 * the base list class its load, refresh and save operations. Each wraps an asynchronous admin
 * service call, scoped to the security context's current property, in an Operation with a
 * localized label. BuildViewModel wraps every ServiceItemPrice model with the context and both
 * services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Prism.Navigation;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using System.Collections.Generic;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Prism;
using Quirco.Common.Prism.Navigation.Base;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries.Price
{
    public class ServiceItemPriceListViewModel : DictionaryListViewModel<ServiceItemPriceAdminViewModel, ServiceItemPrice>
    {
        private readonly IAdministrationServiceAsync _adminService;
        private readonly IInfrastructureServiceAsync _infrastructureService;

        public ServiceItemPriceListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService, AdministrationModuleViewModel navigationManager,
            ViewModelContext context)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override ServiceItemPriceAdminViewModel BuildViewModel(ServiceItemPrice model)
            => new ServiceItemPriceAdminViewModel(model, Context, _adminService, _infrastructureService);

        /// <summary>
        /// The service method is called while the Operation is being built, and the Operation
        /// carries the task that call returns.
        /// </summary>
        protected override Operation<List<ServiceItemPrice>> GetAllTask()
            => new Operation<List<ServiceItemPrice>>(Loc("Loading prices"), _adminService.GetAllServiceItemPricesAsync(Context.SecurityContext.CurrentPropertyId));

        protected override Operation<List<ServiceItemPrice>> RefreshAllTask()
            => new Operation<List<ServiceItemPrice>>(Loc("Refresh prices"), _adminService.RefreshAllServiceItemPricesAsync(Context.SecurityContext.CurrentPropertyId));

        /// <summary>
        /// Only the models returned by GetChangedModels are sent, together with the current
        /// property id.
        /// </summary>
        protected override Operation<List<ServiceItemPrice>> SaveTask()
            => new Operation<List<ServiceItemPrice>>(Loc("Save changes"), _adminService.SaveServiceItemPricesAsync(GetChangedModels(), Context.SecurityContext.CurrentPropertyId));

        protected override void CmdOpenItemExecute(ServiceItemPriceAdminViewModel viewModel)
        {
            // Builds a command whose delegate creates a card intent for
            // ServiceItemPriceDetailsView around the chosen item, then runs it at once with a null
            // parameter. Both titles are the literal "--".
            var command = new CardActivationDelegateCommand(NavigationManager, "--", () => new CardActivationIntent(NavigationManager, "--", "ServiceItemPriceDetailsView", viewModel));

            command.Execute(null);
        }

        public override ServiceItemPriceAdminViewModel AddNewItem(ServiceItemPrice model = null) => base.AddNewItem(model);
    }
}
