/*
 * Provides the administration list of invoice types on top of the generic dictionary list base,
 * overriding its hooks for building rows, loading, refreshing and saving. Each loaded InvoiceType
 * is wrapped in an InvoiceTypeAdminViewModel that shares the list's context and services. Load,
 * refresh and save are each returned as an Operation that pairs a localized caption with a call to
 * the administration service; saving sends only what GetChangedModels reports. Opening a row shows
 * a details card for that row through the module's navigation manager.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public partial class InvoiceTypeListViewModel : DictionaryListViewModel<InvoiceTypeAdminViewModel, InvoiceType>
    {
        #region Sevices

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion

        #region Commands and their handlers

        /// <summary>
        /// Builds a card activation command and runs it immediately; the intent names the details
        /// view and carries the chosen row view model as its payload.
        /// </summary>
        protected override void CmdOpenItemExecute(InvoiceTypeAdminViewModel viewModel)
        {
            new CardActivationDelegateCommand(NavigationManager, "--", () => new CardActivationIntent(NavigationManager, "--", "InvoiceTypeDetailsView", viewModel)).Execute(null);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The module view model is handed to the base as its navigation manager; the two services
        /// are kept so that every row built later receives the same instances.
        /// </summary>
        public InvoiceTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion
    }

    public partial class InvoiceTypeListViewModel
    {
        #region Command implementation

        protected override InvoiceTypeAdminViewModel BuildViewModel(InvoiceType model)
        {
            // Every model returned by the load, refresh or save operations is wrapped here with
            // the shared context and both services.
            return new InvoiceTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<InvoiceType>> RefreshAllTask()
        {
            // The service method is invoked as soon as this method runs, and the task it returns
            // is handed to the Operation together with the localized caption.
            return new Operation<List<InvoiceType>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllInvoiceTypesAsync(), false);
        }

        protected override Operation<List<InvoiceType>> GetAllTask()
        {
            return new Operation<List<InvoiceType>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllInvoiceTypesAsync(), false);
        }

        protected override Operation<List<InvoiceType>> SaveTask()
        {
            // GetChangedModels is evaluated when SaveTask is called, so edits made after that
            // point are not part of this save.
            return new Operation<List<InvoiceType>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SaveInvoiceTypesAsync(GetChangedModels()), false);
        }

        #endregion
    }
}
