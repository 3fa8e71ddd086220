/*
 * Country dictionary list for the administration screens, built on the generic
 * DictionaryListViewModel. The three task overrides wrap the administration service's country
 * calls in Operation objects with localized labels. BuildViewModel turns each Country into a
 * CountryAdminViewModel that shares this list's context and both services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CountryListViewModel : DictionaryListViewModel<CountryAdminViewModel, Country>
    {
        #region fields

        /// <summary>
        /// Used by the task overrides and handed on to every row view model that BuildViewModel
        /// creates.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion fields

        #region constructors

        /// <summary>
        /// The body only stores the two services; the navigation manager and context go to the base
        /// constructor.
        /// </summary>
        public CountryListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            this._adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion constructors

        protected override CountryAdminViewModel BuildViewModel(Country model)
        {
            return new CountryAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        #region async operations

        /// <summary>
        /// The service method is invoked when this override runs, not later when the returned
        /// Operation is used.
        /// </summary>
        protected override Operation<List<Country>> RefreshAllTask()
        {
            return new Operation<List<Country>>("RefreshAllTask".Loc(), _adminService.RefreshAllCountriesAsync());
        }

        protected override Operation<List<Country>> GetAllTask()
        {
            return new Operation<List<Country>>("GetAllTask".Loc(), _adminService.GetAllCountriesAsync());
        }

        /// <summary>
        /// GetChangedModels() is evaluated before the service call, so the save gets whatever is
        /// reported as changed when SaveTask is called.
        /// </summary>
        protected override Operation<List<Country>> SaveTask()
        {
            return new Operation<List<Country>>("SaveTask".Loc(), _adminService.SaveCountriesAsync(GetChangedModels()));
        }

        #endregion async operations
    }
}
