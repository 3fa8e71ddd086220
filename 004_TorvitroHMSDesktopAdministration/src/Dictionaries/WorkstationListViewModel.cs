/*
 * Workstation list screen built on DictionaryListViewModel; the base runs loading, refreshing and
 * saving by calling the overrides below. Each of those overrides starts an administration-service
 * call right away and wraps it in an Operation with a localized caption. Opening a row is
 * overridden to navigate to a separate WorkstationDetailsView card for that row through
 * NavigationManager.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class WorkstationListViewModel : DictionaryListViewModel<WorkstationAdminViewModel, Workstation>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// The lambda captures the chosen row and builds the card intent only when the command
        /// requests it. The command carries an empty Permission array, so it lists no permissions,
        /// and it is executed immediately with a null parameter.
        /// </summary>
        protected override void CmdOpenItemExecute(WorkstationAdminViewModel viewModel)
        {
            var intentFactory = new Func<CardActivationIntent>(() => new CardActivationIntent(NavigationManager, "--", "WorkstationDetailsView", viewModel));

            new CardActivationDelegateCommand(NavigationManager, "--", intentFactory, new Permission[0]).Execute(null);
        }

        public WorkstationListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override WorkstationAdminViewModel BuildViewModel(Workstation model)
        {
            // Each row holds this list's Context and services, and the WorkstationDetailsView card
            // opened for it uses those same instances.
            return new WorkstationAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Workstation>> RefreshAllTask()
        {
            return new Operation<List<Workstation>>("RefreshAllTask".Loc(), _adminService.RefreshAllWorkstationsAsync());
        }

        protected override Operation<List<Workstation>> GetAllTask()
        {
            return new Operation<List<Workstation>>("GetAllTask".Loc(), _adminService.GetAllWorkstationsAsync());
        }

        protected override Operation<List<Workstation>> SaveTask()
        {
            // The save covers the models that GetChangedModels reports when this method runs, and
            // the service call starts at that point.
            return new Operation<List<Workstation>>("SaveTask".Loc(), _adminService.SaveWorkstationsAsync(GetChangedModels()));
        }
    }
}
