/*
 * Day type dictionary list for administration on top of DictionaryListViewModel. Refresh, full
 * load and save are each an Operation around the matching day type method of the administration
 * service, labelled via Loc(). BuildViewModel wraps every DayType in a DayTypeAdminViewModel
 * sharing this list's context and both services.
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
    public class DayTypeListViewModel : DictionaryListViewModel<DayTypeAdminViewModel, DayType>
    {
        #region fields

        protected IAdministrationServiceAsync _adminService;
        /// <summary>
        /// Never called by this class; only passed along to each DayTypeAdminViewModel.
        /// </summary>
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion fields

        #region constructors

        /// <summary>
        /// The navigation manager and context go to the base; the body just keeps the services.
        /// </summary>
        public DayTypeListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            this._adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion constructors

        protected override DayTypeAdminViewModel BuildViewModel(DayType model)
        {
            return new DayTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        #region async operations

        protected override Operation<List<DayType>> RefreshAllTask()
        {
            // The service call is made as this method runs, before the Operation is built around
            // its result.
            return new Operation<List<DayType>>("RefreshAllTask".Loc(), _adminService.RefreshAllDayTypesAsync());
        }

        protected override Operation<List<DayType>> GetAllTask()
        {
            return new Operation<List<DayType>>("GetAllTask".Loc(), _adminService.GetAllDayTypesAsync());
        }

        protected override Operation<List<DayType>> SaveTask()
        {
            // Changed models are gathered before the call, so later edits are not part of this
            // argument.
            return new Operation<List<DayType>>("SaveTask".Loc(), _adminService.SaveDayTypesAsync(GetChangedModels()));
        }

        #endregion async operations
    }
}
