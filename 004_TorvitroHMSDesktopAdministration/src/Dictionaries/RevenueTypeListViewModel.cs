/*
 * Supplies the revenue type dictionary list with its rows and its load, refresh and save steps.
 * Each RevenueType model becomes a RevenueTypeAdminViewModel sharing this list's context and both
 * services. The three overrides return the matching administration service calls wrapped as
 * Operations with localized titles.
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
    /// Revenue type list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class RevenueTypeListViewModel : DictionaryListViewModel<RevenueTypeAdminViewModel, RevenueType>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public RevenueTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override RevenueTypeAdminViewModel BuildViewModel(RevenueType model)
        {
            // Rows get the list's own service instances and context, not new ones.
            return new RevenueTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<RevenueType>> RefreshAllTask()
        {
            return new Operation<List<RevenueType>>("RefreshAllTask".Loc(), _adminService.RefreshAllRevenueTypesAsync());
        }

        protected override Operation<List<RevenueType>> GetAllTask()
        {
            return new Operation<List<RevenueType>>("GetAllTask".Loc(), _adminService.GetAllRevenueTypesAsync());
        }

        protected override Operation<List<RevenueType>> SaveTask()
        {
            // Sends only the models GetChangedModels reports, listed when SaveTask is called; the
            // service call starts here, as the Operation is constructed.
            return new Operation<List<RevenueType>>("SaveTask".Loc(), _adminService.SaveRevenueTypesAsync(GetChangedModels().ToList()));
        }
    }
}
