/*
 * Country type dictionary list for administration, built on DictionaryListViewModel. Refresh,
 * get-all and save each return an Operation around the matching country type call of the
 * administration service, labelled through Loc(). Every CountryType is wrapped by BuildViewModel
 * in a CountryTypeAdminViewModel that receives this list's context and services.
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
    public class CountryTypeListViewModel : DictionaryListViewModel<CountryTypeAdminViewModel, CountryType>
    {
        #region fields

        protected IAdministrationServiceAsync _adminService;
        /// <summary>
        /// Not called by this class; it is only forwarded to each CountryTypeAdminViewModel.
        /// </summary>
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion fields

        #region constructors

        public CountryTypeListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            this._adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion constructors

        /// <summary>
        /// Builds a fresh wrapper on every call, passing the shared Context and both stored
        /// services.
        /// </summary>
        protected override CountryTypeAdminViewModel BuildViewModel(CountryType model)
        {
            return new CountryTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        #region async operations

        /// <summary>
        /// The call to RefreshAllCountryTypesAsync happens as this method executes; the Operation
        /// receives its result object.
        /// </summary>
        protected override Operation<List<CountryType>> RefreshAllTask()
        {
            return new Operation<List<CountryType>>("RefreshAllTask".Loc(), _adminService.RefreshAllCountryTypesAsync());
        }

        protected override Operation<List<CountryType>> GetAllTask()
        {
            return new Operation<List<CountryType>>("GetAllTask".Loc(), _adminService.GetAllCountryTypesAsync());
        }

        protected override Operation<List<CountryType>> SaveTask()
        {
            // The changed models are collected first and passed as the argument, so the list sent
            // is fixed when SaveTask runs.
            return new Operation<List<CountryType>>("SaveTask".Loc(), _adminService.SaveCountryTypesAsync(GetChangedModels()));
        }

        #endregion async operations
    }
}
