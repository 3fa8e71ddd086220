using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Room location tree: every row is built with this list as its item list, so each location
    /// finds its parent and children among the loaded rows.
    /// </summary>
    public class LocationListViewModelEx : LocationListViewModel
    {
        public LocationListViewModelEx(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(adminService, infrastructureService, context, navigationManager)
        {
        }

        protected override LocationAdminViewModel BuildViewModel(Location model)
        {
            return new LocationAdminViewModel(model, Context, _adminService, _infrastructureService, this);
        }
    }
}
