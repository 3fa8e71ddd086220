/*
 * Drives the administration list of stores on the generic dictionary list base. Each Store becomes
 * a StoreAdminViewModel that shares this list's context and services. Refresh, load and save each
 * wrap a single administration service call in a titled Operation, and saving passes the models
 * reported by GetChangedModels.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities.Store;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class StoreListViewModel : DictionaryListViewModel<StoreAdminViewModel, Store>
    {
        protected IAdministrationServiceAsync _adminService;

        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        public StoreListViewModel(
            IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// The base calls this once per entity, and every item is handed the same service instances
        /// held by this list.
        /// </summary>
        protected override StoreAdminViewModel BuildViewModel(Store model)
        {
            return new StoreAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Store>> RefreshAllTask()
        {
            return new Operation<List<Store>>(
                "RefreshAllTask".Loc(),
                _adminService.RefreshAllStoresAsync());
        }

        protected override Operation<List<Store>> GetAllTask()
        {
            return new Operation<List<Store>>(
                "GetAllTask".Loc(),
                _adminService.GetAllStoresAsync());
        }

        /// <summary>
        /// The changed set is captured when this method is called, and the save service method is
        /// invoked immediately with that list.
        /// </summary>
        protected override Operation<List<Store>> SaveTask()
        {
            return new Operation<List<Store>>(
                "SaveTask".Loc(),
                _adminService.SaveStoresAsync(GetChangedModels()));
        }
    }
}
