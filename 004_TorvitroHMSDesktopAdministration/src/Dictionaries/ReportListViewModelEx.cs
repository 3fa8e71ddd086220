using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Report tree: every row is built with this list as its item list, so each report finds its
    /// parent and children among the loaded rows.
    /// </summary>
    public class ReportListViewModelEx : ReportListViewModel
    {
        public ReportListViewModelEx(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(adminService, infrastructureService, context, navigationManager)
        {
        }

        protected override ReportAdminViewModel BuildViewModel(Report model)
        {
            return new ReportAdminViewModel(model, Context, _adminService, _infrastructureService, this);
        }
    }
}
