/*
 * Implements the DictionaryListViewModel hooks for the administration list of FiscalPrinter
 * entries. BuildViewModel produces a FiscalPrinterAdminViewModel for each model. The three task
 * methods supply the base with Operations that fetch all entries, refresh them or save the changed
 * ones through the administration service. Each Operation carries a caption localized with Loc().
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class FiscalPrinterListViewModel : DictionaryListViewModel<FiscalPrinterAdminViewModel, FiscalPrinter>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        public FiscalPrinterListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override FiscalPrinterAdminViewModel BuildViewModel(FiscalPrinter model)
        {
            // Each wrapper is created with this list's Context and the same two services, so all
            // rows share them.
            return new FiscalPrinterAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<FiscalPrinter>> RefreshAllTask()
        {
            return new Operation<List<FiscalPrinter>>("RefreshAllTask".Loc(), _adminService.RefreshAllFiscalPrintersAsync());
        }

        protected override Operation<List<FiscalPrinter>> GetAllTask()
        {
            return new Operation<List<FiscalPrinter>>("GetAllTask".Loc(), _adminService.GetAllFiscalPrintersAsync());
        }

        protected override Operation<List<FiscalPrinter>> SaveTask()
        {
            // GetChangedModels and the service call both run when SaveTask is called. The
            // Operation saves the changes that exist at that moment.
            return new Operation<List<FiscalPrinter>>("SaveTask".Loc(), _adminService.SaveFiscalPrintersAsync(GetChangedModels()));
        }
    }
}
