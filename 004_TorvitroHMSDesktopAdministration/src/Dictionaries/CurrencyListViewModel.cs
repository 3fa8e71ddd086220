/*
 * Currency list in the administration module. Each currency becomes an admin view model that
 * carries the administration and infrastructure services. The list loads, refreshes and saves
 * through the administration service. Opening an item shows the CurrencyDetailsView card for that
 * item instead of the base behaviour.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CurrencyListViewModel : DictionaryListViewModel<CurrencyAdminViewModel, Currency>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// Builds a card activation command around an intent for the selected view model and runs
        /// it at once with a null parameter, so the card opens on the navigation manager.
        /// </summary>
        protected override void CmdOpenItemExecute(CurrencyAdminViewModel viewModel)
        {

            new CardActivationDelegateCommand(NavigationManager, "--",
                () => new CardActivationIntent(NavigationManager, "--", "CurrencyDetailsView", viewModel)).Execute(null);
        }

        public CurrencyListViewModel(
            IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager
            )
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override CurrencyAdminViewModel BuildViewModel(Currency model)
        {
            // Each row gets its own admin view model, which lets its save and preview logic reach
            // the services.
            return new CurrencyAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Currency>> RefreshAllTask()
        {
            // The refresh uses its own service call, separate from GetAllTask.
            return new Operation<List<Currency>>("RefreshAllTask".Loc(), _adminService.RefreshAllCurrenciesAsync());
        }

        protected override Operation<List<Currency>> GetAllTask()
        {
            // The null argument goes straight to the service, so this call itself applies no
            // filter.
            return new Operation<List<Currency>>("GetAllTask".Loc(), _adminService.GetAllCurrenciesAsync(null));
        }

        protected override Operation<List<Currency>> SaveTask()
        {
            // Only models that GetChangedModels reports are sent to the service.
            return new Operation<List<Currency>>("SaveTask".Loc(), _adminService.SaveCurrenciesAsync(GetChangedModels()));
        }
    }
}
