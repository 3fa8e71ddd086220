/*
 * Location dictionary editor on HierarchicalDictionaryListViewModel, so its LocationAdminViewModel
 * rows can form a parent/child tree. Each of the three operations wraps one administration service
 * call with a localized title.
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
    /// Room location list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class LocationListViewModel : HierarchicalDictionaryListViewModel<LocationAdminViewModel, Location>
    {
        /// <summary>
        /// Protected so LocationListViewModelEx can pass them to its own rows.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public LocationListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override LocationAdminViewModel BuildViewModel(Location model)
        {
            // Rows built here get no item list. LocationListViewModelEx overrides this method to
            // pass itself as the fifth argument, so its rows can find their parent and children.
            return new LocationAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Location>> RefreshAllTask()
        {
            return new Operation<List<Location>>("RefreshAllTask".Loc(), _adminService.RefreshAllLocationsAsync());
        }

        protected override Operation<List<Location>> GetAllTask()
        {
            // The service call is made at the moment this method builds the operation.
            return new Operation<List<Location>>("GetAllTask".Loc(), _adminService.GetAllLocationsAsync());
        }

        protected override Operation<List<Location>> SaveTask()
        {
            // ToList gathers the changed locations once, when the operation is built.
            return new Operation<List<Location>>("SaveTask".Loc(), _adminService.SaveLocationsAsync(GetChangedModels().ToList()));
        }
    }
}
