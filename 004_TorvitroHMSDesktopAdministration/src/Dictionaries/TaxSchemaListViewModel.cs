/*
 * Tax schema list screen: DictionaryListViewModel runs the list and calls these overrides to wrap
 * entities and to get, refresh or save them. Each data override calls its administration-service
 * method immediately and pairs the result with a localized caption in an Operation. Rows are
 * TaxSchemaAdminViewModel instances that share the list's Context and services.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class TaxSchemaListViewModel : DictionaryListViewModel<TaxSchemaAdminViewModel, TaxSchema>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        public TaxSchemaListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override TaxSchemaAdminViewModel BuildViewModel(TaxSchema model)
        {
            // Rows share this list's Context and both services instead of receiving their own.
            return new TaxSchemaAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<TaxSchema>> RefreshAllTask()
        {
            return new Operation<List<TaxSchema>>("RefreshAllTask".Loc(), _adminService.RefreshAllTaxSchemasAsync());
        }

        protected override Operation<List<TaxSchema>> GetAllTask()
        {
            return new Operation<List<TaxSchema>>("GetAllTask".Loc(), _adminService.GetAllTaxSchemasAsync());
        }

        protected override Operation<List<TaxSchema>> SaveTask()
        {
            // Only what GetChangedModels reports at call time is saved; the service call begins
            // immediately.
            return new Operation<List<TaxSchema>>("SaveTask".Loc(), _adminService.SaveTaxSchemasAsync(GetChangedModels()));
        }
    }
}
