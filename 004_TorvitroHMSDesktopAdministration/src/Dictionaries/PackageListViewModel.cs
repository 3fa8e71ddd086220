/*
 * Supplies the package dictionary list with its rows and its three service steps. Each loaded
 * Package becomes a PackageAdminViewModel that shares this list's context and services. Loading,
 * refreshing and saving are returned as Operations titled by localized keys, for the base list to
 * run.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Package list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class PackageListViewModel : DictionaryListViewModel<PackageAdminViewModel, Package>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public PackageListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override PackageAdminViewModel BuildViewModel(Package model)
        {
            // Every row receives the same service instances the list was built with.
            return new PackageAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Package>> RefreshAllTask()
        {
            return new Operation<List<Package>>("RefreshAllTask".Loc(), _adminService.RefreshAllPackagesAsync());
        }

        protected override Operation<List<Package>> GetAllTask()
        {
            return new Operation<List<Package>>("GetAllTask".Loc(), _adminService.GetAllPackagesAsync());
        }

        protected override Operation<List<Package>> SaveTask()
        {
            // Only changed models are sent, and ToList fixes that set at the moment SaveTask is
            // called. The service method is also called right here, when the Operation is built,
            // not later.
            return new Operation<List<Package>>("SaveTask".Loc(), _adminService.SavePackagesAsync(GetChangedModels().ToList()));
        }
    }
}
