/*
 * Adapts the generic dictionary list to market segments. Rows are MarketSegmentAdminViewModel
 * wrappers, and load, refresh and save each become an Operation over one administration service
 * call.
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
    /// Market segment list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class MarketSegmentListViewModel : DictionaryListViewModel<MarketSegmentAdminViewModel, MarketSegment>
    {
        /// <summary>
        /// Protected fields, readable by any subclass that overrides BuildViewModel or the
        /// operations.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public MarketSegmentListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override MarketSegmentAdminViewModel BuildViewModel(MarketSegment model)
        {
            // Passes the infrastructure service on to the row, which attaches it before calling
            // UpdateModel.
            return new MarketSegmentAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<MarketSegment>> RefreshAllTask()
        {
            return new Operation<List<MarketSegment>>("RefreshAllTask".Loc(), _adminService.RefreshAllMarketSegmentsAsync());
        }

        protected override Operation<List<MarketSegment>> GetAllTask()
        {
            // Builds the operation for the normal load, while RefreshAllTask uses a separate
            // service method, RefreshAllMarketSegmentsAsync. Both service calls are made when the
            // operation is built.
            return new Operation<List<MarketSegment>>("GetAllTask".Loc(), _adminService.GetAllMarketSegmentsAsync());
        }

        protected override Operation<List<MarketSegment>> SaveTask()
        {
            // ToList collects the changed segments when this runs, and they are sent as one list;
            // an empty list goes out if none changed.
            return new Operation<List<MarketSegment>>("SaveTask".Loc(), _adminService.SaveMarketSegmentsAsync(GetChangedModels().ToList()));
        }
    }
}
