/*
 * Backs the administration list of printable forms: the base dictionary list drives loading,
 * refreshing and saving, and this class supplies each step as an Operation wrapping an
 * administration service call. It also supplies the factory that turns each PrintableForm into an
 * editable row view model. The services received in the constructor are handed on to every row it
 * builds.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using System.Collections.Generic;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class PrintableFormListViewModel :
        DictionaryListViewModel<PrintableFormAdminViewModel, PrintableForm
        >
    {
        #region Services

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;
        #endregion

        #region Constructors

        public PrintableFormListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion

        /// <summary>
        /// Called for each form the base list holds; every row gets the shared Context and the same
        /// administration and infrastructure services.
        /// </summary>
        protected override PrintableFormAdminViewModel BuildViewModel(
            PrintableForm model)
        {
            return new PrintableFormAdminViewModel(model, Context,
                this._adminService,
                this._infrastructureService);
        }

        /// <summary>
        /// Refresh and get-all map to separate service methods; each passes a localized key as the
        /// operation's first argument.
        /// </summary>
        protected override Operation<List<PrintableForm>> RefreshAllTask()
        {
            return new Operation<List<PrintableForm>>("RefreshAllTask".Loc(),
                _adminService.RefreshAllPrintableFormsAsync());
        }

        protected override Operation<List<PrintableForm>> GetAllTask()
        {
            return new Operation<List<PrintableForm>>(
                "GetAllTask".Loc(), _adminService.GetAllPrintableFormsAsync());
        }

        /// <summary>
        /// GetChangedModels is evaluated when SaveTask is called, so only the models the base list
        /// reports as changed at that moment are sent.
        /// </summary>
        protected override Operation<List<PrintableForm>> SaveTask()
        {
            return new Operation<List<PrintableForm>>(
                "SaveTask".Loc(),
                _adminService.SavePrintableFormsAsync(GetChangedModels()));
        }
    }
}
