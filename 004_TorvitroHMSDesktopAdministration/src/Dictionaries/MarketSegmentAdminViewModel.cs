/*
 * Extends the shared market segment row with the administration service and attaches the
 * infrastructure service.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Row wrapper for one market segment. It adds the administration service to the shared MarketSegmentViewModel.
    /// </summary>
    public class MarketSegmentAdminViewModel : MarketSegmentViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public MarketSegmentAdminViewModel(MarketSegment model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            // UpdateModel is called last, after both services are set, with the same entity the
            // base constructor received.
            this.UpdateModel(model);
        }
    }
}
