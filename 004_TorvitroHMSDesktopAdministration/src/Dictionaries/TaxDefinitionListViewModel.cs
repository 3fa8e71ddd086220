/*
 * Tax definition list screen on DictionaryListViewModel: the base drives loading, refreshing and
 * saving through the overrides below, each of which calls an administration-service method at once
 * and wraps the result in an Operation with a localized caption. Opening an item is overridden so
 * that the chosen row is shown in a separate TaxDetailsView card, navigated through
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
    public class TaxDefinitionListViewModel : DictionaryListViewModel<TaxDefinitionAdminViewModel, TaxDefinition>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        /// <summary>
        /// The factory lambda captures the chosen row, so the intent is created only when the
        /// command asks for it. The empty Permission array lists no permissions for this command,
        /// and Execute(null) fires it immediately with no parameter.
        /// </summary>
        protected override void CmdOpenItemExecute(TaxDefinitionAdminViewModel viewModel)
        {
            var intentFactory = new Func<CardActivationIntent>(() => new CardActivationIntent(NavigationManager, "--", "TaxDetailsView", viewModel));

            new CardActivationDelegateCommand(NavigationManager, "--", intentFactory, new Permission[0]).Execute(null);
        }

        public TaxDefinitionListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override TaxDefinitionAdminViewModel BuildViewModel(TaxDefinition model)
        {
            // Each row gets this list's Context and services, so the TaxDetailsView card opened
            // for it works with the same instances.
            return new TaxDefinitionAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<TaxDefinition>> RefreshAllTask()
        {
            return new Operation<List<TaxDefinition>>("RefreshAllTask".Loc(), _adminService.RefreshAllTaxDefinitionsAsync());
        }

        protected override Operation<List<TaxDefinition>> GetAllTask()
        {
            return new Operation<List<TaxDefinition>>("GetAllTask".Loc(), _adminService.GetAllTaxDefinitionsAsync());
        }

        protected override Operation<List<TaxDefinition>> SaveTask()
        {
            // The changed models are collected when SaveTask runs, and the save call starts then.
            return new Operation<List<TaxDefinition>>("SaveTask".Loc(), _adminService.SaveTaxDefinitionsAsync(GetChangedModels()));
        }
    }
}
