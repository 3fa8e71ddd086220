/*
 * Season code list screen built on DictionaryListViewModel, whose list logic calls these overrides
 * for rows and data. Fetching, refreshing and saving each start one administration-service call
 * immediately and wrap it in an Operation with a localized caption. Each loaded SeasonCode becomes
 * a SeasonCodeAdminViewModel that shares the screen's Context and services.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class SeasonCodeListViewModel : DictionaryListViewModel<SeasonCodeAdminViewModel, SeasonCode>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        public SeasonCodeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager) : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override SeasonCodeAdminViewModel BuildViewModel(SeasonCode model)
        {
            // Each row is given this list's Context and services rather than its own.
            return new SeasonCodeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<SeasonCode>> RefreshAllTask()
        {
            // A refresh and a plain fetch differ only in which service method is called; both
            // produce the same list type for the base to consume.
            return new Operation<List<SeasonCode>>("RefreshAllTask".Loc(), _adminService.RefreshAllSeasonCodesAsync());
        }

        protected override Operation<List<SeasonCode>> GetAllTask()
        {
            return new Operation<List<SeasonCode>>("GetAllTask".Loc(), _adminService.GetAllSeasonCodesAsync());
        }

        protected override Operation<List<SeasonCode>> SaveTask()
        {
            // The set of changed models is taken when this method runs; edits made afterwards are
            // not part of this save.
            return new Operation<List<SeasonCode>>("SaveTask".Loc(), _adminService.SaveSeasonCodesAsync(GetChangedModels()));
        }
    }
}
