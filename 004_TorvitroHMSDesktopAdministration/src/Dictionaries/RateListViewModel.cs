using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    using Rate = Torvitro.HMS.Entities.Dictionaries.Rate;

    /// <summary>
    /// Rate list editor: loading, refreshing and saving go through the administration service;
    /// each row opens in its own details card.
    /// </summary>
    public class RateListViewModel : DictionaryListViewModel<RateAdminViewModel, Rate>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public RateListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        /// <summary>
        /// The item opens as the "RateDetailsView" card with the row view model itself; a saved rate
        /// is loaded there in full (variants, daily rate) by its id the first time it opens.
        /// </summary>
        protected override void CmdOpenItemExecute(RateAdminViewModel viewModel)
        {
            new CardActivationDelegateCommand(NavigationManager, "--",
                () => new CardActivationIntent(NavigationManager, "--", "RateDetailsView", viewModel)).Execute(null);
            if (!viewModel.IsNew)
                viewModel.ReloadModel();
        }

        protected override RateAdminViewModel BuildViewModel(Rate model)
        {
            return new RateAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Rate>> RefreshAllTask()
        {
            return new Operation<List<Rate>>("RefreshAllTask".Loc(), _adminService.RefreshAllRatesAsync());
        }

        protected override Operation<List<Rate>> GetAllTask()
        {
            return new Operation<List<Rate>>("GetAllTask".Loc(), _adminService.GetAllRatesAsync());
        }

        protected override Operation<List<Rate>> SaveTask()
        {
            return new Operation<List<Rate>>("SaveTask".Loc(), _adminService.SaveRatesAsync(GetChangedModels().ToList()));
        }
    }
}
