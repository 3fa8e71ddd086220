/*
 * List screen for credit card terminals in the administration module. The base dictionary list
 * calls these overrides to turn each entity into an admin view model and to get the load, refresh
 * and save operations. Each operation calls an administration service method and wraps the
 * returned task with a localized caption.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CreditCardTerminalListViewModel : DictionaryListViewModel<CreditCardTerminalAdminViewModel, CreditCardTerminal>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public CreditCardTerminalListViewModel(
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

        /// <summary>
        /// Passes the shared context and both services on, so every row can attach them itself.
        /// </summary>
        protected override CreditCardTerminalAdminViewModel BuildViewModel(CreditCardTerminal model)
        {
            return new CreditCardTerminalAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<CreditCardTerminal>> RefreshAllTask()
        {
            return new Operation<List<CreditCardTerminal>>("RefreshAllTask".Loc(), _adminService.RefreshAllCreditCardTerminalsAsync());
        }

        protected override Operation<List<CreditCardTerminal>> GetAllTask()
        {
            // The null argument goes straight to the service, so this call itself applies no
            // filter.
            return new Operation<List<CreditCardTerminal>>("GetAllTask".Loc(), _adminService.GetAllCreditCardTerminalsAsync(null));
        }

        protected override Operation<List<CreditCardTerminal>> SaveTask()
        {
            // Only the models that GetChangedModels reports are sent. The service's returned list
            // is the operation's result.
            return new Operation<List<CreditCardTerminal>>("SaveTask".Loc(), _adminService.SaveCreditCardTerminalsAsync(GetChangedModels()));
        }
    }
}
