/*
 * Supplies the generic dictionary list with what is specific to geo codes: how one entity becomes
 * a GeoCodeAdminViewModel row, and which service call backs each load, refresh and save operation.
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
    /// Geo code list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class GeoCodeListViewModel : DictionaryListViewModel<GeoCodeAdminViewModel, GeoCode>
    {
        /// <summary>
        /// Protected so subclasses can build rows with the same services. The list never calls the
        /// infrastructure service itself; it only passes it on to each row.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public GeoCodeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override GeoCodeAdminViewModel BuildViewModel(GeoCode model)
        {
            return new GeoCodeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<GeoCode>> RefreshAllTask()
        {
            // The service method runs here, when the operation is built. The Operation gets its
            // task together with a title looked up by the key through Loc().
            return new Operation<List<GeoCode>>("RefreshAllTask".Loc(), _adminService.RefreshAllGeoCodesAsync());
        }

        protected override Operation<List<GeoCode>> GetAllTask()
        {
            return new Operation<List<GeoCode>>("GetAllTask".Loc(), _adminService.GetAllGeoCodesAsync());
        }

        protected override Operation<List<GeoCode>> SaveTask()
        {
            // ToList fixes the set of changed entities at the moment SaveTask runs; with nothing
            // changed, an empty list is sent.
            return new Operation<List<GeoCode>>("SaveTask".Loc(), _adminService.SaveGeoCodesAsync(GetChangedModels().ToList()));
        }
    }
}
